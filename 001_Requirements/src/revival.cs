/// <summary>
/// Revival shop entry; price is an int array, unlike the single-price entries.
/// </summary>
public struct revival
{
	public int item_id;
	public int price_type;
	public int[] price;
	public int item_count;
}
