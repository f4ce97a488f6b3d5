/*
 * Attracts pickups while the powerup is active. Restart shows the vacuum part on the player,
 * attaches a magnet effect to every tagged fish, point and token pickup, registers a pickup
 * modifier with the fish pickup generator and starts an optional looping sound. Finish reverses
 * each step: it hides the part, strips the effects, unregisters the modifier and removes the audio
 * source. The modifier and audio source are kept in fields so Finish can undo exactly what Restart
 * created.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishMagnetPowerup : ActivePowerup 
{
	public AudioClip loopAudioClip;

    /// <summary>
    /// Kept so Finish removes the same instance that Restart registered.
    /// </summary>
    FishMagnetPickupModifier pickupModifier;
	AudioSource audioSource;

    public FishMagnetPowerup()
        : base()
    {
    }

    public override void Restart() 
	{ 
		base.Restart();
        
		PenguinParts.ShowPart(playerController.gameObject, PenguinParts.VACUUM);
		
        SetFishMagnetEffectOnAllFishPickups(true);

        pickupModifier = new FishMagnetPickupModifier(this);
        MainGame.instance.fishPickupGenerator.AddPickupModifier(pickupModifier);

        // Each Restart adds a new AudioSource, and Finish destroys it.
        audioSource = gameObject.AddComponent<AudioSource>();

        if(loopAudioClip != null)
        {
            audioSource.loop = true;
            Utils.AudioUtils.PlaySound(audioSource, loopAudioClip);
        }
    }

    /// <summary>
    /// Adds the magnet effect to a single newly generated pickup.
    /// </summary>
    private void OnFishPickupGenerated(GameEvents.FishPickupGeneratedEvent fishPickupGeneratedEvent)
    {
        SetFishMagnetEffect(fishPickupGeneratedEvent.pickup, true);
    }

    public override void Finish() 
	{ 
		base.Finish();

		PenguinParts.HidePart(playerController.gameObject, PenguinParts.VACUUM);
        
		SetFishMagnetEffectOnAllFishPickups(false);
        MainGame.instance.fishPickupGenerator.RemovePickupModifier(pickupModifier);

        audioSource.Stop();
        Destroy(audioSource);
	}

    /// <summary>
    /// Gathers active objects tagged FishPickup, PointPickup and TokenPickup into one list and
    /// applies the same setting to each.
    /// </summary>
    private void SetFishMagnetEffectOnAllFishPickups(bool enable)
    {
        var fishPickups = GameObject.FindGameObjectsWithTag("FishPickup");
        var pointPickups = GameObject.FindGameObjectsWithTag("PointPickup");
        var tokenPickups = GameObject.FindGameObjectsWithTag("TokenPickup");

        var allPickups = new List<GameObject>();
        foreach (var fishPickup in fishPickups)
        {
            allPickups.Add(fishPickup);
        }

        foreach (var pointPickup in pointPickups)
        {
            allPickups.Add(pointPickup);
        }

        foreach (var tokenPickup in tokenPickups)
        {
            allPickups.Add(tokenPickup);
        }

        foreach (var pickup in allPickups)
        {
            SetFishMagnetEffect(pickup, enable);
        }
    }

    /// <summary>
    /// Repeated calls are harmless. Enabling instantiates the fish_magnet prefab under the pickup
    /// only if no FishMagnetEffect exists in its children. Disabling destroys the effect's game
    /// object only if one is found, so effects neither stack nor fail to remove.
    /// </summary>
    public void SetFishMagnetEffect(GameObject fishPickup, bool enable)
    {
        var fishMagnetEffect = fishPickup.GetComponentInChildren<FishMagnetEffect>();

        if (enable)
        {
            if (fishMagnetEffect == null)
            {
                GameObjectDatabase.instance.InstantiateGameObject("PickupPrefabs/fish_magnet", fishPickup.transform);
            }
        }
        else
        {
            if (fishMagnetEffect != null)
            {
                Destroy(fishMagnetEffect.gameObject);
            }
        }

    }
}
