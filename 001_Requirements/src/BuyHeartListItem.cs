using UnityEngine;

// HeartShopPopup 의 상품 한 줄: 개수, 값, 그림. 누르면 팝업이 산다
public class BuyHeartListItem : ListItemBase
{
	public ShopItemData m_ItemData;
	public HeartShopPopup m_ShopPopup;

	private UILabel m_CountLabel;
	private UILabel m_PriceLabel;
	private UISprite m_IconSprite;

	public void LatedStart()
	{
		m_CountLabel = transform.FindChild("CountLabel").GetComponent<UILabel>();
		m_PriceLabel = transform.FindChild("PriceLabel").GetComponent<UILabel>();
		m_IconSprite = transform.FindChild("Icon").GetComponent<UISprite>();
		m_CountLabel.text = m_ItemData.ItemCount.ToString();
		m_PriceLabel.text = m_ItemData.PaymentCount.ToString();
		UIEventListener.Get(gameObject).onClick += OnItemClick;
	}

	public void SetItemIcon(string spriteName, bool isHeartSlot)
	{
		m_IconSprite.spriteName = spriteName;
		m_CountLabel.gameObject.SetActive(!isHeartSlot);
	}

	private void OnItemClick(GameObject go)
	{
		m_ShopPopup.selectedListItems = this;
		m_ShopPopup.BuyItem(m_ItemData);
	}
}
