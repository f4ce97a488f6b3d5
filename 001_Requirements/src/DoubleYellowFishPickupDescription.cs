/// <summary>
/// Registers fish pickup 405, built from the fish_pickup5 prefab and its flycon, counting 2 fish.
/// </summary>
public class DoubleYellowFishPickupDescription : FishPickupDescription
{
	public DoubleYellowFishPickupDescription () : base ()
	{
		id = 405;
		prefabName = "PickupPrefabs/fish_pickup5";
		flyconPrefabName = "PickupPrefabs/fish_pickup5_flycon";
		fishCount = 2;
	}
}
