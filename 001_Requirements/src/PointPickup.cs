/*
 * Score ball pickup. On player contact it notifies the player, raises the ball count and score in
 * MainGame, returns to the pool and spawns a particle. It resets scale and rotation on disable and
 * switches off any magnet child on enable.
 */
using UnityEngine;
using Utils;

public class PointPickup : MonoBehaviour
{
	
	private Vector3 defaultScale;
	private Quaternion defaultRotation;
	
	public void Awake ()
	{
		defaultScale = transform.localScale;
		defaultRotation = transform.rotation;
	}
	
	public void OnEnable ()
	{
		var fishMagnetEffect = GetComponentInChildren<FishMagnetEffect> ();
		if (fishMagnetEffect != null)
		{
			fishMagnetEffect.enabled = false;
			
			fishMagnetEffect.gameObject.collider.enabled = false;
		}
	}
	
	public void OnDisable ()
	{
		transform.localScale = defaultScale;
		transform.rotation = defaultRotation;
	}
	
	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			other.gameObject.SendMessage ("OnScorePickup");

			MainGame.instance.ballCount++;
			// ballPoint holds the total, e.g. 5 balls at multiplier 3 give 15, while ingameScore
			// rises only by the multiplier per ball.
			var calcPoint = MainGame.instance.ballCount*MainGame.instance.ballMultiplier;
			MainGame.instance.ballPoint = calcPoint;
			MainGame.instance.ingameScore += MainGame.instance.ballMultiplier;

			Destroy();
			var particle = MainGame.instance.InstantiateEffectGameObject ("ParticlePrefabs/pickup_particles");
			particle.transform.position = transform.position + other.transform.forward * 4;
		}
	}
	
	public void Destroy()
	{
		GameObjectUtils.GameObjectPoolAwareDestroy(gameObject);
	}
}
