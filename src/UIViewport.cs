/*
 * Fits this camera's viewport to the screen area between two world-space marker transforms, as
 * seen by a source camera that defaults to the main camera. Each LateUpdate recomputes the rect
 * and orthographic size, and the camera is turned off while topLeft is inactive.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;
	private Camera mCam;
    void Start()
    {
        this.mCam = this.GetComponent<Camera>();
        if (this.sourceCamera == null) this.sourceCamera = Camera.main;
    }
    
	void LateUpdate ()
    {
	    if (topLeft != null && bottomRight != null)
	    {
            if (this.topLeft.gameObject.activeInHierarchy)
            {
                Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

                // Screen points become normalized viewport values: on a 1000x1000 screen, tl
                // (100,500) and br (300,200) give rect (0.1, 0.2, 0.2, 0.3).
                Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
                float size = fullSize * rect.height;

                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != size) mCam.orthographicSize = size;
                mCam.enabled = true;
            }
            else mCam.enabled = false;
        }
	}
}
