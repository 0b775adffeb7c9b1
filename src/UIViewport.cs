/*
 * In each LateUpdate, fits this camera's viewport to the screen box between two marker transforms
 * as seen by sourceCamera, and scales orthographic size with the box height. For example, corners
 * at screen points (100, 500) and (300, 200) on a 1000 by 1000 screen give the rect (0.1, 0.2,
 * 0.2, 0.3) and a size of 0.3 times fullSize.
 */
using UnityEngine;

/// <summary>
/// Improved Viewport -- locks child objects to the specified transforms, assuming it uses the same camera.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1.0f;
	Camera mCam;

	void Start () { mCam = camera; if (sourceCamera == null) sourceCamera = Camera.main; }

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
