// PurchaseMenuBase 안의 구매 버튼과 항목
public class PurchaseMenuElement : MenuElement
{
	public PurchaseMenuBase purchaseMenuBase
	{
		get { return menuBase as PurchaseMenuBase; }
	}
}
