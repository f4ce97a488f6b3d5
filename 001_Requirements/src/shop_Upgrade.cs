/// <summary>
/// Upgrade shop entry holding an int price array and its max_level.
/// </summary>
public struct shop_Upgrade
{
	public int item_id;
	public int price_type;
	public int[] price;
	public int max_level;
}
