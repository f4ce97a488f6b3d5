using UnityEngine;

// SnowShopPopup 의 상품 한 줄
public class BuySnowListItem : BuyShopListItem
{
	public SnowShopPopup m_ShopPopup;

	protected override void OnItemClick(GameObject go)
	{
		m_ShopPopup.BuyItem(m_ItemData);
	}
}
