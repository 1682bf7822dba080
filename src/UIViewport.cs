using UnityEngine;

/// <summary>
/// Viewport camera helper script. Tries to mimic Cocos2D's mechanism of setting up UI elements with their origin in a corner of the screen.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;         // Source camera from which viewport is taken
    public Transform topLeft;           // Top-left visible point
    public Transform bottomRight;       // Bottom-right visible point
    public float fullSize = 1f;         // Viewport camera's size, when the full region is visible

    Camera mCam;

    void Start()
    {
        mCam = GetComponent<Camera>();
        // If no camera is assigned at Start, Camera.main is used.
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            // Only the active state of topLeft decides whether the camera renders.
            if (topLeft.gameObject.activeInHierarchy)
            {
                Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);

                // Screen y grows upward, so b.y is the bottom edge. For example, on 1000x500 with
                // a=(100,400) and b=(600,150), the rect is x 0.1, y 0.3, w 0.5, h 0.5.
                Rect rect = new Rect(a.x / Screen.width, b.y / Screen.height, (b.x - a.x) / Screen.width, (a.y - b.y) / Screen.height);
                // The size scales with the visible height fraction, so a height of 0.5 gives half
                // of fullSize.
                float size = fullSize * rect.height;

                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != size) mCam.orthographicSize = size;
                mCam.enabled = true;
            }
            else mCam.enabled = false;
        }
    }
}
