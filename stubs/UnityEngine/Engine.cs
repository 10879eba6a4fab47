// Stand-in for the Unity engine's player loop, which the host (example/) drives frame by frame:
// object lifetime and messages, coroutines, Invoke, the fixed-step frame, scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's handle on the engine. SceneBuilder fills a scene when it loads (what the scene file
    /// holds in the engine); Tick runs one frame of Time.fixedDeltaTime.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Renderer> renderers = new List<Renderer>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<GameObject> pending = new List<GameObject>();
        static int deferDepth;
        internal static readonly List<Action> frameHooks = new List<Action>();
        internal static readonly List<Action> resetHooks = new List<Action>();
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Called with the scene's name while it loads; the objects it makes wake after it returns.</summary>
        public static Action<string> SceneBuilder;

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        internal static IEnumerable<GameObject> AllObjects() => objects.ToArray().Where(o => !o.destroyed);

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (deferDepth > 0) pending.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                mb.updateCall = MakeAction(mb, "Update");
                mb.lateUpdateCall = MakeAction(mb, "LateUpdate");
            }
            if (c is Renderer r) renderers.Add(r);
            if (c is Collider col) colliders.Add(col);
            if (c is Behaviour b && c.gameObject.activeInHierarchy)
            {
                if (deferDepth > 0) { if (!pending.Contains(c.gameObject)) pending.Add(c.gameObject); }
                else Wake(b);
            }
        }

        static Action MakeAction(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            return m == null || m.ReturnType != typeof(void) ? null : (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
        }

        static void Wake(Behaviour b)
        {
            if (b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        /// <summary>Objects made inside build wake together after it, as a scene's objects do.</summary>
        public static void Batch(Action build)
        {
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            // Only the outermost Batch wakes anything. An object instantiated while a scene is
            // being built, or inside any other Batch, gets Awake and OnEnable only when that whole
            // build ends. In Unity, Instantiate runs an active clone's Awake and OnEnable before
            // it returns.
            if (deferDepth == 0) FlushPending();
        }

        static void FlushPending()
        {
            while (pending.Count > 0)
            {
                GameObject[] list = pending.ToArray();
                pending.Clear();
                foreach (GameObject go in list)
                    if (!go.destroyed && go.activeInHierarchy)
                        foreach (Component c in go.components.ToArray())
                            if (c is Behaviour b && !b.awoken) Wake(b);
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (nowActive)
            {
                if (deferDepth > 0) { if (!pending.Contains(go)) pending.Add(go); return; }
                foreach (Transform t in Subtree(go.transform))
                    if (t.gameObject.activeInHierarchy)
                        foreach (Component c in t.gameObject.components.ToArray())
                            if (c is Behaviour b) Wake(b);
            }
            else
            {
                foreach (Transform t in Subtree(go.transform, true))
                {
                    foreach (Component c in t.gameObject.components.ToArray())
                        if (c is Behaviour b && b.awoken)
                        {
                            if (c is MonoBehaviour mb) StopCoroutines(mb);
                            if (b.enabled) Call(b, "OnDisable");
                        }
                }
            }
        }

        static List<Transform> Subtree(Transform root, bool activeSelfOnly = false)
        {
            var list = new List<Transform>();
            void Walk(Transform t)
            {
                list.Add(t);
                foreach (Transform c in t.children.ToArray())
                    if (!activeSelfOnly || c.gameObject.activeSelf) Walk(c);
            }
            Walk(root);
            return list;
        }

        internal static MethodInfo FindMethod(Type type, string name, int maxParams = 1)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found != null && found.GetParameters().Length <= maxParams ? found : null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found != null && found.GetParameters().Length <= maxParams ? found : null;
        }

        /// <summary>Calls a message on one component; an exception is logged and the frame goes on.</summary>
        internal static void Call(Component target, string name, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        /// <summary>Sends a message to every script on the object, as SendMessage does.</summary>
        internal static void Send(GameObject go, string name, object arg = null)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Call(c, name, arg);
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) ActiveChanged(go, false);
            foreach (Transform t in Subtree(go.transform))
            {
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (c is Behaviour b && b.awoken) Call(c, "OnDestroy");
                    Forget(c);
                }
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
                pending.Remove(t.gameObject);
            }
            go.transform.SetParent(null, true);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.awoken)
            {
                if (b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
                Call(c, "OnDestroy");
            }
            Forget(c);
            c.gameObject.components.Remove(c);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                StopCoroutines(mb);
                CancelInvoke(mb, null);
            }
            if (c is Renderer r) renderers.Remove(r);
            if (c is Collider col) colliders.Remove(col);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co != null) co.done = true;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner && ReferenceEquals(co.root, routine)) co.done = true;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner, owner)) co.done = true;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                object y = top.Current;
                co.frame = Time.frameCount;
                co.waitOn = y;
                switch (y)
                {
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case WaitForSeconds w: co.kind = 1; co.resumeAt = Time.time + w.seconds; break;
                    case WaitForEndOfFrame _: co.kind = 2; break;
                    case Coroutine _: co.kind = 3; break;
                    case AsyncOperation _: co.kind = 4; break;
                    default: co.kind = 0; break;
                }
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                bool ready;
                switch (co.kind)
                {
                    case 1: ready = !endOfFrame && Time.frameCount > co.frame && Time.time >= co.resumeAt; break;
                    case 2: ready = endOfFrame; break;
                    case 3: ready = !endOfFrame && ((Coroutine)co.waitOn).done; break;
                    case 4: ready = !endOfFrame && ((AsyncOperation)co.waitOn).isDone; break;
                    default: ready = !endOfFrame && Time.frameCount > co.frame; break;
                }
                if (ready) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, rate = rate });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e) || e.due > Time.time) continue;
                if (e.rate > 0f) e.due += e.rate;
                else invokes.Remove(e);
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Call(e.owner, e.method);
            }
        }

        // ---- the frame ----
        public static void Tick()
        {
            if (pendingScene != null) LoadPendingScene();
            float dt = Time.fixedDeltaTime;
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;

            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour b in list)
                if (b.awoken && !b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            Physics.Step();
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.updateCall != null && b.isActiveAndEnabled) Guard(b.updateCall);
            RunCoroutines(false);
            RunInvokes();
            foreach (Action hook in frameHooks.ToArray()) Guard(hook);
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.lateUpdateCall != null && b.isActiveAndEnabled) Guard(b.lateUpdateCall);
            Renderer.UpdateVisibility();
            RunCoroutines(true);
            foreach (AsyncOperation op in asyncOps.ToArray()) op.Advance();
            if (pendingScene != null) LoadPendingScene();
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Runs frames for the given scaled-or-not seconds of frame time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.fixedDeltaTime);
            for (int i = 0; i < frames; i++) Tick();
        }

        /// <summary>Runs frames until the condition holds or maxSeconds of frames have run.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            int frames = (int)Math.Round(maxSeconds / Time.fixedDeltaTime);
            for (int i = 0; i < frames; i++)
            {
                if (condition()) return true;
                Tick();
            }
            return condition();
        }

        internal static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in AllObjects())
                if (go.transform.parent is null && !go.keptOnLoad) DestroyGameObject(go);
            activeScene = name;
            Batch(() => SceneBuilder?.Invoke(name));
            SceneManagement.SceneManager.RaiseLoaded(name);
        }

        /// <summary>Destroys everything, kept objects too, and starts time again: a fresh engine for a test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in AllObjects())
                if (go.transform.parent is null) DestroyGameObject(go);
            objects.Clear(); behaviours.Clear(); renderers.Clear(); colliders.Clear();
            coroutines.Clear(); invokes.Clear(); pending.Clear(); asyncOps.Clear();
            deferDepth = 0;
            activeScene = "";
            pendingScene = null;
            Time.time = Time.deltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Physics.ResetAll();
            foreach (Action hook in resetHooks.ToArray()) hook();
        }
    }

    static class Cloner
    {
        public static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = null;
            Engine.Batch(() =>
            {
                copy = CopyTree(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                    if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
                place?.Invoke(copy.transform);
            });
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            if (!src.activeSelf) go.SetActive(false);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.gameObject = go;
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledRaw(b.enabled);
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Component nc in go.components.ToArray())
                if (!(nc is Transform)) Engine.ComponentAdded(nc);
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map) => CopySerialized(src.GetType(), src, dst, map);

        /// <summary>Public and [SerializeField] fields, as the engine serializes them; the rest keep the new object's values.</summary>
        static void CopySerialized(Type type, object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (!serialized || f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList l when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object e in l) nl.Add(CopyValue(e, map));
                    return nl;
                case object o when o.GetType().IsClass && o.GetType().IsSerializable && !(o is string) && !(o is Delegate):
                    object copy = Activator.CreateInstance(o.GetType());
                    CopySerialized(o.GetType(), o, copy, map);
                    return copy;
                // Any other class instance, such as one whose type is not marked [Serializable],
                // is passed by reference, so the original and the copy share it. Unity does not
                // serialize such a field, so a Unity clone keeps the value that its own
                // constructor or field initializer gave.
                default: return value;
            }
        }
    }
}
