/// <summary>
/// Clothing shop entry: item id with its price type and price.
/// </summary>
public struct clothing
{
	public int item_id; 
	public int price_type; 
	public int price; 
}
