/*
 * Animates a HUD icon from a world position to a fixed viewport point, then to a target transform,
 * and then destroys it. Start parents the icon to the HUD panel and launches the first one-second
 * move. That move's completion callback, OnComplete1, starts the second leg after a 2 second
 * delay, and OnComplete2 destroys the object. World positions are mapped onto the UI camera
 * through shared viewport coordinates.
 */
using UnityEngine;

public class FlyingPowerupIcon : MonoBehaviour
{
	public Vector3 startPosition;
	public Transform endTransform;
	public Camera uiCamera;

	/// <summary>
	/// Viewport coordinates: horizontally centered and near the top of the screen, at (0.5, 0.85).
	/// </summary>
	public Vector3 flyToViewportPosition = new Vector3(0.5f, 0.85f, 0);

	public void Start ()
	{
        transform.parent = MainGame.instance.hudPanel.transform;

		uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		transform.position = WorldToPointOnUiCamera(startPosition);

		var flyToUiPosition = uiCamera.ViewportToWorldPoint(flyToViewportPosition);

		// Grows the icon from zero scale during the same second as the first move.
		iTween.ScaleFrom(gameObject, iTween.Hash(
			"x", 0,
			"y", 0,
			"z", 0,
			"time", 1.0f,
			"easetype", iTween.EaseType.easeOutBack));
						
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", flyToUiPosition,
			"time", 1.0f,
			"oncomplete", "OnComplete1"));
	}	
	
	public void OnComplete1()
	{				
		var endUiPosition = WorldToPointOnUiCamera(endTransform.position);
		
		iTween.MoveTo(gameObject, iTween.Hash(
            "position", endUiPosition,
			"time", 1f,
			"delay", 2f,
			"oncomplete", "OnComplete2"));
			
		// Shrinks to zero during the same delayed second as the final move, so the icon vanishes
		// as it arrives.
		iTween.ScaleTo(gameObject, iTween.Hash(
			"x", 0,
			"y", 0,
			"z", 0,
			"time", 1.0f,
			"delay", 2f));						
	}
	
	public void OnComplete2()
	{
		Destroy(gameObject);
	}
			
	Vector3 WorldToPointOnCamera(Vector3 position, Camera camera)
	{
		Vector3 point = Camera.main.WorldToViewportPoint(position);
		
		return camera.ViewportToWorldPoint(point);
	}
	
	/// <summary>
	/// Maps through viewport space. The main camera gives the point's normalized screen position,
	/// the UI camera turns that into its own world position, and z is zeroed to keep the icon on
	/// the UI plane.
	/// </summary>
	Vector3 WorldToPointOnUiCamera(Vector3 position)
	{
		Vector3 point = Camera.main.WorldToViewportPoint(position);
				
		point = uiCamera.ViewportToWorldPoint(point);
		
		point.z = 0;
		
		return point;
	}
	
	void Update()
	{					
	}	
}
