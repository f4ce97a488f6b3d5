/*
 * Builds the heart tab of the shared shop frame and runs heart purchases. FindGameObjects adds the
 * heart content under the frame's heart parent, and LateLoadPopup then fills the grid with one
 * storage upgrade entry and up to five heart packs. BuyItem stores the chosen item in
 * m_CurrItemData and asks for confirmation. ConfirmBuyDele then either checks funds and sends the
 * network request, or offers the matching currency shop. The network callbacks show the result,
 * clear m_CurrItemData and hide the loading UI, and a successful alert hands control to the buy
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeartShopPopup: ShopPopup
{
    public delegate void HeartShopDelegate();
    private const string CONFIRM_BUY_HEART_ITEM  = "하트 아이템을 구매하시겠어요?";
    private const string CONFIRM_BUY_HEART_SLOT_ITEM  = "하트 보관함 업그레이드 아이템을 구매하시겠어요?";
	
	private const string ALERT_BUY_HEART_OK = "구매를 완료하였습니다.";
	private const string ALERT_BUY_HEARTSLOT_OK = "하트 보관함 업그레이드를 구매하였습니다.";

	private const string CONFIRM_SNOW_BUY_HEART_PACK  = "하트 아이템 구매를 위한 눈꽃이 부족합니다.\n눈꽃을 구매하시겠어요?";
	private const string CONFIRM_SNOW_BUY_HEART_SLOT  = "하트 보관함 업그레이드를 위한 눈꽃이 부족합니다.\n눈꽃을 구매하시겠어요?";
	
	private const string CONFIRM_FISH_BUY_HEART_PACK  = "하트 아이템 구매를 위한 물고기가 부족합니다.\n물고기를 구매하시겠어요?";
	private const string CONFIRM_FISH_BUY_HEART_SLOT  = "하트 보관함 업그레이드를 위한 물고기가 부족합니다.\n물고기를 구매하시겠어요?";

	protected const string ITEM_RES_PATH = "Shop/";
	private const string ITEMICON_PATH = "Shop_img_heart{0}";
	/// <summary>
	/// Caps the heart pack entries: with 7 heart items only the first 5 are listed, and with 3
	/// items all 3 are.
	/// </summary>
	private const int ITEMICON_COUNT = 5;
	
    GameObject m_HeartShopPopup;
    GameObject m_CloseBtnObj;

    ShopItemData m_CurrItemData;

    /// <summary>
    /// Run by AlertPopupDele after a successful purchase alert; SetDelegate replaces it and
    /// AddDelegate chains onto it.
    /// </summary>
    HeartShopDelegate m_BuyCallBack;
	/// <summary>
	/// These currency shop callbacks are passed on in ConfirmBuyFishDele and ConfirmBuySnowDele
	/// only when they are not null.
	/// </summary>
	FishShopPopup.FishShopDelegate m_FishBuyCallBack;
	SnowShopPopup.SnowShopDelegate m_SnowBuyCallBack;

    /// <summary>
    /// Dereferenced by BuyHeart_slotCallBack on success, so it must be assigned before a slot
    /// purchase completes.
    /// </summary>
    public BuyHeartListItem selectedListItems;

    UIGrid EntryGrid;
    UIDraggablePanel DraggablePanel;
    public override void LoadPopup()
    {
        base.LoadPopup();
    }
    public override void LateLoadPopup()
    {
		// Runs after LoadPopup has found the frame and created the heart content, because it needs
		// EntryGrid and m_CloseBtnObj.
		InitUIControls();
		
		// A newly created frame has no tab selected, so the heart tab is checked. A reused frame
		// (TT_EXIST) keeps its current tab state.
		if( m_curTapType != tapState.TT_EXIST)
		{
			UICheckbox btn = m_HeartTapBtnObj.GetComponent<UICheckbox>();
			btn.isChecked = true;
		}
    }
    public override void UpdatePopup()
    {

    }
    public override void DestroyPopup()
    {
        base.DestroyPopup();
    }

    protected override void FindGameObjects()
	{
        base.FindGameObjects();

        // base.FindGameObjects must run first because it sets m_HeartParentObj, which is used as
        // the parent here.
        m_HeartShopPopup = Instantiate(Resources.Load("Popup/HeartShopPopup")) as GameObject;
        m_HeartShopPopup.transform.parent = m_HeartParentObj;
        m_HeartShopPopup.transform.localPosition = Vector3.zero;
        // Named POPUP_HEART_NAME so that OnHeartTapClick in the base class finds it under
        // m_HeartParentObj and does not open a second heart shop.
        m_HeartShopPopup.name = POPUP_HEART_NAME;

		DraggablePanel = m_HeartShopPopup.transform.FindChild("ListEntry/ListPanel").GetComponent<UIDraggablePanel>();
		EntryGrid = DraggablePanel.transform.FindChild("Grid").GetComponent<UIGrid>();

		m_CloseBtnObj = m_HeartShopPopup.transform.FindChild("CloseBtn").gameObject;
	}

	private void InitUIControls()
	{
		// The first HeartSlot item becomes the single upgrade entry, so this list must hold at
		// least one item or heartSlot[0] throws.
		List<ShopItemData> heartSlot = DataManager.Inst.GetShopItemList(ShopItemType.HeartSlot);

		GameObject entry = Instantiate(Resources.Load("Shop/HeartShopItemEntry")) as GameObject;
		entry.transform.parent = EntryGrid.transform;
		entry.transform.localPosition = Vector3.zero;
		
		BuyHeartListItem buyItem = entry.AddComponent<BuyHeartListItem>();
		buyItem.m_ItemData = heartSlot[0];
		buyItem.m_ShopPopup = this;
		buyItem.LatedStart();
		buyItem.SetItemIcon("Shop_img_heartslot", true);
		
		List<ShopItemData> heartPack = DataManager.Inst.GetShopItemList(ShopItemType.Heart);
		int ItemCount = Mathf.Min(heartPack.Count, ITEMICON_COUNT);
		// Pack icons start at index 2: the first pack uses Shop_img_heart2 and the fifth uses
		// Shop_img_heart6.
		for( int i = 0; i < ItemCount; i++ )
		{
			GameObject listItem = Instantiate(Resources.Load("Shop/HeartShopItemEntry")) as GameObject;
			listItem.transform.parent = EntryGrid.transform;
			listItem.transform.localPosition = Vector3.zero;

            BuyHeartListItem shopItem = listItem.AddComponent<BuyHeartListItem>();
			shopItem.m_ItemData = heartPack[i];
            shopItem.m_ShopPopup = this;
            shopItem.LatedStart();
            shopItem.SetItemIcon( string.Format(ITEMICON_PATH, i + 2), false);
		}

        // Lays out the entries only after every one has been parented, since each was placed at
        // the grid origin.
        EntryGrid.Reposition();
		UIEventListener.Get(m_CloseBtnObj).onClick += OnCloseBtnClick;
	}
	
    void OnCloseBtnClick(GameObject go)
    {
        Global.Inst.PopupMgr.DestroyPopup(this);
    }

    public void SetDelegate(HeartShopDelegate dele)
    {
        m_BuyCallBack = dele;
    }
    public void AddDelegate(HeartShopDelegate dele)
    {
        m_BuyCallBack += dele;
    }

	public  void BuyItem(ShopItemData itemData ) 
	{
		// Kept until a network callback clears it; the confirm and shortfall handlers read it in
		// between.
		m_CurrItemData = itemData;
	
        // Stays empty for item types other than Heart and HeartSlot.
        string confirmString = string.Empty;
        if (m_CurrItemData.ItemType == ShopItemType.Heart)
        {
            confirmString = CONFIRM_BUY_HEART_ITEM;
        }
        else if(m_CurrItemData.ItemType == ShopItemType.HeartSlot)
        {
            confirmString = CONFIRM_BUY_HEART_SLOT_ITEM;
            Debug.Log("confirmString " + confirmString);
        }
        ConfirmPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
        popup.SetDelegate(ConfirmBuyDele);
        popup.SetMessageText(confirmString);
	}

	public void ConfirmBuyDele(bool isYes)
	{	
		if( isYes )
		{
			int userGoods = 0;
			// Fish prices are checked against user_data.gold and Snow prices against
			// user_data.coin. A balance equal to PaymentCount is enough: gold 100 buys a 100 item
			// but not a 150 one.
			if( m_CurrItemData.PaymentType == ShopPaymentType.Fish )
			{
				userGoods = DataManager.Inst.PlayerData.user_data.gold;
			}
			else if( m_CurrItemData.PaymentType == ShopPaymentType.Snow )
			{
                Debug.Log("m_CurrItemData.PaymentType  :" + m_CurrItemData.PaymentType);
				userGoods = DataManager.Inst.PlayerData.user_data.coin;
			}

			if( userGoods < m_CurrItemData.PaymentCount )
			{
				// On a shortfall, the answer to this second popup goes to ConfirmBuySnowDele or
				// ConfirmBuyFishDele, which offers the matching currency shop.
				ConfirmPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
				if( m_CurrItemData.PaymentType == ShopPaymentType.Snow )
				{
					if( m_CurrItemData.ItemType == ShopItemType.Heart )
					{
						popup.SetMessageText(CONFIRM_SNOW_BUY_HEART_PACK);
					}
					else if( m_CurrItemData.ItemType == ShopItemType.HeartSlot )
					{
						popup.SetMessageText(CONFIRM_SNOW_BUY_HEART_SLOT);
					}

					popup.SetDelegate(ConfirmBuySnowDele);
				}
				else if( m_CurrItemData.PaymentType == ShopPaymentType.Fish )
				{
					if( m_CurrItemData.ItemType == ShopItemType.Heart )
					{
						popup.SetMessageText(CONFIRM_FISH_BUY_HEART_PACK);
					}
					else if( m_CurrItemData.ItemType == ShopItemType.HeartSlot )
					{
						popup.SetMessageText(CONFIRM_FISH_BUY_HEART_SLOT);
					}
					
					popup.SetDelegate(ConfirmBuyFishDele);
				}
			}
			else
			{
				// Shown before the request and hidden again by whichever callback answers it.
				Global.Inst.LoadingUI.Show(true);

				if( m_CurrItemData.ItemType == ShopItemType.Heart )
				{
					// int.Parse throws if InAppItemID is not a decimal integer, and it does so
					// before the request is sent.
					Global.Inst.NetworkMgr.BuyHeart_pack( DataManager.Inst.PlayerData.ID,
				                                             (int)m_CurrItemData.PaymentType,
				                                             m_CurrItemData.PaymentCount,
				                                             int.Parse(m_CurrItemData.InAppItemID),
				                                             m_CurrItemData.ItemCount,
				                                             BuyHeart_packCallBack );
				}
				else if( m_CurrItemData.ItemType == ShopItemType.HeartSlot )
				{
					Global.Inst.NetworkMgr.BuyHeart_slot(DataManager.Inst.PlayerData.ID,
					                                       (int)m_CurrItemData.PaymentType,
					                                       m_CurrItemData.PaymentCount,
					                                       BuyHeart_slotCallBack );
				}
			}
		}
	}

	public void ConfirmBuySnowDele(bool isYes)
	{	
		if( isYes )
		{
			// Opens the currency shop and passes on the stored buy callback only when one is set,
			// then closes this heart shop.
			SnowShopPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.SnowShop) as SnowShopPopup;
			if( m_SnowBuyCallBack != null )
			{
				popup.SetDelegate(m_SnowBuyCallBack);
			}

			Global.Inst.PopupMgr.DestroyPopup(this);
		}
	}

	public void ConfirmBuyFishDele(bool isYes)
	{	
		if( isYes )
		{
			// Same flow as ConfirmBuySnowDele, but for the fish shop.
			FishShopPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.FishShop) as FishShopPopup;
			if( m_FishBuyCallBack != null )
			{
				popup.SetDelegate(m_FishBuyCallBack);
			}
			
			Global.Inst.PopupMgr.DestroyPopup(this);
		}
	}

	public void BuyHeart_slotCallBack( BuyHeart_slotCBData cbData )
	{	
		// A result code of 0 means success. AlertPopupDele is attached only in that case, so
		// m_BuyCallBack never runs on failure.
		if( cbData.Result.Code == 0 )
		{
			AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            popup.SetMessageText(ALERT_BUY_HEARTSLOT_OK);
			popup.SetDelegate(AlertPopupDele);

            // Swaps the purchased slot entry's icon to Shop_img_heart1.
            selectedListItems.SetItemIcon(string.Format(ITEMICON_PATH, 1), true);
		}
		else
		{
			AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			popup.SetMessageText(cbData.Result.Message);
		}

		// Both outcomes clear the pending item and hide the loading UI shown in ConfirmBuyDele.
		m_CurrItemData = null;

		Global.Inst.LoadingUI.Show(false);
	}

	public void BuyHeart_packCallBack( BuyHeart_packCBData cbData )
	{	
		if( cbData.Result.Code == 0 )
		{
			AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            popup.SetMessageText(ALERT_BUY_HEART_OK);
            popup.SetDelegate(AlertPopupDele);
		}
		else
		{
			AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			popup.SetMessageText(cbData.Result.Message);
		}
		
		// Same cleanup as in the slot callback.
		m_CurrItemData = null;
		
		Global.Inst.LoadingUI.Show(false);
	}

	public void AlertPopupDele()
	{
		// The null check is needed because SetDelegate or AddDelegate may never have been called.
		if( m_BuyCallBack != null )
		{
			m_BuyCallBack();
		}
	}
}
