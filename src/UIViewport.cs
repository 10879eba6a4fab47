using UnityEngine;

/// <summary>
/// Attaching this script to a secondary camera will limit its output to be within an area
/// rendered by highlighting the specified two transforms representing the corners of the target rectangle.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
            // Only topLeft's active state switches the camera on or off.
            if (topLeft.gameObject.activeInHierarchy)
            {
                Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
                
                // Converts the two corners to a normalised viewport rect, using bottomRight for y
                // because screen y grows upward. Example: corners (100,500) and (300,200) on
                // 1000x800 give x 0.1, y 0.25, width 0.2, height 0.375.
                Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
                // Orthographic size shrinks in proportion to the rect's share of screen height.
                float size = fullSize * rect.height;
                
                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != size) mCam.orthographicSize = size;
                mCam.enabled = true;
            }
            else
            {
                mCam.enabled = false;
            }
		}
	}
}
