/*
 * Pickup modifier that asks the given fish magnet powerup to turn on the magnet effect for a
 * pickup, then returns that same object.
 */
using UnityEngine;

public class FishMagnetPickupModifier : PickupModifier
{
	public FishMagnetPowerup fishMagnetPowerup;
	
	public FishMagnetPickupModifier(FishMagnetPowerup fishMagnetPowerup)
	{
		this.fishMagnetPowerup = fishMagnetPowerup;
	}
	
	public override GameObject ModifyPickup(GameObject pickup)
	{
		fishMagnetPowerup.SetFishMagnetEffect(pickup, true);
		return pickup;
	}
}
