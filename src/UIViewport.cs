/*
 * Camera component that fits its own viewport to the screen rectangle between two marker
 * transforms, as seen through sourceCamera. Start caches this camera and falls back to
 * Camera.main, so it must run before LateUpdate uses them.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour {
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    private Camera mCam;
    public float fullSize = 1f;

    private void Start()
    {
        mCam = camera;
        if (sourceCamera == null) {
            sourceCamera = Camera.main;
        }
    }
    
    private void LateUpdate()
    {
        if (topLeft != null && bottomRight != null) {
            Vector3 topLeftScreen = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 bottomRightScreen = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // Converts to 0..1 viewport units, with y taken from the bottom-right marker because
            // screen y grows upward. For example, on a 640×960 screen, corners (64,720) and
            // (576,240) give (0.1, 0.25, 0.8, 0.5).
            Rect rect = new Rect(topLeftScreen.x / Screen.width, bottomRightScreen.y / Screen.height, (bottomRightScreen.x - topLeftScreen.x) / Screen.width, (topLeftScreen.y - bottomRightScreen.y) / Screen.height);
            // A viewport of half the screen height with fullSize 1 gets orthographic size 0.5,
            // keeping the world scale consistent.
            float size = fullSize * rect.height;
            if (rect != mCam.rect) {
                mCam.rect = rect;
            }
            if (mCam.orthographicSize != size) {
                mCam.orthographicSize = size;
            }
        }
    }
}
