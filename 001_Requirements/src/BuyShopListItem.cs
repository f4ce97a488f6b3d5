using UnityEngine;

/// <summary>
///  상점 팝업의 상품 한 줄 (물고기, 눈꽃, 하트): 개수, 값, 그림. 누르면 자기 팝업이 산다
/// </summary>
public abstract class BuyShopListItem : ListItemBase
{
	public ShopItemData m_ItemData;

	protected UILabel m_CountLabel;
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

	protected abstract void OnItemClick(GameObject go);
}
