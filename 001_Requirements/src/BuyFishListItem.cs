using UnityEngine;

// FishShopPopup 의 상품 한 줄: 개수, 값, 그림. 누르면 팝업이 산다
public class BuyFishListItem : ListItemBase
{
	public ShopItemData m_ItemData;
	public FishShopPopup m_ShopPopup;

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

	public void SetItemIcon(string spriteName)
	{
		m_IconSprite.spriteName = spriteName;
	}

	private void OnItemClick(GameObject go)
	{
		m_ShopPopup.BuyItem(m_ItemData);
	}
}
