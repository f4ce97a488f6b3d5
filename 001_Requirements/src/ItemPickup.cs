/*
 * On player contact, creates an item from the description id and adds it to the collected items,
 * then destroys the pickup and plays an optional particle and sound.
 */
using UnityEngine;
using Utils;

public class ItemPickup : MonoBehaviour
{

	public int itemDescriptionId;
	public AudioClip pickupSound;
	public GameObject pickupParticleEffect;

	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			
			// An id of zero or below, or an id with no description, still destroys the pickup but
			// adds nothing.
			if (itemDescriptionId > 0)
			{
				var itemDescription = DescriptionDatabase.FindDescription<Description> (itemDescriptionId);
				if (itemDescription != null)
				{
					MainGame.instance.itemsCollected.Add (itemDescription.CreateItem ());
				}
			}

			DestroyObject (gameObject);

			if (pickupParticleEffect != null)
			{
				var particleObj = MainGame.instance.InstantiateEffectGameObject (pickupParticleEffect);
				particleObj.transform.position = transform.position;
			}
			if (pickupSound != null)
			{
				AudioUtils.PlaySoundOneShot (MainGame.instance.playerController.audio, pickupSound);
			}
		}
	}
}
