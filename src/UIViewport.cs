using UnityEngine;

[ExecuteInEditModeAttribute]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour {
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    private Camera mCam;
    public float fullSize = 1f;

    public UIViewport()
    {
    }
    
    private void Start()
    {
        this.mCam = base.camera;
        if (this.sourceCamera == null) {
            this.sourceCamera = Camera.main;
        }
    }
    
    private void LateUpdate()
    {
        // The camera's screen rectangle is taken each frame from where the two markers appear
        // through the source camera.
        if (this.topLeft != null && this.bottomRight != null) {
            Vector3 vector = this.sourceCamera.WorldToScreenPoint(this.topLeft.position);
            Vector3 vector2 = this.sourceCamera.WorldToScreenPoint(this.bottomRight.position);
            // Screen y grows upward, so the bottom-right marker gives the rect's y origin. Its
            // height is top minus bottom.
            Rect rect = new Rect(vector.x / (float)Screen.width, vector2.y / (float)Screen.height, (vector2.x - vector.x) / (float)Screen.width, (vector.y - vector2.y) / (float)Screen.height);
            // Orthographic size follows the rect height, so content keeps its scale. Example:
            // fullSize 1, half-screen rect gives size 0.5.
            float num = this.fullSize * rect.height;
            // Only assign when the value differs.
            if (rect != this.mCam.rect) {
                this.mCam.rect = rect;
            }
            if (this.mCam.orthographicSize != num) {
                this.mCam.orthographicSize = num;
            }
        }
    }
}
