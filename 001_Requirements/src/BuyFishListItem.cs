using UnityEngine;

// FishShopPopup 의 상품 한 줄
public class BuyFishListItem : BuyShopListItem
{
	public FishShopPopup m_ShopPopup;

	protected override void OnItemClick(GameObject go)
	{
		m_ShopPopup.BuyItem(m_ItemData);
	}
}
