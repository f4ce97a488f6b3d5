/*
 * Fits this camera's viewport to the screen rectangle spanned by two world-space markers as seen
 * by a source camera, refreshing each LateUpdate and scaling orthographic size by that rectangle's
 * height.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a camera changes its behaviour to replicate the effect done by UIStretch.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft, bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so bottomRight gives the bottom edge, e.g. screen 1000x500,
			// tl (100,400), br (600,100) gives rect (0.1, 0.2, 0.5, 0.6).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float activeHeight = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;

			if (mCam.orthographicSize != activeHeight)
			{
				mCam.orthographicSize = activeHeight;
			}
		}
	}
}
