public struct inapp_info
{
	public string product_id;
	public int item_id;	//!< 아이템 넘버
	public int item_count; //!< 개 수
	public int price;	//!<  구입 가격
	public string discount; //!< 할인율
}
