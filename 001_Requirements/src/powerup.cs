/// <summary>
/// Power-up shop entry priced singly and as a package of package_count items.
/// </summary>
public struct powerup
{
	public int item_id;				//!<	파워업 번호.
	public int price_type;
	public int price;
	public string discount;
	public int package_price_type;
	public int package_price;
	public int package_count;
	public string package_discount;
};
