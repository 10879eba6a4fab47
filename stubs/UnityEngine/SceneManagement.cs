// Stand-in for the Unity engine's scene loading. A load happens at the end of the frame: every object
// not kept by DontDestroyOnLoad is destroyed and Engine.SceneBuilder fills the new scene.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>Loading rises to 0.9 over a few frames; the scene switches once activation is allowed.</summary>
        internal void Advance()
        {
            if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.15f);
            else if (allowSceneActivation && !isDone)
            {
                progress = 1f;
                isDone = true;
                Engine.asyncOps.Remove(this);
                Engine.pendingScene = sceneName;
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            Engine.asyncOps.Add(op);
            return op;
        }

        internal static void RaiseLoaded(string sceneName) => sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
    }
}

namespace UnityEngine.UI
{
    /// <summary>Nothing of UnityEngine.UI is used; this only gives the namespace the scripts import.</summary>
    internal static class Namespace { }
}
