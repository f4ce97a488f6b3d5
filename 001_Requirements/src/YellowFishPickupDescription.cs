/*
 * Yellow fish pickup description, id 401, worth one fish.
 */
using UnityEngine;

public class YellowFishPickupDescription : FishPickupDescription {
  public YellowFishPickupDescription()
  {
		id = 401;
    prefabName = "PickupPrefabs/fish_pickup1";
    flyconPrefabName = "PickupPrefabs/fish_pickup1_flycon";
    fishCount = 1;
  }
}
