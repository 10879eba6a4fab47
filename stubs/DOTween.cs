// Stand-in for the DOTween asset package: Transform tweens (move, local move, shake, path) that the engine
// updates every frame with Time.deltaTime (timeScale 0 freezes them), their settings (ease, speed based,
// From, OnComplete), the per-transform controls (DOKill, DORewind, DOPause, DOPlay), and the DOTweenPath
// component, which here only holds its waypoints.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad }

    public enum PathType { Linear }

    public delegate void TweenCallback();

    /// <summary>
    /// One tween of one transform. The start value is taken on its first update (or at From), its time
    /// advances with Time.deltaTime, and when it ends it sets the end value, leaves and calls OnComplete.
    /// </summary>
    public abstract class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal bool started, paused, speedBased;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;

        /// <summary>Takes the start value; for a speed-based tween, the duration is worked out here.</summary>
        internal abstract void Begin();
        /// <summary>Puts the target where it is at eased progress p (0 start, 1 end).</summary>
        internal abstract void Apply(float p);
        /// <summary>How far the tween goes, for a speed-based tween.</summary>
        internal virtual float Distance() => 0f;

        internal void Start()
        {
            started = true;
            Begin();
            if (speedBased) duration = duration > 0f ? Distance() / duration : 0f;
        }

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                default: return t * (2f - t);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        /// <summary>Swaps start and end: the target jumps to the end value and tweens back.</summary>
        internal virtual void MakeFrom() { }
    }

    /// <summary>DOMove and DOLocalMove.</summary>
    sealed class MoveTweener : Tweener
    {
        readonly bool local;
        Vector3 from, to;
        bool fromTaken;

        public MoveTweener(bool local, Vector3 end) { this.local = local; to = end; }

        Vector3 Value
        {
            get => local ? target.localPosition : target.position;
            set { if (local) target.localPosition = value; else target.position = value; }
        }

        internal override void MakeFrom()
        {
            Vector3 was = Value;
            from = to;
            to = was;
            fromTaken = true;
            Value = from;
        }

        internal override void Begin() { if (!fromTaken) from = Value; fromTaken = true; }
        internal override float Distance() => Vector3.Distance(from, to);
        internal override void Apply(float p) => Value = Vector3.LerpUnclamped(from, to, p);
    }

    /// <summary>DOPath: from the current position through the waypoints in straight lines, at an even pace.</summary>
    sealed class PathTweener : Tweener
    {
        readonly Vector3[] waypoints;
        Vector3[] points;
        float[] lengths;
        float total;

        public PathTweener(Vector3[] path) { waypoints = path ?? new Vector3[0]; }

        internal override void Begin()
        {
            points = new Vector3[waypoints.Length + 1];
            points[0] = target.position;
            Array.Copy(waypoints, 0, points, 1, waypoints.Length);
            lengths = new float[points.Length];
            total = 0f;
            for (int i = 1; i < points.Length; i++) lengths[i] = total += Vector3.Distance(points[i - 1], points[i]);
        }

        internal override float Distance() => total;

        internal override void Apply(float p)
        {
            if (points == null) return;
            if (points.Length == 1) { target.position = points[0]; return; }
            float d = total * p;
            int i = 1;
            while (i < points.Length - 1 && lengths[i] < d) i++;
            float seg = lengths[i] - lengths[i - 1];
            target.position = seg > 0f ? Vector3.LerpUnclamped(points[i - 1], points[i], (d - lengths[i - 1]) / seg) : points[i];
        }
    }

    /// <summary>
    /// DOShakePosition: jumps about the start position on the XZ play field, vibrato times a second,
    /// each jump turned from the reverse of the last by up to randomness degrees; the reach fades to
    /// nothing, and the shake ends where it began.
    /// </summary>
    sealed class ShakeTweener : Tweener
    {
        readonly float strength, randomness;
        readonly int vibrato;
        Vector3 origin;
        Vector3[] offsets;

        public ShakeTweener(float strength, int vibrato, float randomness)
        {
            this.strength = strength; this.vibrato = vibrato; this.randomness = randomness;
        }

        internal override void Begin()
        {
            origin = target.localPosition;
            int n = Math.Max(1, (int)Math.Round(vibrato * duration));
            offsets = new Vector3[n + 1];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int k = 1; k < n; k++)
            {
                float reach = strength * (1f - (float)k / n);
                offsets[k] = Quaternion.Euler(0f, angle, 0f) * Vector3.forward * reach;
                angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
            }
        }

        internal override void Apply(float p)
        {
            if (offsets == null) return;
            float f = Mathf.Clamp01(p) * (offsets.Length - 1);
            int k = Math.Min((int)f, offsets.Length - 2);
            target.localPosition = origin + Vector3.LerpUnclamped(offsets[k], offsets[k + 1], f - k);
        }
    }

    /// <summary>All live tweens, updated by the engine's frame hook and cleared by Engine.Reset.</summary>
    static class TweenRunner
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static TweenRunner()
        {
            Engine.frameHooks.Add(Update);
            Engine.resetHooks.Add(tweens.Clear);
        }

        internal static T Add<T>(Transform target, float duration, T tween) where T : Tween
        {
            tween.target = target;
            tween.duration = duration;
            tweens.Add(tween);
            return tween;
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!tweens.Contains(t)) continue;
                if (t.target == null) { tweens.Remove(t); continue; }
                if (t.paused) continue;
                if (!t.started) t.Start();
                t.elapsed += Time.deltaTime;
                float progress = t.duration > 0f ? Mathf.Clamp01(t.elapsed / t.duration) : 1f;
                if (progress < 1f) { t.Apply(t.Eased(progress)); continue; }
                Complete(t);
            }
        }

        /// <summary>Sets the end value, drops the tween and calls its OnComplete.</summary>
        internal static void Complete(Tween t)
        {
            if (!t.started) t.Start();
            t.Apply(1f);
            tweens.Remove(t);
            if (t.onComplete == null) return;
            try { t.onComplete(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Runs the action on every tween of the target; counts those it changed.</summary>
        internal static int ForTarget(Transform target, Func<Tween, bool> action)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
                if (ReferenceEquals(t.target, target) && tweens.Contains(t) && action(t)) count++;
            return count;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Callers pass snapping false only, so it is not looked at.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            TweenRunner.Add(target, duration, new MoveTweener(false, endValue));

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            TweenRunner.Add(target, duration, new MoveTweener(true, endValue));

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f) =>
            TweenRunner.Add(target, duration, new ShakeTweener(strength, vibrato, randomness));

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear) =>
            TweenRunner.Add(target, duration, new PathTweener(path));

        /// <summary>Removes every tween of the target, first completing it when complete is true.</summary>
        public static int DOKill(this Transform target, bool complete = false) =>
            TweenRunner.ForTarget(target, t =>
            {
                if (complete) TweenRunner.Complete(t);
                else TweenRunner.tweens.Remove(t);
                return true;
            });

        /// <summary>Puts the target back to each tween's start value and pauses the tween at its beginning.</summary>
        public static int DORewind(this Transform target, bool includeDelay = true) =>
            TweenRunner.ForTarget(target, t =>
            {
                if (t.started) t.Apply(0f);
                t.elapsed = 0f;
                t.paused = true;
                return true;
            });

        /// <summary>Pauses the target's playing tweens.</summary>
        public static int DOPause(this Transform target) =>
            TweenRunner.ForTarget(target, t =>
            {
                if (t.paused) return false;
                t.paused = true;
                return true;
            });

        /// <summary>Plays the target's paused tweens on from where they stopped.</summary>
        public static int DOPlay(this Transform target) =>
            TweenRunner.ForTarget(target, t =>
            {
                if (!t.paused) return false;
                t.paused = false;
                return true;
            });
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        /// <summary>The duration becomes a speed in units per second; the time comes from the distance when the tween starts.</summary>
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }

        public static T From<T>(this T t) where T : Tweener { t.MakeFrom(); return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    /// <summary>A path drawn in the editor: only its waypoints, which WaveController reads.</summary>
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
    }
}
