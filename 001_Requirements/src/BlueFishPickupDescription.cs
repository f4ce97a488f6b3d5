/// <summary>
/// Registers fish pickup 403, using the fish_pickup3 prefab and flycon, worth 3 fish.
/// </summary>
public class BlueFishPickupDescription : FishPickupDescription
{
	public BlueFishPickupDescription()
	{
		id = 403;
		prefabName = "PickupPrefabs/fish_pickup3";
		flyconPrefabName = "PickupPrefabs/fish_pickup3_flycon";
		fishCount = 3;
	}
}
