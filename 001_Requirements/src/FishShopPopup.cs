/*
 * Builds a scrollable list of fish shop entries and runs the buy flow for one entry at a time.
 * FindGameObjects creates the popup prefab under m_FishParentObj and finds the panel, the grid and
 * the close button. LateLoadPopup then fills the grid and selects the default tab. A purchase goes
 * through BuyItem, a confirm popup, a coin check, a server call and a result alert, and
 * m_CurrItemData holds the chosen item between these asynchronous steps. Listeners registered
 * through SetDelegate or AddDelegate run only after the success alert is dismissed.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishShopPopup : ShopPopup 
{
	// Delegate
	public delegate void FishShopDelegate();

	// Resource Path
	protected const string POPUP_RES_PATH = "Popup/";
	
	// Resource Path
	protected const string ITEM_RES_PATH = "Shop/";

	private GameObject m_FishShopPopup = null;

	// Button
	private GameObject m_CloseBtnObj = null;
	
	/// <summary>
	/// Item chosen in BuyItem. ConfirmBuyDele reads it when the confirm popup answers, and
	/// BuyShopItemCallBack clears it once the server replies.
	/// </summary>
	private ShopItemData m_CurrItemData = null;
	private FishShopDelegate m_BuyCallBack = null;
	private SnowShopPopup.SnowShopDelegate m_SnowBuyCallBack = null;

	// Grid Object
	private UIGrid EntryGrid = null;
	private UIDraggablePanel DraggablePanel = null;

	// String
	const string CONFIRM_BUY_ITEM = "물고기 {0} 마리를 구매하시겠어요?";
	const string ALERT_BUY_OK = "구매를 완료하였습니다.";
	const string CONFIRM_BUY_SNOW = "구매를 위한 눈꽃이 부족합니다.\n충전하시겠어요?";

	// Text
	const string ITEMICON_PATH = "Shop_img_fish{0}";
	const int ITEMICON_COUNT = 5;


	// Use this for initialization
	public override void LoadPopup()
	{
		base.LoadPopup();
	}
	
	public override void LateLoadPopup()
	{
		// InitUIControls
		InitUIControls();

		// 팝업 텝 기본으로 물고기 텝 선택
		if(m_curTapType != tapState.TT_EXIST)
		{
			// 기본으로 선택되어 있는 UICheckbox 이벤트 호출을 위해 .isChecked 사용
			UICheckbox check = m_FishTapBtnObj.GetComponent<UICheckbox>();
			check.isChecked = true;
		}
	}
	
	public override void UpdatePopup()
	{
	}

	public override void DestroyPopup()
	{
		// 자신 제거
		base.DestroyPopup();
	}

	/// <summary>
	/// Starts a purchase by storing the item and showing a confirm popup whose message includes the
	/// item count; an ItemCount of 10 puts 10 into CONFIRM_BUY_ITEM. The answer arrives in
	/// ConfirmBuyDele.
	/// </summary>
	public void BuyItem(ShopItemData itemData)
	{
		m_CurrItemData = itemData;

		// 확인 팝업
		ConfirmPopup confirm = (ConfirmPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm);
		confirm.SetDelegate(new ConfirmPopup.ConfirmPopupDelegate(ConfirmBuyDele));
		confirm.SetMessageText(string.Format(CONFIRM_BUY_ITEM, m_CurrItemData.ItemCount));
	}

	// 물고기 구입
	public void ConfirmBuyDele(bool isYes)
	{
		// A "no" answer does nothing. On "yes" the coin balance is compared with PaymentCount:
		// with 50 coins and a price of 80 the snow shop offer appears instead of a purchase.
		// Otherwise the loading overlay stays up until BuyShopItemCallBack runs.
		if(isYes)
		{
			// 구매 Gold(눈꽃) 체크
			if(DataManager.Inst.PlayerData.user_data.coin < m_CurrItemData.PaymentCount)
			{
				// 눈꽃 상점 출력
				
				// 확인 팝업
				ConfirmPopup confirm = (ConfirmPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm);
				confirm.SetMessageText(CONFIRM_BUY_SNOW);
				confirm.SetDelegate(new ConfirmPopup.ConfirmPopupDelegate(ConfirmBuySnowDele));
			}
			else
			{
				// InAppItemID goes through int.Parse, so it must hold a decimal integer string or
				// the call throws before the request is sent.
				Global.Inst.LoadingUI.Show(true);
				// 구입 서버 접속(Gold)
				Global.Inst.NetworkMgr.
					BuyGold(DataManager.Inst.PlayerData.ID,	0,
					        m_CurrItemData.PaymentCount,
					        int.Parse(m_CurrItemData.InAppItemID),
					        m_CurrItemData.ItemCount,
					        new BuyGoldCallBack (this.BuyShopItemCallBack));
			}
		}
	}

	public void ConfirmBuySnowDele(bool isYes)
	{
		if(isYes)
		{
			// 눈꽃 상점 출력
			SnowShopPopup snowShop = (SnowShopPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.SnowShop);
			if(m_SnowBuyCallBack != null)
			{
				snowShop.SetDelegate(m_SnowBuyCallBack);
			}
			// After opening the snow shop the fish shop closes itself. m_SnowBuyCallBack is handed
			// over only when it is set.
			Global.Inst.PopupMgr.DestroyPopup(this);
		}
	}

	public void BuyShopItemCallBack(BuyGoldCBData cbData)
	{
		// Result code 0 means success. Only that branch wires AlertPopupDele, so buy listeners are
		// not notified on failure; the server's message is shown instead.
		if(cbData.Result.Code == 0)
		{
			// 확인 팝업
			AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
			alert.SetMessageText(ALERT_BUY_OK);
			alert.SetDelegate(new AlertPopup.AlertPopupDelegate(AlertPopupDele));
		}else{
			// 확인 팝업
			AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
			alert.SetMessageText(cbData.Result.Message);
		}
		// Clearing the item and hiding the overlay run on both outcomes.
		m_CurrItemData = null;
		Global.Inst.LoadingUI.Show(false);

	}

	public void AlertPopupDele()
	{
		if(m_BuyCallBack != null)
		{
			m_BuyCallBack();
		}
	}

	public void SetDelegate(FishShopDelegate dele)
	{
		m_BuyCallBack = dele;
	}
	
	public void AddDelegate(FishShopDelegate dele)
	{
		// Appends to the multicast delegate, while SetDelegate replaces every listener.
		m_BuyCallBack += dele;
	}

	#region Init Script Setting ====================

	override protected void FindGameObjects()
	{
		base.FindGameObjects();

		// 팝업 불러오기
		m_FishShopPopup = Instantiate(Resources.Load("Popup/FishShopPopup")) as GameObject;
		
		// 월드로 출력될 부모 오브젝트
		m_FishShopPopup.transform.parent = m_FishParentObj;
		
		// 월드 출력 위치 초기화
		m_FishShopPopup.transform.localPosition = Vector3.zero;
		
		// 이름
		m_FishShopPopup.name = POPUP_FISH_NAME;

		// Find Object
		DraggablePanel = m_FishShopPopup.transform.FindChild("ListEntry/ListPanel").
			GetComponent<UIDraggablePanel>();
		EntryGrid = DraggablePanel.transform.FindChild("Grid").GetComponent<UIGrid>();
		
		m_CloseBtnObj = m_FishShopPopup.transform.FindChild("CloseBtn").gameObject;
	}

	private void InitUIControls()
	{
		// 아이템 프리팹 생성
		// Item Data
		List<ShopItemData> shopList = DataManager.Inst.GetShopItemList(ShopItemType.Fish);
		
		// Creates one entry prefab per Fish shop item, in list order. Each entry gets its item, a
		// reference back to this popup and an icon name numbered from 1, so the third item (i = 2)
		// uses Shop_img_fish3. An empty list leaves the grid empty.
		for(int i = 0; i < shopList.Count; i++)
		{
			GameObject itemEntryObj = Instantiate(Resources.Load(ITEM_RES_PATH + "FishShopItemEntry")) as GameObject;
			itemEntryObj.transform.parent = EntryGrid.transform;
			itemEntryObj.transform.localPosition = Vector3.zero;

			BuyFishListItem Buy = itemEntryObj.AddComponent<BuyFishListItem>();
			Buy.m_ItemData = shopList[i];
			Buy.m_ShopPopup = this;
			Buy.LatedStart();
			Buy.SetItemIcon(string.Format(ITEMICON_PATH, i + 1));
		}

		// Reposition runs once, after all entries are parented, so the grid lays them out
		// together.
		EntryGrid.Reposition();

		// Runs from LateLoadPopup. A second call would add a second set of entries and a second
		// close handler.
		UIEventListener.Get(m_CloseBtnObj).onClick += OnCloseBtnClick;
	}
	
	private void OnCloseBtnClick (GameObject go)
	{
		Global.Inst.PopupMgr.DestroyPopup(this);
	}


	private void SetItemListUIData()
	{
	}
	#endregion ==================
}
