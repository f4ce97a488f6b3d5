/*
 * Drives the purchase of one penguin character from the selection screen. SetPenguinDescription
 * finds the character in the shop data and lays out its price and currency icon. A click opens a
 * confirm popup whose Yes answer runs BuyPenguin. Snow, fish and invitation prices are checked
 * against local balances and sent to the server through BuyCharacter. In-app prices start a store
 * purchase whose success event sends the receipt to the server for verification. m_CurrItemID and
 * m_CurrItemData carry the in-app item across these asynchronous callbacks, and each success path
 * ends by adding the character to the local player, notifying the selection scene and playing the
 * buy sound.
 */
using System;
using Utils;
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;

public class BuyPenguinButton : PurchaseMenuElement
{
    /// <summary>
    /// Fixed popup texts shown by BuyPenguin and the in-app callbacks; the snow and fish confirms
    /// lead on to the matching shop popup.
    /// </summary>
    private const string CONFIRM_BUY_ITEM = "캐릭터를 구매하시겠어요?";
    private const string ALERT_BUY_OK = "구매를 완료하였습니다.";
    private const string ALERT_NOT_ENOUGH_INVITE_OK = "캐릭터 구매를 위한 초대수가 부족합니다.";
    private const string CONFIRM_BUY_FISH = "캐릭터 구매를 위한 물고기가 부족합니다.\n물고기를 구매하시겠어요?";
    private const string CONFIRM_BUY_SNOW = "캐릭터 구매를 위한 눈꽃이 부족합니다.\n눈꽃을 구매하시겠어요?";
    
    /// <summary>
    /// Optional delegates handed to the fish and snow shop popups; they are passed on only when not
    /// null.
    /// </summary>
    private FishShopPopup.FishShopDelegate m_FishBuyCallBack = null;
    private SnowShopPopup.SnowShopDelegate m_SnowBuyCallBack = null;

    public UISprite PaymenetSprite = null;
    public UILabel costLabel = null;
    public UILabel timeLimitedLabel = null;
    public GameObject timeLimitedLabelContainer = null;
    public PlayerSelectionScene playerSelectionScene = null;
    private PenguinDescription penguinDescription = null;
    /// <summary>
    /// -1 means no in-app purchase is pending. BuyPenguin stores the in-app item id here and starts
    /// the store purchase only when it is above 0; the failure, cancel and payment-report handlers
    /// set it back to -1.
    /// </summary>
    private int m_CurrItemID = -1;
    /// <summary>
    /// Price and count data of the in-app item being bought. The server verification calls and the
    /// payment report read it after the asynchronous store events, so it must still be set when
    /// they run.
    /// </summary>
    private ShopItemData m_CurrItemData = null;

    /// <summary>
    /// Product id taken from the store receipt; it is needed both to send the receipt to the server
    /// and to consume the product afterwards.
    /// </summary>
    private string receiptProductId = null;
    private PurchaseReceipt purchaseReceipt = null;
	
    /// <summary>
    /// Raw purchase data and signature read from the purchase manager, sent to the server together
    /// with the Google receipt.
    /// </summary>
    private string curAndroidPurchaseData = null;
    private string curAndroidSignature = null;

	/// <summary>
	/// Transaction id and receipt parsed from the store JSON in TstoreCallBack.
	/// </summary>
	private string curTstoreTxid = null;
	private string curTstoreReceipt = null;
    /// <summary>
    /// Extra badge shown only for item 2093 when it is priced in snow; it is hidden whenever this
    /// button is disabled and each time a matching shop entry is laid out.
    /// </summary>
    public GameObject m_friend50Free = null;
    void OnDisable()
    {
        m_friend50Free.active = false;
    }
    /// <summary>
    /// Stores the character and formats its price from the shop entry whose item_id equals its id.
    /// Price type 0 uses the snow icon and type 1 the fish icon. Type 9 uses a currency text sprite
    /// and takes its price from the in-app list instead of the shop entry. The loop does not stop
    /// at a match, so if an id appeared twice the last entry would win.
    /// </summary>
    public void SetPenguinDescription(PenguinDescription penguinDescription)
    {
        this.penguinDescription = penguinDescription;	
		
        // Without a cost label nothing is laid out, but the description is still stored for
        // buying.
        if (costLabel != null)
        {
			shop_character[] charList = DataManager.Inst.PlayerData.shop_info.sItemCharacters;
			for(int i=0; i<charList.Length; i++)
			{
				shop_character charItem = charList[i];
				if(charItem.item_id == penguinDescription.id)
				{
                    m_friend50Free.active = false;
					if (charItem.price_type == 1)
					{
						PaymenetSprite.spriteName = "Common_img_fish";
                        PaymenetSprite.MakePixelPerfect();
                        PaymenetSprite.transform.localPosition = new Vector3(-90, 0, 0);
                        costLabel.font = Utils.LocalizationUtils.FindFont("passion_mid");
                        costLabel.pivot = UIWidget.Pivot.Center;
                        costLabel.transform.localPosition = new Vector3(30, 0, 0);
					}
					else if (charItem.price_type == 0)
					{
						PaymenetSprite.spriteName = "Common_img_snow";
                        PaymenetSprite.MakePixelPerfect();
                        PaymenetSprite.transform.localPosition = new Vector3(-90, 0, 0);
                        costLabel.font = Utils.LocalizationUtils.FindFont("passion_mid60");
                        costLabel.pivot = UIWidget.Pivot.Center;
                        if (charItem.item_id == 2093)// cokelong 캐릭터 특별시
                        {
                            m_friend50Free.active = true;
                            costLabel.transform.localPosition = new Vector3(30, 10, 0);
                        }
                        else
                        {
                            costLabel.transform.localPosition = new Vector3(30, 0, 0);
                        }
					}
                    else if (charItem.price_type == 9)
                    {
                        costLabel.font = Utils.LocalizationUtils.FindFont("passion_mid60");
                        // ostype 2 puts a dollar sprite to the left of a left-aligned label; any
                        // other value puts a won sprite to the right of a right-aligned label.
                        if (Global.Inst.ostype == 2)
                        {
                            PaymenetSprite.spriteName = "Shop_img_text_dallar";
                            PaymenetSprite.MakePixelPerfect();
                            PaymenetSprite.transform.localPosition = new Vector3(-90, 0, 0);
                            costLabel.pivot = UIWidget.Pivot.Left;
                            costLabel.transform.localPosition = new Vector3(-40, 0, 0);
                        }
                        else
                        {
                            PaymenetSprite.spriteName = "Common_img_text_won";
                            PaymenetSprite.MakePixelPerfect();
                            PaymenetSprite.transform.localPosition = new Vector3(90, 0, 0);
                            costLabel.pivot = UIWidget.Pivot.Right;
                            costLabel.transform.localPosition = new Vector3(60, 0, 0);
                        }
                        foreach (inapp_info InappItem in DataManager.Inst.PlayerData.shop_info.sItemInapp_char_info)
                        {
                            if (charItem.item_id == InappItem.item_id)
                            {
                                // Example: a price of 1099 on ostype 2 shows "10.99"; on other
                                // values the raw number is shown.
                                if (Global.Inst.ostype == 2)
                                {
                                    costLabel.text = (InappItem.price / 100.0f).ToString();// 센트
                                }
                                else
                                {
                                    costLabel.text = InappItem.price.ToString();
                                }
                                // Returning here skips the generic price text below, which would
                                // otherwise overwrite the in-app price with the shop entry's
                                // price.
                                return;
                            }
                        }
                        // If no in-app entry matches, the assert fires and execution falls through
                        // to show the shop entry's own price.
                        DebugUtils.AssertFail("not exist character inapp item!");
                    }
					costLabel.text = charItem.price.ToString();
				}
			}
        }
    } 

    /// <summary>
    /// Sets the localization replacements for month and day, then returns the localized "Date"
    /// text; the replacements must be set before Get is called.
    /// </summary>
    private string GetDateString(System.DateTime date)
    {
        Utils.LocalizationUtils.SetReplacementText("month", Utils.LocalizationUtils.Get("Month" + date.Month));
        Utils.LocalizationUtils.SetReplacementText("day", date.Day.ToString());

        return Utils.LocalizationUtils.Get("Date");
    }
   
    /// <summary>
    /// Server reply to BuyCharacter. Code 0 grants the character locally and notifies listeners.
    /// 208 and 209 mean the server found too little snow or fish, and the matching shop is offered.
    /// Any other code shows the server message. In every case the loading UI that BuyPenguin showed
    /// is hidden at the end.
    /// </summary>
    private void BuyCharacterCallback(BuyCharacterCBData cbData)
    {
        if (cbData.Result.Code == 0)
        {
            MainController.instance.localPlayer.AddItem(penguinDescription.CreateItem());
            // DontRequireReceiver keeps this from logging an error when no parent handles
            // OnPenguinUnlocked.
            SendMessageUpwards("OnPenguinUnlocked", penguinDescription, SendMessageOptions.DontRequireReceiver);
            playerSelectionScene.OnUnlockPenguin(penguinDescription);			
						
			if(purchaseMenuBase.defaultBuyAudioClip != null)
			{
				NGUITools.PlaySound(purchaseMenuBase.defaultBuyAudioClip);
			}            
        }
        else if (cbData.Result.Code == 208)//눈꽃부족
        {
            cbData.Result.Message = "눈꽃이 부족합니다.\n충전하시겠어요?";
            ConfirmPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
            popup.SetMessageText(cbData.Result.Message);
            popup.SetDelegate(ConfirmBuySnowDele);
        }
        else if (cbData.Result.Code == 209)//물고기부족
        {
            cbData.Result.Message = "물고기가 부족합니다.\n충전하시겠어요?";
            ConfirmPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
            popup.SetMessageText(cbData.Result.Message);
            popup.SetDelegate(ConfirmBuyFishDele);
        }         
        else
        {
            ProcessServerError(cbData.Result.Message);
        }
        Global.Inst.LoadingUI.Show(false);        
    }
    /// <summary>
    /// Shows the server's message as a plain alert with no follow-up action.
    /// </summary>
    private void ProcessServerError(string errorMsg)
    {
        AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        popup.SetMessageText(errorMsg);
    }	
	
    public void ConfirmBuyCharacter(bool isYes)
    {
        if (isYes)
        {
            BuyPenguin();
        }
    }   

	/// <summary>
	/// Only asks. The purchase itself starts in BuyPenguin once the player answers Yes through
	/// ConfirmBuyCharacter.
	/// </summary>
	public void OnClick()
    {        
        ConfirmPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
        popup.SetMessageText(penguinDescription.name + " 캐릭터를 구매하시겠어요?");
        popup.SetDelegate(ConfirmBuyCharacter);
    }
	
    /// <summary>
    /// Does nothing if the character is already owned. For the first shop entry matching the
    /// character, it checks the local balance for that price type before any network call: type 0
    /// against coin (snow), 1 against gold (fish), 2 against invitation_count. A shortfall shows a
    /// popup and stops. Otherwise the loading UI is shown and BuyCharacter is sent, and
    /// BuyCharacterCallback hides the loading UI again.
    /// </summary>
    public void BuyPenguin()
    {
		if (MainController.instance.localPlayer.OwnsItem(penguinDescription) == false)
		{
			shop_character[] charList = DataManager.Inst.PlayerData.shop_info.sItemCharacters;
			for(int i=0; i<charList.Length; i++)
			{
				shop_character charItem = charList[i];
				if(charItem.item_id == penguinDescription.id)
				{
					if (charItem.price_type == 0)
					{
						// Example: with a price of 300 and a coin of 250, the snow confirm is
						// shown instead of calling the server.
						if(DataManager.Inst.PlayerData.user_data.coin < charItem.price)
						{
                            ConfirmPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
                            popup.SetMessageText(CONFIRM_BUY_SNOW);
                            popup.SetDelegate(ConfirmBuySnowDele);
							break;
						}
						Global.Inst.LoadingUI.Show(true);
						Global.Inst.NetworkMgr.BuyCharacter(DataManager.Inst.PlayerData.ID, charItem.price_type, charItem.price,  charItem.item_id,  new BuyCharacterCallBack(this.BuyCharacterCallback));
						break;
					}
					else if (charItem.price_type == 1)
					{
						if(DataManager.Inst.PlayerData.user_data.gold < charItem.price)
						{
                            ConfirmPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
                            popup.SetMessageText(CONFIRM_BUY_FISH);
                            popup.SetDelegate(ConfirmBuyFishDele);
							break;
						}
						Global.Inst.LoadingUI.Show(true);
						Global.Inst.NetworkMgr.BuyCharacter(DataManager.Inst.PlayerData.ID, charItem.price_type, charItem.price,  charItem.item_id,  new BuyCharacterCallBack(this.BuyCharacterCallback));
						break;
					}
					else if (charItem.price_type == 2)
					{
						if(DataManager.Inst.PlayerData.login_data.invitation_count < charItem.price)
						{
                            AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
                            popup.SetMessageText(ALERT_NOT_ENOUGH_INVITE_OK);
							break;
						}
						Global.Inst.LoadingUI.Show(true);
						Global.Inst.NetworkMgr.BuyCharacter(DataManager.Inst.PlayerData.ID, charItem.price_type, charItem.price,  charItem.item_id,  new BuyCharacterCallBack(this.BuyCharacterCallback));
						break;
					}
                    else if (charItem.price_type == 9)//인앱결제
                    {
                        Debug.Log("inapp processing start");
                        // The in-app product is found by item id in the separate in-app list, and
                        // the first match sets the pending item state.
                        foreach (inapp_info InappItem in DataManager.Inst.PlayerData.shop_info.sItemInapp_char_info)
                        {
                            if (penguinDescription.id == InappItem.item_id)
                            {
                                m_CurrItemID = InappItem.item_id;
                                m_CurrItemData = new ShopItemData(InappItem.product_id, ShopItemType.Character, ShopPaymentType.Cash, InappItem.item_count, InappItem.price, InappItem.discount);
                                break;
                            }
                        }
                        if (m_CurrItemData != null && m_CurrItemID > 0)
                        {
                            Debug.Log("m_CurrItemData.InAppItemID : " + m_CurrItemData.InAppItemID);
                            Debug.Log("m_CurrItemData.ItemCount : " + m_CurrItemData.ItemCount);
                            Debug.Log("m_CurrItemData.PaymentType : " + m_CurrItemData.PaymentType);
                            Debug.Log("m_CurrItemData.PaymentCount : " + m_CurrItemData.PaymentCount);
                            Debug.Log("m_CurrItemID : " + m_CurrItemID);
                            // In the editor the flow stops here after logging, before the loading
                            // UI or the store listeners are set up.
                            if (Application.isEditor)
                            {
                                return;
                            }
                            Global.Inst.LoadingUI.Show(true);

                            // Listeners are attached before the request so the store's success,
                            // failure or cancel event reaches this button. The failure and cancel
                            // handlers, and the Android success path, detach them again.
                            AddListeners();

                            IAPDescription description = new IAPDescription();
                            description.skuId = m_CurrItemData.InAppItemID;
                            // Marked consumable; BuyGoogleInAppItemCallBack consumes the product
                            // after the server answers.
                            description.consumable = true;
                            description.bestValue = false;
                            IAPManager.instance.PurchaseProduct(description);
                        }
                    }
					break;
				}
			}
		}
    }

    /// <summary>
    /// Yes opens the fish shop; the stored callback is attached only when one was set.
    /// </summary>
    public void ConfirmBuyFishDele(bool isYes)
    {
        if (isYes)
        {
            FishShopPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.FishShop) as FishShopPopup;
            if (m_FishBuyCallBack != null)
            {
                popup.SetDelegate(m_FishBuyCallBack);
            }
        }
    }

    /// <summary>
    /// Yes opens the snow shop; the stored callback is attached only when one was set.
    /// </summary>
    public void ConfirmBuySnowDele(bool isYes)
    {
        if (isYes)
        {
            SnowShopPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.SnowShop) as SnowShopPopup;
            if (m_SnowBuyCallBack != null)
            {
                popup.SetDelegate(m_SnowBuyCallBack);
            }
        }
    }
    /// <summary>
    /// Server reply to the Google receipt sent from OnPurchaseSuccessful. On code 0 the success
    /// alert carries SuccessCharacterBuyDele, so the character is granted through that delegate
    /// rather than here; then the payment is reported and the purchase consumed. Code 229 means the
    /// purchase was already granted, so only the consume runs and nothing is granted a second time.
    /// </summary>
    public void BuyGoogleInAppItemCallBack(BuyGoogleInAppItemCBData cbData)
    {
        Debug.LogWarning(string.Format("BuyGoogleInAppItemCallBack : {0}", cbData.Result.Code));
        Global.Inst.LoadingUI.Show(false);
        if (cbData.Result.Code == 0)
        {
            AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            popup.SetDelegate(SuccessCharacterBuyDele);
            // A non-empty server message replaces the default completion text.
            if (cbData.Result.Message != string.Empty)
            {
                popup.SetMessageText(cbData.Result.Message);
            }
            else
            {
                Debug.Log("ALERT_BUY_OK " + cbData.Result.Code);
                popup.SetMessageText(ALERT_BUY_OK);
            }

            // Example: a PaymentCount of 3300 is reported as about 3630.
            float paymentCount = m_CurrItemData.PaymentCount * 1.1f; // 10%를 추가해 보낸다. 리포트시 결제 통계 맞출 용도    

            // KakaoSendPaymentCallBack hides the loading UI and clears the pending item state once
            // the report returns.
            NorrodorKakao.KakaoSendPayment("google", paymentCount, "KRW", new Del(KakaoSendPaymentCallBack));
            // make sure to consume the item after fulfillment if it is consumable
            IAPManager.instance.purchaseManager.consumeSuccessful += OnConsumeSuccessful;
            // The consume handlers are subscribed for each consume, and each one removes both, so
            // they do not pile up across purchases.
            IAPManager.instance.purchaseManager.consumeFailed += OnConsumeFailed;
            Debug.LogWarning("consumeProduct : " + receiptProductId);
            IAPManager.instance.purchaseManager.ConsumeProduct(receiptProductId);
        }
        else if (cbData.Result.Code == 229)
        {
            AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            popup.SetMessageText("이미 지급 처리된 구매입니다.");
            // make sure to consume the item after fulfillment if it is consumable
            IAPManager.instance.purchaseManager.consumeSuccessful += OnConsumeSuccessful;
            IAPManager.instance.purchaseManager.consumeFailed += OnConsumeFailed;
            Debug.LogWarning("consumeProduct : " + receiptProductId);
            IAPManager.instance.purchaseManager.ConsumeProduct(receiptProductId);
        }
        else
        {
            ProcessServerError(cbData.Result.Message);
        }
    }
    /// <summary>
    /// Same flow as the Google callback, except the payment is reported without the extra 10% and
    /// no consume step follows; code 229 only shows the already-granted alert.
    /// </summary>
    public void BuyTstoreInAppItemCallBack(BuyTstoreInAppItemCBData cbData)
    {
        Debug.LogWarning(string.Format("BuyTstoreInAppItemCallBack : {0}", cbData.Result.Code));
        Global.Inst.LoadingUI.Show(false);
        if (cbData.Result.Code == 0)
        {
            AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            popup.SetDelegate(SuccessCharacterBuyDele);
            if (cbData.Result.Message != string.Empty)
            {
                popup.SetMessageText(cbData.Result.Message);
            }
            else
            {
                Debug.Log("ALERT_BUY_OK " + cbData.Result.Code);
                popup.SetMessageText(ALERT_BUY_OK);
            }
            float paymentCount = m_CurrItemData.PaymentCount;

            NorrodorKakao.KakaoSendPayment("tstore", paymentCount, "KRW", new Del(KakaoSendPaymentCallBack));
        }
        else if (cbData.Result.Code == 229)
        {
            AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            popup.SetMessageText("이미 지급 처리된 구매입니다.");
        }
        else
        {
            ProcessServerError(cbData.Result.Message);
        }
    }
    /// <summary>
    /// Grants and announces the character once the in-app success alert invokes it; these are the
    /// same steps as the code 0 branch of BuyCharacterCallback.
    /// </summary>
    void SuccessCharacterBuyDele()
    {
        MainController.instance.localPlayer.AddItem(penguinDescription.CreateItem());
        SendMessageUpwards("OnPenguinUnlocked", penguinDescription, SendMessageOptions.DontRequireReceiver);
        playerSelectionScene.OnUnlockPenguin(penguinDescription);			

	    if(purchaseMenuBase.defaultBuyAudioClip != null)
	    {
	     	NGUITools.PlaySound(purchaseMenuBase.defaultBuyAudioClip);
	    }       
    }

    /// <summary>
    /// Last step of a successful in-app purchase: the pending item id and data are reset so the
    /// next purchase starts from -1 and null.
    /// </summary>
    public void KakaoSendPaymentCallBack(string resultMsg)
    {
        Global.Inst.LoadingUI.Show(false);
        m_CurrItemID = -1;
        m_CurrItemData = null;
    }
    #region Event Processing

    /// <summary>
    /// Paired with RemoveListeners; both must use the same handler methods for the unsubscription
    /// to match.
    /// </summary>
    void AddListeners()
    {
        IAPManager.instance.purchaseManager.purchaseSuccessful += OnPurchaseSuccessful;
        IAPManager.instance.purchaseManager.purchaseFailed += OnPurchaseFailed;
        IAPManager.instance.purchaseManager.purchaseCancelled += OnPurchaseCancelled;
    }

    void RemoveListeners()
    {
        IAPManager.instance.purchaseManager.purchaseSuccessful -= OnPurchaseSuccessful;
        IAPManager.instance.purchaseManager.purchaseFailed -= OnPurchaseFailed;
        IAPManager.instance.purchaseManager.purchaseCancelled -= OnPurchaseCancelled;
    }

    void RemoveRequestPurchasableProductsListeners()
    {
        var manager = IAPManager.instance.purchaseManager;
        manager.purchasableProductsReceived -= OnPurchasablePorductsReceived;
        manager.requestPurchasableProductsFailed -= OnRequestPurchasablePorductsFailed;
    }
    /// <summary>
    /// Only Android continues the purchase here. It detaches the listeners, captures the receipt
    /// product id, purchase data and signature, and sends them with the pending item id and count
    /// to the server; BuyGoogleInAppItemCallBack handles the reply. On platforms other than Android
    /// and iPhone it only reports a test success without granting anything. On iPhone nothing
    /// happens.
    /// </summary>
    void OnPurchaseSuccessful(PurchaseReceipt receipt)
    {
        Debug.LogWarning("SnowShopPopup OnPurchaseSuccessful");
        if (Application.platform == RuntimePlatform.Android)
        {
            RemoveListeners();
            receiptProductId = receipt.productId;
            curAndroidPurchaseData = IAPManager.instance.purchaseManager.purchaseData();
            curAndroidSignature = IAPManager.instance.purchaseManager.signature();
            Debug.LogWarning("OnPurchaseSuccessful Android");
            Debug.LogWarning("signature : " + IAPManager.instance.purchaseManager.signature());
            Debug.LogWarning("purchaseData : " + IAPManager.instance.purchaseManager.purchaseData());

            Global.Inst.NetworkMgr.BuyGoogleInAppItem(DataManager.Inst.PlayerData.ID, receiptProductId,
                         m_CurrItemID, m_CurrItemData.ItemCount, curAndroidSignature, curAndroidPurchaseData,
                         0, new BuyGoogleInAppItemCallBack(this.BuyGoogleInAppItemCallBack));
        }
        else if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            Global.Inst.LoadingUI.Show(false);
            AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            popup.SetMessageText("테스트 구매에 성공하였습니다.");
        }
    }

    /// <summary>
    /// Detaches the store listeners, hides the loading UI and resets the pending item so a later
    /// BuyPenguin starts from -1 and null.
    /// </summary>
    void OnPurchaseFailed(string message)
    {
        Debug.Log("OnPurchaseFailed " + message);
        RemoveListeners();
        Global.Inst.LoadingUI.Show(false);
        AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        popup.SetMessageText("구매에 실패하였습니다");
        m_CurrItemID = -1;
        m_CurrItemData = null;
    }


    /// <summary>
    /// Same cleanup as a failure, but with a cancel message.
    /// </summary>
    void OnPurchaseCancelled(string message)
    {
        RemoveListeners();
        Global.Inst.LoadingUI.Show(false);
        AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        popup.SetMessageText("구매를 취소하였습니다");
        m_CurrItemID = -1;
        m_CurrItemData = null;
    }

    /// <summary>
    /// Only unsubscribes both consume handlers; the character was already granted through the
    /// success alert.
    /// </summary>
    void OnConsumeSuccessful(GooglePurchase purchase)
    {
        Debug.LogWarning("OnConsumeSuccessful from Android");
        IAPManager.instance.purchaseManager.consumeSuccessful -= OnConsumeSuccessful;
        IAPManager.instance.purchaseManager.consumeFailed -= OnConsumeFailed;
    }

    /// <summary>
    /// Unsubscribes both consume handlers, then raises an assert carrying the user id, in-app item
    /// id, receipt product id and store message.
    /// </summary>
    void OnConsumeFailed(string message)
    {
        Debug.LogWarning("OnConsumeFailed from Android");
        IAPManager.instance.purchaseManager.consumeSuccessful -= OnConsumeSuccessful;
        IAPManager.instance.purchaseManager.consumeFailed -= OnConsumeFailed;

        DebugUtils.AssertFail(string.Format("BuyPenguinButton OnConsumeFailed - userId : {0}, appItemId : {1}, productId : {2}, message : {3}",
            DataManager.Inst.PlayerData.ID,
            m_CurrItemData.InAppItemID,
            receiptProductId,
            message));
    }

    /// <summary>
    /// Parses the store's JSON result. Every key is read with a direct cast, so a missing key
    /// throws KeyNotFoundException and a value of another type throws InvalidCastException. Code
    /// "0000" is success: the txid, the receipt and the first product's id are sent with the
    /// pending item to the server, which answers in BuyTstoreInAppItemCallBack. Any other code
    /// shows the store's message and clears m_CurrItemData.
    /// </summary>
    void TstoreCallBack(string jsonString)
    {
        Debug.Log("(TstoreCallBack)" + jsonString);
        RemoveListeners();

        var dict = Json.Deserialize(jsonString) as Dictionary<string, object>;

        string api_version = (string)dict["api_version"];
        Debug.Log("dict['api_version']: " + api_version);
        string identifier = (string)dict["identifier"];
        Debug.Log("dict['identifier']: " + identifier);
        string method = (string)dict["method"];
        Debug.Log("dict['method']: " + method);
        Dictionary<string, object> resultJson = (Dictionary<string, object>)dict["result"];
        string code = (string)resultJson["code"];
        Debug.Log("result Json code : " + code);        
        string message = (string)resultJson["message"];
        Debug.Log("result Json message : " + message);        

        if (code.Equals("0000"))
        {
            Debug.Log("OnPurchaseSuccessful Tstore");
			curTstoreTxid = (string)resultJson["txid"];
			Debug.Log("curTstoreTxid : " + curTstoreTxid);
			curTstoreReceipt = (string)resultJson["receipt"];
			Debug.Log("curTstoreReceipt : " + curTstoreReceipt);

            List<object> resultProduct = (List<object>)resultJson["product"];
            // Only the first product in the list is used; an empty list throws
            // ArgumentOutOfRangeException.
            Dictionary<string, object> resultProductJson = (Dictionary<string, object>)resultProduct[0];
			receiptProductId = (string)resultProductJson["id"];
			Debug.Log("receiptProductId : " + receiptProductId);

			Global.Inst.NetworkMgr.BuyTstoreInAppItem(DataManager.Inst.PlayerData.ID, receiptProductId,
						 m_CurrItemID, m_CurrItemData.ItemCount, curTstoreTxid, curTstoreReceipt, 0, 0, new BuyTstoreInAppItemCallBack(this.BuyTstoreInAppItemCallBack));

        }
        else
        { 
			Global.Inst.LoadingUI.Show(false);
			AlertPopup alertPopup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alertPopup.SetMessageText(message);
            m_CurrItemData = null;
        }
    }
    /// <summary>
    /// Error path of the store call: it hides the loading UI, shows a generic failure and clears
    /// m_CurrItemData, leaving m_CurrItemID as it was.
    /// </summary>
    void TstoreCallBackError(string jsonString)
    {
        Debug.Log("(TstoreCallBackError)" + jsonString);
        Global.Inst.LoadingUI.Show(false);
        AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        popup.SetMessageText("구매에 실패하였습니다");
        m_CurrItemData = null;
    }
    #endregion    

    #region IAP Initialization and Request
    /// <summary>
    /// Handles one initialization result and then unsubscribes itself. On failure it drops the
    /// product-list listeners and shows a store connection error chosen by IsAndroid.
    /// </summary>
    void OnInitialized(bool success)
    {
        IAPManager.instance.purchaseManager.initialized -= OnInitialized;

        if (!success)
        {
            RemoveRequestPurchasableProductsListeners();
            AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            if (Global.Inst.IsAndroid())
            {
                popup.SetMessageText("구글 스토어에 연결할 수 없습니다. 잠시 후에 다시 시도해 주세요.");
            }
            else
            {
                popup.SetMessageText("iTunes Store에 연결할 수 없습니다. 잠시 후에 다시 시도해 주세요.");
            }
        }
    }
    /// <summary>
    /// Detaches the product-list listeners; when no in-app item is pending it just hides the
    /// loading UI.
    /// </summary>
    void OnPurchasablePorductsReceived(System.Collections.Generic.List<PurchasableProduct> products)
    {
        Debug.LogWarning("OnPurchasablePorductsReceived called");
        RemoveRequestPurchasableProductsListeners();
        if (m_CurrItemData != null && m_CurrItemID > 0)
        {
            IAPDescription description = new IAPDescription();
            description.skuId = m_CurrItemData.InAppItemID;
            description.consumable = true;
            description.bestValue = false;
        }
        else
        {
            Global.Inst.LoadingUI.Show(false);
        }
    }

    /// <summary>
    /// Hides the loading UI, detaches the product-list listeners and shows the same connection
    /// error as OnInitialized.
    /// </summary>
    void OnRequestPurchasablePorductsFailed(string error)
    {
        Global.Inst.LoadingUI.Show(false);
        RemoveRequestPurchasableProductsListeners();
        AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        if (Global.Inst.IsAndroid())
        {
            popup.SetMessageText("구글 스토어에 연결할 수 없습니다. 잠시 후에 다시 시도해 주세요.");
        }
        else
        {
            popup.SetMessageText("iTunes Store에 연결할 수 없습니다. 잠시 후에 다시 시도해 주세요.");
        }
    }
    #endregion
}
