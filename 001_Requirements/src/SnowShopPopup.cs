/*
 * Sells snowflake packs through the store and checks each purchase with the game server. BuyItem
 * records the chosen item, shows the loading UI and subscribes to the purchase manager's events
 * before asking the store to buy. On Android a successful store purchase sends the product id,
 * purchase data and signature to the server. The server's reply either shows success, reports the
 * payment to Kakao and consumes the store item, or shows an error followed by a retry prompt that
 * resends the same saved receipt. m_CurrItemData and the saved receipt fields are shared by all
 * these callbacks, so one purchase has to end before the next begins, or its values are
 * overwritten.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SnowShopPopup : ShopPopup
{
    private const string CONFIRM_BUY_ITEM = "눈꽃 아이템을 구매하시겠어요?";
	private const string ALERT_BUY_OK = "구매를 완료하였습니다.";
    private const string ALERT_BUY_PROGRESS = "눈꽃 아이템을 구매중입니다.\n잠시만 기다려주세요.";
	/// <summary>
	/// The {0} slot is filled by ProcessServerError with the message returned by the server.
	/// </summary>
	private const string FAIL_BUY_ITEM = "눈꽃 아이템 구매에 실패하였습니다.\n에러메시지:{0}";

    protected const string ITEM_RES_PATH = "Shop/";
    /// <summary>
    /// InitUIControls fills {0} with the 1-based list position, so the third entry in the list gets
    /// icon 3.
    /// </summary>
    private const string ITEMICON_PATH = "Shop_img_snow{0}";
    private const int ITEMICON_COUNT = 6;

    private GameObject m_SnowShopPopup = null;
	private GameObject m_CloseBtnObj= null;

	/// <summary>
	/// Set by BuyItem and read when the server is called and the payment is reported; it is reset
	/// to null on failure, cancel, a declined retry or when the payment report returns.
	/// OnPurchaseSuccessful reads ItemCount from it, so it must still be set when the store
	/// answers.
	/// </summary>
	private ShopItemData m_CurrItemData = null;

	// BuySnowListItem에서 callback 처리를 위한 델리게이트
    public delegate void SnowShopDelegate();
	/// <summary>
	/// SetDelegate replaces this chain and AddDelegate appends to it.
	/// </summary>
	private SnowShopDelegate m_BuyCallBack = null;

	// 상품 리스트
	private UIGrid EntryGrid = null;
	private UIDraggablePanel DraggablePanel = null;

	/// <summary>
	/// Product id from the last successful store receipt, reused by the retry path and by the
	/// consume call.
	/// </summary>
	private string receiptProductId;
	
	private PurchaseReceipt purchaseReceipt;
	/// <summary>
	/// Kept so ConfirmBuyServerDele can resend the same Android receipt without a new store
	/// purchase.
	/// </summary>
	private string curAndroidPurchaseData;
	private string curAndroidSignature;

	/// <summary>
	/// Filled by TstoreCallBack from the result JSON before the server call.
	/// </summary>
	private string curTstoreTxid;
	private string curTstoreReceipt;
	
	/// <summary>
	/// Called once per purchase in BuyItem; the failure and cancel handlers and the Android success
	/// path remove the handlers again, so they do not stack up and fire twice on a later purchase.
	/// </summary>
	private void AddListeners()
	{
		IAPManager.instance.purchaseManager.purchaseSuccessful += OnPurchaseSuccessful;
		IAPManager.instance.purchaseManager.purchaseFailed += OnPurchaseFailed;
		IAPManager.instance.purchaseManager.purchaseCancelled += OnPurchaseCancelled;
	}
	
	private void RemoveListeners()
	{
		IAPManager.instance.purchaseManager.purchaseSuccessful -= OnPurchaseSuccessful;
		IAPManager.instance.purchaseManager.purchaseFailed -= OnPurchaseFailed;
		IAPManager.instance.purchaseManager.purchaseCancelled -= OnPurchaseCancelled;
	}
    

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
	   InitUIControls();
       if (m_curTapType != tapState.TT_EXIST)
       {
           UICheckbox snowCheckBox = m_SnowTapBtnObj.GetComponent<UICheckbox>();
           snowCheckBox.isChecked= true;
       }
	}

    /// <summary>
    /// Destroy 하기전 버튼 콜백반환 있을 때만 호출필요. 
    /// 예).Destroy 후 DraggablePanel 에 참조시도
    /// </summary>
    public override void DestroyPopup()
    {
		// Unsubscribing first means store events that arrive after the popup is closed do not
		// reach it; in C#, removing a handler that was never added changes nothing.
		RemoveListeners();
        base.DestroyPopup();
    }

    public void SetDelegate(SnowShopDelegate dele)
    {
        m_BuyCallBack = dele;
    }

    public void AddDelegate(SnowShopDelegate dele)
    {
        m_BuyCallBack += dele;
    }

	#region 빌링관련
	// 구매처리 구매 후 검증만 마친 상태 결제는 아직 된상태가 아님
	public void MyCustomMethodSendPayment(string message) 
	{
		Debug.LogWarning (message);
	}

	public void BuyGoogleInAppItemCallBack(BuyGoogleInAppItemCBData cbData)
	{
		// This is the server's verdict on an Android receipt, and the result code picks the
		// branch. Code 0 shows the server's message, or the default text when that message is
		// empty, then reports the payment and consumes the item.
		Debug.LogWarning(string.Format("BuyGoogleInAppItemCallBack : {0}",   cbData.Result.Code));
		Global.Inst.LoadingUI.Show(false);

		if( cbData.Result.Code==0 )
		{
			AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			if(cbData.Result.Message!=string.Empty)
			{
				alert.SetMessageText(cbData.Result.Message);
			}
			else
			{
				Debug.Log("ALERT_BUY_OK "+cbData.Result.Code);
				alert.SetMessageText(ALERT_BUY_OK);
			}

			// For example, a PaymentCount of 1000 is reported as 1100.
			float payment = m_CurrItemData.PaymentCount * 1.1f; // 국민앱카드 Case 대비 10% 더 결제
			NorrodorKakao.KakaoSendPayment("google", payment, "KRW", new Del(KakaoSendPaymentCallBack));
			
			// 상품 소진처리 
			IAPManager.instance.purchaseManager.consumeSuccessful += OnConsumeSuccessful;
			IAPManager.instance.purchaseManager.consumeFailed += OnConsumeFailed;
			
			Debug.LogWarning("consumeProduct : " + receiptProductId);
			IAPManager.instance.purchaseManager.ConsumeProduct(receiptProductId);
		}
		else if( cbData.Result.Code==229 )
		{
			AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText("이미 지급 처리된 구매입니다.");
			
			// 상품 소진처리 
			IAPManager.instance.purchaseManager.consumeSuccessful += OnConsumeSuccessful;
			IAPManager.instance.purchaseManager.consumeFailed += OnConsumeFailed;
			
			Debug.LogWarning("consumeProduct : " + receiptProductId);
			IAPManager.instance.purchaseManager.ConsumeProduct(receiptProductId);
		}
		else
		{
			// Any other code goes to the error alert, which then leads to the retry prompt.
			ProcessServerError(cbData.Result.Message);
		}
	}
	
	/// <summary>
	/// The T store path reports PaymentCount without the Android uplift and has no consume step.
	/// </summary>
	public void BuyTstoreInAppItemCallBack(BuyTstoreInAppItemCBData cbData)
	{
		Debug.LogWarning(string.Format("BuyTstoreInAppItemCallBack : {0}",   cbData.Result.Code));
		Global.Inst.LoadingUI.Show(false);
		
		if( cbData.Result.Code==0 )
		{
			AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			if(cbData.Result.Message!=string.Empty)
			{
				alert.SetMessageText(cbData.Result.Message);
			}
			else
			{
				Debug.Log("ALERT_BUY_OK "+cbData.Result.Code);
				alert.SetMessageText(ALERT_BUY_OK);
			}
			
			float payment = m_CurrItemData.PaymentCount;

			NorrodorKakao.KakaoSendPayment("tstore", payment, "KRW", new Del(KakaoSendPaymentCallBack));
		}
		else if( cbData.Result.Code==229 )
		{
			AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText("이미 지급 처리된 구매입니다.");
		}
		else
		{
			ProcessServerError(cbData.Result.Message);
		}
	}
	#endregion

	#region Item 구매
	/// <summary>
	/// If the purchase manager is not initialized, this shows an alert and returns before touching
	/// any state. Listeners are attached before PurchaseProduct so that a quick store reply is not
	/// missed.
	/// </summary>
	public void BuyItem(ShopItemData itemData)
    {
		if( !IAPManager.instance.purchaseManager.IsInitialized() )
		{
			AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText("구매할 수 없는상태입니다.");
			return;
		}

		m_CurrItemData = itemData;
		
		Global.Inst.LoadingUI.Show(true);

		AddListeners();

		IAPDescription iapItemDesc = new IAPDescription();
		iapItemDesc.skuId      = m_CurrItemData.InAppItemID;
		// The pack is marked consumable, which matches the consume step after the server accepts
		// it.
		iapItemDesc.consumable = true;
		iapItemDesc.bestValue  = false;
		
		IAPManager.instance.PurchaseProduct(iapItemDesc);
    }
	
	// 서버 연결 실패
	private void ProcessServerError(string errorMsg)
	{
		Global.Inst.LoadingUI.Show(false);
		AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		alert.SetMessageText(string.Format(FAIL_BUY_ITEM, errorMsg));
		alert.SetDelegate(ProcessServerErrorDele);
	}

	private void ProcessServerErrorDele()
	{
		ConfirmPopup confirmPopup =  Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
		confirmPopup.SetMessageText("다시 시도하시겠습니까?");
		confirmPopup.SetDelegate(ConfirmBuyServerDele);
	}
	
	/// <summary>
	/// On yes, the saved Android receipt is sent again with the same callback, so another failure
	/// loops back to the error alert. On no, the pending item is dropped.
	/// </summary>
	public void ConfirmBuyServerDele(bool reload)
	{
		if( reload )
		{
			Global.Inst.LoadingUI.Show(true);
			
			if(Application.platform== RuntimePlatform.Android)
			{
				Debug.Log("OnPurchaseSuccessful Android");
				Global.Inst.NetworkMgr.BuyGoogleInAppItem(DataManager.Inst.PlayerData.ID, receiptProductId, 0, m_CurrItemData.ItemCount, curAndroidSignature, curAndroidPurchaseData, 0, BuyGoogleInAppItemCallBack);
			}
			else  if(Application.platform== RuntimePlatform.IPhonePlayer)
			{
			}
		}
		else
		{
			m_CurrItemData = null;
		}
	}

	/// <summary>
	/// The purchase ends here whatever resultMsg holds: the loading UI is hidden and the item is
	/// cleared.
	/// </summary>
	public void KakaoSendPaymentCallBack(string resultMsg)
	{
		Global.Inst.LoadingUI.Show(false);
		m_CurrItemData = null;
	}
	#endregion

	/// <summary>
	/// Searches the snow shop list in order for a matching InAppItemID and returns the first match,
	/// or null.
	/// </summary>
	private ShopItemData GetShopItemData(string inAppID)
	{
		List<ShopItemData> dataItems =  DataManager.Inst.GetShopItemList(ShopItemType.Snow);
		foreach(ShopItemData itemData in dataItems )
		{
			if(itemData.InAppItemID.Equals(inAppID))
			{
				return itemData;
			}
		}
		return null;
	}

    protected override void FindGameObjects()
    {
        base.FindGameObjects();

        // The prefab is placed under the snow parent at the origin. The child paths used below
        // must exist in it, or FindChild returns null and the lookups throw.
        m_SnowShopPopup = Instantiate(Resources.Load("Popup/SnowShopPopup")) as GameObject;
        m_SnowShopPopup.transform.parent = m_SnowParentObj.transform;
        m_SnowShopPopup.transform.localPosition = Vector3.zero;
        m_SnowShopPopup.name = POPUP_SNOW_NAME;

		DraggablePanel = m_SnowShopPopup.transform.FindChild("ListEntry/ListPanel").GetComponent<UIDraggablePanel>();
		EntryGrid = DraggablePanel.transform.FindChild ("Grid").GetComponent<UIGrid>();


		m_CloseBtnObj = m_SnowShopPopup.transform.FindChild("CloseBtn").gameObject;
	}

    private void InitUIControls()
    {
		// 상품리스트 구성
		List<ShopItemData> dataItems =  DataManager.Inst.GetShopItemList(ShopItemType.Snow);
		// Creates one entry per item. The entry's fields are set before LatedStart, and its icon
		// index is i+1.
		for (int i = 0; i < dataItems.Count; i++)
		{
			GameObject listEntry = Instantiate(Resources.Load("Shop/SnowShopItemEntry")) as GameObject;
			listEntry.transform.parent = EntryGrid.transform;
			listEntry.transform.localPosition = Vector3.zero;
			BuySnowListItem listComp = listEntry.AddComponent<BuySnowListItem>();
			listComp.m_ItemData = dataItems[i];
			listComp.m_ShopPopup = this;
			listComp.LatedStart ();

			// 아이템 icon loading 함수 호출
			listComp.SetItemIcon(string.Format(ITEMICON_PATH, i+1));
		}
		
		// Reposition is called after all entries are added, so the grid lays them out in a single
		// pass.
		EntryGrid.Reposition();
		
		
		// A click destroys this popup through PopupMgr, which in turn calls DestroyPopup.
		UIEventListener.Get(m_CloseBtnObj).onClick += OnCloseBtnClick;

	}



    /// <summary>
    /// 빌링 관련 처리
    /// </summary>
    #region 빌링 관련
    private void OnCloseBtnClick(GameObject go)
    {
        Global.Inst.PopupMgr.DestroyPopup(this);
    }

	private void RemoveRequestPurchasableProductsListeners()
	{
		PurchaseManager purchaseManager = IAPManager.instance.purchaseManager;
		purchaseManager.purchasableProductsReceived -= OnPurchasablePorductsReceived;
		purchaseManager.requestPurchasableProductsFailed -= OnRequestPurchasablePorductsFailed;
	}
	
	/// <summary>
	/// On Android this detaches the listeners, saves the receipt and asks the server to verify it.
	/// On platforms other than Android and iPhone, such as the editor, it only shows a test-success
	/// alert.
	/// </summary>
	private void OnPurchaseSuccessful(PurchaseReceipt receipt)
	{
		UnityEngine.Debug.LogWarning("SnowShopPopup OnPurchaseSuccessful");
		
		if( Application.platform == RuntimePlatform.Android )
		{
			RemoveListeners();
		
			receiptProductId = receipt.productId;
			// The purchase data and signature are read from the manager, not from the receipt, and
			// are kept for a possible retry.
			curAndroidPurchaseData = IAPManager.instance.purchaseManager.purchaseData();
			curAndroidSignature    = IAPManager.instance.purchaseManager.signature();
			
			Debug.LogWarning("OnPurchaseSuccessful Android");
			Debug.LogWarning("signature : "+IAPManager.instance.purchaseManager.signature());
			Debug.LogWarning("purchaseData : "+IAPManager.instance.purchaseManager.purchaseData());
			
			Global.Inst.NetworkMgr.BuyGoogleInAppItem(DataManager.Inst.PlayerData.ID, receiptProductId, 0, m_CurrItemData.ItemCount, curAndroidSignature, curAndroidPurchaseData, 0, BuyGoogleInAppItemCallBack);
		}
		else if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
		}
		else
		{
			Global.Inst.LoadingUI.Show(false);
			AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText("테스트 구매에 성공하였습니다.");
		}
	}
	
	/// <summary>
	/// Failure and cancel both end the purchase: the listeners are detached, loading is hidden and
	/// the item is cleared.
	/// </summary>
	private void OnPurchaseFailed(string message)
	{
		Debug.Log("OnPurchaseFailed "+message);
		RemoveListeners();
		
		Global.Inst.LoadingUI.Show(false);
		AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		alert.SetMessageText("구매에 실패하였습니다");
		m_CurrItemData = null;
	}
	
	private void OnPurchaseCancelled(string message)
	{
		RemoveListeners();
		
		Global.Inst.LoadingUI.Show(false);
		AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		alert.SetMessageText("구매를 취소하였습니다");
		m_CurrItemData = null;
	}
	
	#region 안드로이드
	/// <summary>
	/// Detaches both consume handlers, so the next consume call does not fire them twice.
	/// </summary>
	private void OnConsumeSuccessful(GooglePurchase purchase)
	{
		UnityEngine.Debug.LogWarning("OnConsumeSuccessful from Android");
		IAPManager.instance.purchaseManager.consumeSuccessful -= OnConsumeSuccessful;
		IAPManager.instance.purchaseManager.consumeFailed -= OnConsumeFailed;
	}
	
	private void OnConsumeFailed(string message)
	{
		UnityEngine.Debug.LogWarning("OnConsumeFailed from Android");
		IAPManager.instance.purchaseManager.consumeSuccessful -= OnConsumeSuccessful;
		IAPManager.instance.purchaseManager.consumeFailed -= OnConsumeFailed;
		
		// Logs the user, item, product and store message together so the unconsumed purchase can
		// be traced.
		DebugUtils.AssertFail(
			string.Format("SnowShopPopup OnConsumeFailed - userId : {0}, appItemId : {1}, productId : {2}, message : {3}", 
			              DataManager.Inst.PlayerData.ID, 
			              this.m_CurrItemData.InAppItemID, 
			              receiptProductId,
			              message));
	}
	#endregion
	#region Tstore
	/// <summary>
	/// Parses the T store result JSON, which must contain api_version, identifier, method and a
	/// result object. Missing keys or values of another type throw, because the lookups and casts
	/// are not checked. A result code of "0000" means success.
	/// </summary>
	private void TstoreCallBack (string jsonString)
	{
		Debug.Log("(TstoreCallBack)" + jsonString);
		RemoveListeners();
		
		Dictionary<string,object> dict = MiniJSON.Json.Deserialize(jsonString) as Dictionary<string, object>;
		
		// 공통
		string r_api_version    = (String)dict["api_version"];
		Debug.Log("dict['api_version']: " + r_api_version);
		string r_identifier     = (String)dict["identifier"];
		Debug.Log("dict['identifier']: " + r_identifier);
		string r_method         = (String)dict["method"];
		Debug.Log("dict['method']: " + r_method);
		
		Dictionary<string, object> resultJson = (Dictionary<string, object>)dict["result"];
		
		// 정상
		string r_code        = (String)resultJson["code"];
		Debug.Log("result Json code : " + r_code);
		
		string r_message     = (String)resultJson["message"];
		Debug.Log("result Json message : " + r_message);
		
		if (r_code.Equals("0000"))
		{
			Debug.Log("OnPurchaseSuccessful Tstore");

			curTstoreTxid    = (string)resultJson["txid"];
			Debug.Log("curTstoreTxid : " + curTstoreTxid);
			curTstoreReceipt = (string)resultJson["receipt"];
			Debug.Log("curTstoreReceipt : " + curTstoreReceipt);
			
			List<object> productList    = (List<object>)resultJson["product"];
			// Only the first product in the list is used for receiptProductId.
			Dictionary<string, object> productJson = (Dictionary<string, object>)productList[0];
				
			receiptProductId = (string)productJson["id"];

			Debug.Log("receiptProductId : " + receiptProductId);
			
			// Sends the transaction id and receipt to the server, and the reply goes to
			// BuyTstoreInAppItemCallBack.
			Global.Inst.NetworkMgr.BuyTstoreInAppItem(DataManager.Inst.PlayerData.ID, receiptProductId, 0, m_CurrItemData.ItemCount, curTstoreTxid, curTstoreReceipt, 0, 0, BuyTstoreInAppItemCallBack);
		}
		else
		{
			Global.Inst.LoadingUI.Show(false);
			AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alert.SetMessageText(r_message);
			m_CurrItemData = null;
		}
	}
	
	/// <summary>
	/// Ends the purchase with a generic failure alert; the JSON is only logged.
	/// </summary>
	private void TstoreCallBackError (string jsonString)
	{
		Debug.Log("(TstoreCallBackError)" + jsonString);
		
		Global.Inst.LoadingUI.Show(false);
		AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		alert.SetMessageText("구매에 실패하였습니다");
		m_CurrItemData = null;
	}
	#endregion
	#region Android & iOS
	/// <summary>
	/// Detaches itself. On failure it also removes the product-list handlers and shows a
	/// store-unreachable alert, with Google's store on Android and iTunes otherwise.
	/// </summary>
	private void OnInitialized(bool success)
	{
		IAPManager.instance.purchaseManager.initialized -= OnInitialized;
		
		if (success)
		{
			return;
		}
		else
		{
			RemoveRequestPurchasableProductsListeners();
			AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			if(Global.Inst.IsAndroid())
			{
				alert.SetMessageText("구글 스토어에 연결할 수 없습니다. 잠시 후에 다시 시도해 주세요.");
			}
			else
			{
				alert.SetMessageText("iTunes Store에 연결할 수 없습니다. 잠시 후에 다시 시도해 주세요.");
			}
		}
	}
	
	/// <summary>
	/// Detaches the product-list handlers. When no item is pending, it hides the loading UI.
	/// </summary>
	private void OnPurchasablePorductsReceived(List<PurchasableProduct> products)
	{
		Debug.LogWarning("OnPurchasablePorductsReceived called");
		RemoveRequestPurchasableProductsListeners();
		
		// 구매
		if(m_CurrItemData!=null)
		{
			IAPDescription iapItemDesc = new IAPDescription();
			iapItemDesc.skuId      = m_CurrItemData.InAppItemID;
			iapItemDesc.consumable = true;
			iapItemDesc.bestValue  = false;
		}
		else
		{
			Global.Inst.LoadingUI.Show(false);
		}
	}
	
	/// <summary>
	/// Hides loading, detaches both product-list handlers and shows the same store-unreachable
	/// alert as OnInitialized.
	/// </summary>
	private void OnRequestPurchasablePorductsFailed(string error)
	{
		Global.Inst.LoadingUI.Show(false);
		RemoveRequestPurchasableProductsListeners();
		
		AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		if(Global.Inst.IsAndroid())
		{
			alert.SetMessageText("구글 스토어에 연결할 수 없습니다. 잠시 후에 다시 시도해 주세요.");
		}
		else
		{
			alert.SetMessageText("iTunes Store에 연결할 수 없습니다. 잠시 후에 다시 시도해 주세요.");
		}
	}
    #endregion

    #endregion
}
