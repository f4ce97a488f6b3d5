/// <summary>
/// Fish pickup 406 using the fish_pickup6 prefab, with no flycon and zero fish.
/// </summary>
public class PointPickupDescription : FishPickupDescription
{
	public PointPickupDescription () : base ()
	{
		id = 406;
		prefabName = "PickupPrefabs/fish_pickup6";
		fishCount = 0;
	}
}
