/// <summary>
/// Gold shop entry with price type, price, count, and discount kept as a string.
/// </summary>
public struct gold
{
	public int item_id; 
	public int price_type; 
	public int price; 
	public int item_count;			//!< 아이템 갯수
	public string discount;
}
