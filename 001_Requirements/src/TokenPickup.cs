/*
 * Pooled token collectable. On contact with the Player it adds one to MainGame's token count,
 * spawns an effect, plays a sound on the player and goes back to the pool. Enabling turns off its
 * magnet effect, and disabling restores its starting transform.
 */
using UnityEngine;

public class TokenPickup : MonoBehaviour
{
	public AudioClip pickupSound;
	public GameObject pickupParticleEffect;
	
	Vector3 defaultScale;
	Quaternion defaultRotation;

	public void Awake()
	{
		// Captured once, so OnDisable can undo any scale or rotation change before the object is
		// reused.
		defaultScale = transform.localScale;
		defaultRotation = transform.rotation;
	}
	public void OnEnable()
	{
		// Turn off the fishMagnetEffect, first...
		FishMagnetEffect fishMagnetEffect = GetComponentInChildren<FishMagnetEffect>();
		// Both the magnet component and its collider are switched off.
		if (fishMagnetEffect != null)
		{
			fishMagnetEffect.enabled = false;
			fishMagnetEffect.collider.enabled = false;
		}		
	}
	
	public void OnDisable()
	{
		transform.localScale = defaultScale;
		transform.rotation = defaultRotation;
	}
		
	public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            MainGame.instance.tokens++;
			
			if (pickupParticleEffect != null)
			{
				GameObject pickupEffect = MainGame.instance.InstantiateEffectGameObject(pickupParticleEffect);
				pickupEffect.transform.position = transform.position;
			}
			
			if (pickupSound != null)
			{
				Utils.AudioUtils.PlaySoundOneShot(MainGame.instance.playerController.audio, pickupSound);
			}

            Destroy();
        }
    }

	public void Destroy()
	{
		// Goes through the pool-aware helper, so a pooled object can be reused.
		Utils.GameObjectUtils.GameObjectPoolAwareDestroy(gameObject);
	}
}
