/*
 * Red fish pickup worth 4 fish that always appears while the player has an active
 * FishFrenzyPowerup, and otherwise uses the base appear percentage.
 */
using UnityEngine;

public class RedFishPickupDescription : FishPickupDescription {
  public RedFishPickupDescription()
  {
		id = 404;
    prefabName = "PickupPrefabs/fish_pickup4";
    flyconPrefabName = "PickupPrefabs/fish_pickup4_flycon";
    
    fishCount = 4;
  }
	
  public override float GetAppearPercentage(LevelContext levelContext)
  {
    if (levelContext.GetPlayerController().HasActivePowerup<FishFrenzyPowerup>()) {
      return 100;
    }
    return base.GetAppearPercentage(levelContext);
  }
}
