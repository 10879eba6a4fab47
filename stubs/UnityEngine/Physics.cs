// Stand-in for the Unity engine's physics on the XZ play field: sphere and box trigger colliders
// (OnTriggerEnter once when two start to overlap, unless their layers are set apart) and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
        internal Vector3 Center => transform.position;
        /// <summary>Half extents on x and z; a sphere reports its radius on both.</summary>
        internal virtual Vector3 HalfExtents => Vector3.zero;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 HalfExtents => new Vector3(radius, radius, radius);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfExtents => size / 2f;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(key); else ignored.Remove(key);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) =>
            ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        internal static void ResetAll()
        {
            ignored.Clear();
            touching.Clear();
        }

        static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; !(t is null); t = t.parent) if (ReferenceEquals(t, b)) return true;
            for (Transform t = b; !(t is null); t = t.parent) if (ReferenceEquals(t, a)) return true;
            return false;
        }

        /// <summary>
        /// Only x and z are compared, so height never keeps two colliders apart, unlike Unity's 3D
        /// tests.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            Vector3 pa = a.Center, pb = b.Center;
            if (a is SphereCollider sa && b is SphereCollider sb)
            {
                float dx = pa.x - pb.x, dz = pa.z - pb.z, r = sa.radius + sb.radius;
                return dx * dx + dz * dz <= r * r;
            }
            if (a is SphereCollider) return CircleBox(pa, ((SphereCollider)a).radius, pb, b.HalfExtents);
            if (b is SphereCollider) return CircleBox(pb, ((SphereCollider)b).radius, pa, a.HalfExtents);
            Vector3 ha = a.HalfExtents, hb = b.HalfExtents;
            return Math.Abs(pa.x - pb.x) <= ha.x + hb.x && Math.Abs(pa.z - pb.z) <= ha.z + hb.z;
        }

        static bool CircleBox(Vector3 c, float r, Vector3 box, Vector3 half)
        {
            float dx = Math.Max(Math.Abs(c.x - box.x) - half.x, 0f), dz = Math.Max(Math.Abs(c.z - box.z) - half.z, 0f);
            return dx * dx + dz * dz <= r * r;
        }

        /// <summary>One physics pass of the frame: OnTriggerEnter for each pair that has just started to overlap.</summary>
        internal static void Step()
        {
            // Only OnTriggerEnter is sent, whereas Unity also sends OnTriggerStay and
            // OnTriggerExit. Unity also needs a Rigidbody on one of the pair, and this stub never
            // checks for one.
            var live = new List<Collider>();
            foreach (Collider c in Engine.colliders) if (c.Live) live.Add(c);
            var now = new Dictionary<(int, int), (Collider, Collider)>();
            var enter = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    if (!Overlap(a, b) || Related(a.transform, b.transform)) continue;
                    var key = (Math.Min(a.GetInstanceID(), b.GetInstanceID()), Math.Max(a.GetInstanceID(), b.GetInstanceID()));
                    now[key] = (a, b);
                    if (!touching.Contains(key)) enter.Add((a, b));
                }
            foreach ((Collider a, Collider b) in enter)
            {
                if (a.Live && b.Live) Engine.Send(a.gameObject, "OnTriggerEnter", b);
                if (a.Live && b.Live) Engine.Send(b.gameObject, "OnTriggerEnter", a);
            }
            // a collider switched off by a message no longer touches: back in play, it meets again
            touching = new HashSet<(int, int)>(now.Where(p => p.Value.Item1.Live && p.Value.Item2.Live).Select(p => p.Key));
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            // The ray is flattened onto the XZ plane, unlike Unity, which casts along the full 3D
            // direction.
            var d = new Vector3(direction.x, 0f, direction.z);
            if (d.sqrMagnitude < 1e-10f) return false;
            d = d.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Engine.colliders)
            {
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = Distance(origin, d, c);
                if (t >= 0f && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { point = origin + d * t, collider = c };
                }
            }
            return best < float.MaxValue;
        }

        static float Distance(Vector3 o, Vector3 d, Collider c)
        {
            Vector3 p = c.Center;
            if (c is SphereCollider s)
            {
                float ox = o.x - p.x, oz = o.z - p.z;
                float b = ox * d.x + oz * d.z, cc = ox * ox + oz * oz - s.radius * s.radius;
                // A ray that starts inside a sphere hits at distance 0 here, and one inside a box
                // does the same, whereas Unity's raycast does not report colliders that contain
                // its origin.
                if (cc <= 0f) return 0f;
                float disc = b * b - cc;
                if (disc < 0f) return -1f;
                float t = -b - (float)Math.Sqrt(disc);
                return t >= 0f ? t : -1f;
            }
            Vector3 h = c.HalfExtents;
            float tmin = 0f, tmax = float.MaxValue;
            if (!Slab(o.x, d.x, p.x - h.x, p.x + h.x, ref tmin, ref tmax)) return -1f;
            if (!Slab(o.z, d.z, p.z - h.z, p.z + h.z, ref tmin, ref tmax)) return -1f;
            return tmin;
        }

        static bool Slab(float o, float d, float min, float max, ref float tmin, ref float tmax)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) (t1, t2) = (t2, t1);
            tmin = Math.Max(tmin, t1);
            tmax = Math.Min(tmax, t2);
            return tmin <= tmax;
        }
    }
}
