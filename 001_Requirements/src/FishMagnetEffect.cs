/*
 * Trigger on a pickup's child that, once the player touches it, pulls the parent pickup toward the
 * player on each late update and destroys itself when disabled.
 */
using UnityEngine;

public class FishMagnetEffect : MonoBehaviour
{
	private MonsterController playerController;
	private Transform target;
	private Transform thisTransform;
	private Transform parentTransform;

	public void Start ()
	{
		thisTransform = transform;
		parentTransform = transform.parent;
	}

	public void OnDisable ()
	{
		Destroy (gameObject);
	}

	public void LateUpdate ()
	{
		if (target != null)
		{
			// The lerp factor is deltaTime times 10 (about 0.16 at 60 fps). Adding half the
			// player's per-frame velocity lets the pickup keep pace with a moving player.
			parentTransform.position = Vector3.Lerp (thisTransform.position, target.position, Time.deltaTime * 10f) + playerController.GetVelocity () / 2 * Time.deltaTime;
		}
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			playerController = other.gameObject.GetComponent<MonsterController> ();
			target = other.transform;
			// Switching off the trigger stops later contacts from changing the target.
			collider.enabled = false;
		}
	}
}
