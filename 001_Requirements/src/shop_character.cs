/// <summary>
/// Character shop entry; enable is an int, and discount is a string.
/// </summary>
public struct shop_character
{
	public int item_id;
	public int price_type;
	public int price;
	public string discount; 	
	public int enable;	
}
