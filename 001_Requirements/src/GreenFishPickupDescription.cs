/// <summary>
/// Configures a fish pickup variant with id 402, its own prefab and flycon paths, and two fish.
/// </summary>
public class GreenFishPickupDescription : FishPickupDescription
{
	public GreenFishPickupDescription() : base()
	{
		id = 402;
		prefabName = "PickupPrefabs/fish_pickup2";
		flyconPrefabName = "PickupPrefabs/fish_pickup2_flycon";
		fishCount = 2;
	}
}
