/*
 * Flying icon. Restart maps a world position onto the GUI camera, then tweens the icon to the
 * target transform while shrinking it, and returns it to the pool when done. OnDisable stops the
 * tweens and restores the scale and duration captured in Awake.
 */
using UnityEngine;
using Utils;

public class FishPickupFlycon : MonoBehaviour
{

	public Transform targetTransform;
	public Vector3 startPosition;
	public Vector3 positionOffset;
	public float flyDuration = 0.5f;
	public float delay;

	private float defaultFlyDuration;
	private Vector3 defaultScale;

	public void Awake ()
	{
		defaultFlyDuration = flyDuration;
		defaultScale = transform.localScale;
	}

	public void Restart ()
	{
		var guiCamera = NGUITools.FindCameraForLayer (transform.gameObject.layer);
		
		// positionOffset is added after the projection, so it is in GUI-camera world units.
		transform.position = WorldToPointOnCamera (startPosition, guiCamera) + positionOffset;
		
		iTween.MoveTo (gameObject, iTween.Hash (
			"position", targetTransform.position,
			"time", flyDuration,
			"delay", delay,
			"oncomplete", "OnComplete",
			"ignoretimescale", true,
			"easetype", iTween.EaseType.easeOutQuad));
		
		// Shares time, delay and easing with the move, so the icon reaches its smallest size as it
		// arrives.
		iTween.ScaleTo (gameObject, iTween.Hash (
			"scale", new Vector3 (0.15f, 0.15f, 0.15f),
			"time", flyDuration,
			"delay", delay,
			"ignoretimescale", true,
			"easetype", iTween.EaseType.easeOutQuad));
	}

	public void OnDisable ()
	{
		iTween.Stop (gameObject);
		transform.localScale = defaultScale;
		flyDuration = defaultFlyDuration;
	}

	public void OnComplete ()
	{
		GameObjectUtils.GameObjectPoolAwareDestroy (gameObject);
	}

	private Vector3 WorldToPointOnCamera (Vector3 position, Camera camera)
	{
		// Projects through the main camera to viewport coordinates, zeroes the depth, then maps
		// that point into the GUI camera's world space.
		var vp = Camera.main.WorldToViewportPoint (position);
		vp.z = 0;
		vp = camera.ViewportToWorldPoint (vp);
		
		return vp;
	}
}
