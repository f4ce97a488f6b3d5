/*
 * Fish pickup behaviour for the player's trigger. It sends OnPickup with itself to the player,
 * returns to the pool, and spawns a particle plus a flycon that flies to the coin icon. Scale and
 * rotation are captured in Awake and restored on disable, so reused copies start unchanged.
 */
using UnityEngine;
using Utils;

public class FishPickup : MonoBehaviour
{

	public int coins = 1;
	public GameObject flycon;
	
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
			// Turns off any magnet child left from an earlier use, so the reused pickup does not
			// start out pulled toward the player.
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
			other.gameObject.SendMessage ("OnPickup", this);

			Destroy ();

			var particle = MainGame.instance.InstantiateEffectGameObject ("ParticlePrefabs/pickup_particles");
			particle.transform.position = transform.position + other.transform.forward * 4;


			// The flycon gets its start and target each time before Restart, because its OnDisable
			// resets only its scale and duration.
			var flyPickup = MainGame.instance.InstantiateEffectGameObject (flycon);
			var fishPickupFlycon = flyPickup.GetComponent<FishPickupFlycon> ();
			fishPickupFlycon.startPosition = transform.position;
			fishPickupFlycon.targetTransform = MainGame.instance.coinIcon.transform;
			fishPickupFlycon.Restart ();
		}
	}

	public void Destroy ()
	{
		GameObjectUtils.GameObjectPoolAwareDestroy (gameObject);
	}
}
