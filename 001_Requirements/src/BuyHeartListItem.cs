using UnityEngine;

// HeartShopPopup 의 상품 한 줄. 하트 칸(slot)에는 개수를 보이지 않는다
public class BuyHeartListItem : BuyShopListItem
{
	public HeartShopPopup m_ShopPopup;

	public void SetItemIcon(string spriteName, bool isHeartSlot)
	{
		SetItemIcon(spriteName);
		m_CountLabel.gameObject.SetActive(!isHeartSlot);
	}

	protected override void OnItemClick(GameObject go)
	{
		m_ShopPopup.selectedListItems = this;
		m_ShopPopup.BuyItem(m_ItemData);
	}
}
