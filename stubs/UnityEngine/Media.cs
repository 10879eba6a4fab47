// Stand-in for the Unity engine's camera, renderers, audio and animation. Nothing is drawn or heard:
// the main camera looks straight down on the XZ play field, and a Renderer's object is told when it
// enters or leaves that view (OnBecameVisible / OnBecameInvisible).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public float aspect => Screen.width * rect.width / (Screen.height * rect.height);

        /// <summary>Screen pixels: x grows with world x, y with world z, z is the height above the point.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * aspect;
            float u = (p.x - (c.x - halfW)) / (2f * halfW), v = (p.z - (c.z - halfH)) / (2f * halfH);
            return new Vector3((rect.x + u * rect.width) * Screen.width, (rect.y + v * rect.height) * Screen.height, c.y - p.y);
        }

        internal bool Sees(Vector3 p)
        {
            Vector3 c = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * aspect;
            return p.x >= c.x - halfW && p.x <= c.x + halfW && p.z >= c.z - halfH && p.z <= c.z + halfH;
        }
    }

    public class Renderer : Component
    {
        public bool isVisible { get; private set; }

        internal static void UpdateVisibility()
        {
            Camera cam = Camera.main;
            foreach (Renderer r in Engine.renderers.ToArray())
            {
                bool visible = !r.destroyed && r.gameObject.activeInHierarchy && cam != null && cam.Sees(r.transform.position);
                if (visible == r.isVisible) continue;
                r.isVisible = visible;
                Engine.Send(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>Nothing is drawn, so there is no trail to clear.</summary>
        public void Clear() { }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        float startedAt = -1f;

        public bool isPlaying => startedAt >= 0f && clip != null && (loop || Time.time - startedAt < clip.length);
        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = -1f;
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { }

    }

    public class Animation : Behaviour
    {
        readonly HashSet<string> playing = new HashSet<string>();
        public bool Play(string animation)
        {
            playing.Clear();
            playing.Add(animation);
            return true;
        }
        public bool IsPlaying(string name) => playing.Contains(name);
    }
}
