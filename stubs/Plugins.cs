// Stand-in for the small plugins: Camera Shake (Thinksquirrel.CShake.CameraShake), Arc Reactor's arc
// (ArcReactor_Arc, only its points; nothing is drawn) and the Standard Assets' cross-platform input
// (CrossPlatformInputManager, virtual axes that the host sets).
using System.Collections.Generic;
using UnityEngine;

namespace Thinksquirrel.CShake
{
    /// <summary>Shakes its object's transform (the camera's) on the XZ play field, then puts it back.</summary>
    public class CameraShake : MonoBehaviour
    {
        const float ShakeTime = 0.5f, ShakeAmount = 0.2f;

        public bool isShaking;
        Vector3 origin;
        float left;

        /// <summary>Shakes for about half a second; a shake already running starts over from its place.</summary>
        public void Shake()
        {
            if (!isShaking) origin = transform.localPosition;
            isShaking = true;
            left = ShakeTime;
        }

        void Update()
        {
            if (!isShaking) return;
            left -= Time.deltaTime;
            if (left <= 0f) { Stop(); return; }
            float reach = ShakeAmount * left / ShakeTime;
            transform.localPosition = origin + new Vector3(Random.Range(-reach, reach), 0f, Random.Range(-reach, reach));
        }

        void OnDisable() => Stop();

        void Stop()
        {
            if (!isShaking) return;
            isShaking = false;
            transform.localPosition = origin;
        }
    }
}

/// <summary>A lightning arc through its shape points; nothing is drawn.</summary>
public class ArcReactor_Arc : MonoBehaviour
{
    public Vector3[] shapePoints = new Vector3[0];
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        static CrossPlatformInputManager()
        {
            Engine.resetHooks.Add(axes.Clear);
        }

        /// <summary>The axis's value as last set; 0 for an axis never set.</summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;

        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
