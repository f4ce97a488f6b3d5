/*
 * Drives the login screen's loading text, error recovery, Escape-key handling and the replay of
 * unfinished Google purchases before the friend list loads. Each stage calls SetLoadingStatus,
 * which stores the stage in m_CurrLoadingType. When a Kakao or server call fails, the
 * alert-then-confirm chain reads that field to repeat the same call or to hand off to
 * CameraUtils.FadeCameraQuit. Consumable purchases returned by a successful inventory query are
 * queued in unconsumedPurchases and handled one at a time from the head: the server is told of the
 * purchase, the store consumes it, and the consume events pop the head and move on to the next.
 * Once the queue is empty, or the query fails, RequestFriendList detaches the login-time consume
 * handlers and fetches friend list page 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Utils;

public partial class LoginMenu : MenuBase
{
    /// <summary>
    /// Login stages that can be shown on the loading label. None is -1, so the remaining stages
    /// number from 0 upward. The error handlers use the stored stage to decide what to retry.
    /// </summary>
    enum LoadingType
    {
        None = -1,
        KakaoLogin, KakaoMyInfo, KakaoFrInfo, VersionCheck,
        ServerLogin, ServerNotice, CommonInfo, EventInfo, MyInfo, InGameData, RankList, ShopItemList
    }

    /// <summary>
    /// This nested delegate has the same name as a global one, so inside LoginMenu the bare name
    /// LoginCallBack resolves to this nested type. That is why the network calls spell out
    /// global::LoginCallBack.
    /// </summary>
    private delegate void LoginCallBack(string message);

    /// <summary>
    /// Starts the server login with the stored player ID and hashed Kakao talk user ID, passing
    /// string.Empty as the third argument; the reply goes to LoginDataCallBack.
    /// </summary>
    private void LoginProcess()
    {
        // A null or empty ID means the Kakao user data was never filled in, so the login request
        // is not sent.
        if (DataManager.Inst.PlayerData.ID != null && DataManager.Inst.PlayerData.ID != string.Empty)
        {
            Global.Inst.NetworkMgr.Login(DataManager.Inst.PlayerData.ID, DataManager.Inst.PlayerData.Hashed_talk_user_id, string.Empty, new global::LoginCallBack(LoginDataCallBack));
        }
        else
        {
            // The access token is cleared before the alert. The alert says Kakao user info could
            // not be loaded and asks for a restart, and EmptyUseIDErrorDele handles its close.
            DataManager.Inst.ConfigData.AcessToken = string.Empty;
            DebugUtils.AssertFailForcely(string.Format("LoginProcess Errror  - device_id : {0}", Global.Inst.GetDeviceID()));
            AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            alert.SetMessageText("카카오 사용자 정보를 불러오지 못했습니다.\n앱을 다시 실행시켜주세요");
            alert.SetDelegate(EmptyUseIDErrorDele);
        }
    }

    #region Loading Message
    /// <summary>
    /// The stage is recorded before the label changes, so a later failure knows what to retry. A
    /// stage with no matching case, such as None, leaves the label text as it was.
    /// </summary>
    private void SetLoadingStatus(LoadingType type)
    {
        m_CurrLoadingType = type;
        switch ( type )
        {
            case LoadingType.KakaoLogin:
                m_LoadingTextCtrl.text = MSG_KAKAO_LOGIN;
                break;

            case LoadingType.KakaoMyInfo:
                m_LoadingTextCtrl.text = MSG_KAKAO_MYINFO;
                break;

            case LoadingType.KakaoFrInfo:
                m_LoadingTextCtrl.text = MSG_KAKAO_FRINFO;
                break;

            case LoadingType.VersionCheck:
                m_LoadingTextCtrl.text = MSG_VERSION_CHECK;
                break;

            case LoadingType.ServerLogin:
                m_LoadingTextCtrl.text = MSG_SERVER_LOGIN;
                break;

            case LoadingType.RankList:
                m_LoadingTextCtrl.text = MSG_RANKING_DATA;
                break;

            // All six server data stages share one message, so the label does not change between
            // them.
            case LoadingType.ServerNotice:
            case LoadingType.CommonInfo:
            case LoadingType.EventInfo:
            case LoadingType.MyInfo:
            case LoadingType.InGameData:
            case LoadingType.ShopItemList:
                m_LoadingTextCtrl.text = MSG_GAME_DATA;
                break;
        }
    }
    #endregion

    #region Kakao Error
    /// <summary>
    /// Clears the loading label, then builds the alert text from a stage-specific Kakao failure
    /// heading with errorMsg on a second line. Stages other than the three Kakao stages get an
    /// empty message. Closing the alert leads to ProcessKakaoErrorDele.
    /// </summary>
    private void ProcessKakaoError( string errorMsg )
    {
        m_LoadingTextCtrl.text = string.Empty;
        string message = string.Empty;
        if ( m_CurrLoadingType == LoadingType.KakaoMyInfo )
        {
            message = string.Format("{0}\n{1}", "카카오에서 내 정보를 얻어오지 못했습니다.", errorMsg);
        }
        else if ( m_CurrLoadingType == LoadingType.KakaoFrInfo )
        {
            message = string.Format("{0}\n{1}", "카카오에서 친구 정보를 얻어오지 못했습니다.", errorMsg);
        }
        else if ( m_CurrLoadingType == LoadingType.KakaoLogin )
        {
            message = string.Format("{0}\n{1}", "카카오 로그인에 실패하였습니다.", errorMsg);
        }

        AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        alert.SetMessageText(message);
        alert.SetDelegate(ProcessKakaoErrorDele);
    }
    /// <summary>
    /// A failed KakaoMyInfo re-enables the Kakao button, so the user must start again by hand. Any
    /// other stage gets a retry question, which ReloadKakaoConfirmDele answers.
    /// </summary>
    private void ProcessKakaoErrorDele()
    {
        if ( m_CurrLoadingType == LoadingType.KakaoMyInfo )
        {
            ActivateKakaoButton(true);
        }
        else
        {
            ConfirmPopup confirm = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
            confirm.SetMessageText( "다시 시도하시겠습니까?");
            confirm.SetDelegate(ReloadKakaoConfirmDele);
        }
    }

    /// <summary>
    /// A yes answer resets the label and reissues the Kakao call for the stored stage. A no answer
    /// calls CameraUtils.FadeCameraQuit with 0.1.
    /// </summary>
    private void ReloadKakaoConfirmDele(bool reload)
    {
        if (reload)
        {
            if ( m_CurrLoadingType    == LoadingType.KakaoLogin )
            {
                SetLoadingStatus(LoadingType.KakaoLogin);
                NorrodorKakao.KakaoLogin(new Del(KakaoLoginCallBack));
            }
            else if ( m_CurrLoadingType == LoadingType.KakaoMyInfo )
            {
                SetLoadingStatus(LoadingType.KakaoMyInfo);
                NorrodorKakao.KakaoMyInfo(new Del(KakaoMyInfoCallBack));
            }
            else if ( m_CurrLoadingType == LoadingType.KakaoFrInfo )
            {
                SetLoadingStatus(LoadingType.KakaoFrInfo);
                NorrodorKakao.KakaoFriends(new Del(KakaoFriendsCallBack));
            }
        }
        else
        {
            CameraUtils.FadeCameraQuit(0.1f);
        }
    }
    #endregion

    #region Server Error
    /// <summary>
    /// Shows errorMsg unchanged. Closing the alert always leads to a retry question, which
    /// ReloadConfirmDele answers.
    /// </summary>
    private void ProcessServerError(string errorMsg)
    {
        m_LoadingTextCtrl.text = string.Empty;
        AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        alert.SetMessageText(errorMsg);
        alert.SetDelegate(ProcessServerErrorDele);
    }
    private void ProcessServerErrorDele()
    {
        ConfirmPopup confirm = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
        confirm.SetMessageText("다시 시도하시겠습니까?");
        confirm.SetDelegate(ReloadConfirmDele);
    }

    /// <summary>
    /// A yes answer repeats the request for the stored stage: ServerLogin, InGameData (friend list
    /// page 0), RankList, MyInfo (top rank list) or VersionCheck. Any other stage falls through
    /// every branch, so accepting does nothing further.
    /// </summary>
    private void ReloadConfirmDele(bool reload)
    {
        if (reload)
        {
            if ( m_CurrLoadingType == LoadingType.ServerLogin )
            {
                SetLoadingStatus(LoadingType.ServerLogin);
                // In the editor, login skips LoginProcess and sends a fixed ID with fixed second
                // and third arguments, so the empty-ID check there never runs.
                if (Application.isEditor)
                {
                    DataManager.Inst.PlayerData.ID = "12345678901234567";
                    Global.Inst.NetworkMgr.Login(DataManager.Inst.PlayerData.ID, "11111111", "111111111", new global::LoginCallBack(LoginDataCallBack));
                }
                else
                {
                    LoginProcess();
                }
            }
            else if ( m_CurrLoadingType == LoadingType.InGameData )
            {
                SetLoadingStatus(LoadingType.InGameData);
                Global.Inst.NetworkMgr.FriendList(DataManager.Inst.PlayerData, 0, new FriendListCallBack(FriendListCallBack));
            }
            else if ( m_CurrLoadingType == LoadingType.RankList )
            {
                SetLoadingStatus(LoadingType.RankList);
                Global.Inst.NetworkMgr.Get_friend_top_rank(DataManager.Inst.PlayerData, DataManager.Inst.PlayerData.ID, new Get_friend_top_rankCallBack(LastTourFriendListCallBack));
            }
            else if ( m_CurrLoadingType == LoadingType.MyInfo )
            {
                SetLoadingStatus(LoadingType.MyInfo);
                Global.Inst.NetworkMgr.TopRankList(DataManager.Inst.PlayerData, new TopRankListCallBack(TopRankListCallBack));
            }
            else if (m_CurrLoadingType == LoadingType.VersionCheck)
            {
                SetLoadingStatus(LoadingType.VersionCheck);
                Global.Inst.NetworkMgr.VersionCheck(new VersionCheckCallBack(VersionCheckCallBack));
            }            
        }
        else
        {
            CameraUtils.FadeCameraQuit(0.1f);
        }
    }
    #endregion

    /// <summary>
    /// Does nothing while the global loading UI is visible. Otherwise, Escape quits at once during
    /// a version check. When popups are open, it closes them all and hides the loading UI. In every
    /// other case it asks whether to quit, and QuitGame handles the answer.
    /// </summary>
    private void CheckEscapeKey()
    {
        if (Global.Inst.LoadingUI.gameObject.active == true)
            return;

        if ( Input.GetKeyDown(KeyCode.Escape) && Global.Inst.PopupMgr != null )
        {
			// On iPhone players, the web view is hidden before the key is handled.
			if(Application.platform == RuntimePlatform.IPhonePlayer)
				Global.Inst.HideWebView();
			
            if(isVersionChecking == true)
            {
                QuitGame(true);
                return;
            }

            if ( Global.Inst.PopupMgr.HasPopup() )
            {
                Global.Inst.PopupMgr.DestroyAllPopup();
                Global.Inst.LoadingUI.Show(false);
            }
            else
            {
                ConfirmPopup confirm = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
                confirm.SetMessageText( string.Format(QUITGAME_MESSAGE));
                confirm.SetDelegate(QuitGame);
            }
        }
    }

    /// <summary>
    /// Only a true answer acts. Notification events are unregistered and the game is saved, in that
    /// order, before the camera fade-and-quit call.
    /// </summary>
    private void QuitGame(bool quit)
    {
        if (quit)
        {            
            MainController.instance.UnregisterNotificationEvents();
            MainController.instance.SaveGame();
            CameraUtils.FadeCameraQuit(0.1f);
        }
    }

    /// <summary>
    /// Polls the Escape key once per frame.
    /// </summary>
    private void Update()
    {
        CheckEscapeKey();
    }

    public void KakaoSendPaymentCallBack(string resultMsg)
    {
    }

    #region Inapp Check
    /// <summary>
    /// Reports one store purchase to the server. Product IDs without "buy_character" take their
    /// count from the Snow shop entry whose InAppItemID matches, with 1 as the default when nothing
    /// matches. The three listed buy_character IDs send a fixed character_id with count 1, and any
    /// other buy_character ID sends character_id 0. The reply goes to BuyGoogleInAppItemCallBack.
    /// </summary>
    private void RequestInappGoogle(GooglePurchase curPurchase)
    {
        int buyCount = 1;
        int character_id = 0;
        List<ShopItemData> shopData = null;
        if (curPurchase.productId.IndexOf("buy_character") == -1)
        {
            shopData = DataManager.Inst.GetShopItemList(ShopItemType.Snow);
        }
        else if (curPurchase.productId == "buy_character_pororo")
        {
            character_id = 2090;
        }
        else if (curPurchase.productId == "buy_character_poby")
        {
            character_id = 2091;
        }
        else if (curPurchase.productId == "buy_character_crong")
        {
            character_id = 2092;
        }
        else
        {
        }

        if (shopData != null)
        {
            foreach (ShopItemData shopItem in shopData)
            {
                if (shopItem.InAppItemID == curPurchase.productId)
                {
                    buyCount = shopItem.ItemCount;
                    break;
                }
            }
        }

        Global.Inst.NetworkMgr.BuyGoogleInAppItem(DataManager.Inst.PlayerData.ID, curPurchase.productId, character_id, buyCount, curPurchase.signature, curPurchase.originalJson, 1, new BuyGoogleInAppItemCallBack(BuyGoogleInAppItemCallBack));
    }
    /// <summary>
    /// Ends the purchase replay. It detaches the login-time consume handlers so later consumes no
    /// longer advance this queue, calls LateAddEventListeners on the purchase manager, and requests
    /// friend list page 0.
    /// </summary>
    private void RequestFriendList()
    {
        GoogleIABManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceededFromLoginEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailedFromLoginEvent;
        IAPManager.instance.purchaseManager.LateAddEventListeners();

        Global.Inst.NetworkMgr.FriendList(DataManager.Inst.PlayerData, 0, new FriendListCallBack(FriendListCallBack));
    }
    /// <summary>
    /// Both query handlers detach first, so this runs once per query. Only purchases whose IAP
    /// description exists and is consumable are queued, and the existing list is reused by clearing
    /// it. With nothing queued, login goes straight to the friend list; otherwise the head purchase
    /// is sent to the server.
    /// </summary>
    private void OnQueryInventorySucceededFromLoginEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skuInfos)
    {
        GoogleIABManager.queryInventorySucceededEvent -= OnQueryInventorySucceededFromLoginEvent;
        GoogleIABManager.queryInventoryFailedEvent -= OnQueryInventoryFailedFromLoginEvent;
        if (purchases.Count > 0)
        {
            if (unconsumedPurchases == null)
            {
                unconsumedPurchases = new List<GooglePurchase>();
            }
            else
            {
                unconsumedPurchases.Clear();
            }
            for (int index = 0; index < purchases.Count; index++)
            {
                IAPDescription desc = IAPManager.instance.purchaseManager.FindIAPDescription(purchases[index].productId);
                if (desc != null && desc.consumable == true)
                {
                    unconsumedPurchases.Add(purchases[index]);
                }
            }
            if (unconsumedPurchases.Count == 0)
            {
                RequestFriendList();
            }
            else
            {
                GooglePurchase curPurchase = unconsumedPurchases[0];
                RequestInappGoogle(curPurchase);
            }
        }
        else
        {
            RequestFriendList();
        }
    }
    /// <summary>
    /// A failed inventory query skips the replay entirely and continues login.
    /// </summary>
    private void OnQueryInventoryFailedFromLoginEvent(string message)
    {
        Debug.LogWarning("LoginMenu OnQueryInventoryFailedFromLoginEvent message=" + message);
        RequestFriendList();
    }

    /// <summary>
    /// The head of unconsumedPurchases is always the purchase this reply is for. Code 0 reports the
    /// payment to Kakao and consumes the product, and code 229 only consumes it. Both leave the
    /// head in place for the consume events to pop. Any other code drops the head without consuming
    /// it and moves on to the next purchase or to the friend list.
    /// </summary>
    public void BuyGoogleInAppItemCallBack(BuyGoogleInAppItemCBData cbData)
    {
        GooglePurchase curPurchase = unconsumedPurchases[0];
        Debug.LogWarning(string.Format("LoginMenu BuyGoogleInAppItemCallBack : {0}", cbData.Result.Code));
        if (cbData.Result.Code == 0)
        {
            if (IAPManager.instance.purchaseManager.SupportConsumeProduct())
            {
                // The reported amount equals the number in the product ID; for example,
                // super_coin_3300 reports 3300 KRW. The three character products report 7700, and
                // unlisted products stay at 0 and report nothing.
                float costValue = 0;
                if (curPurchase.productId == "super_coin_1100")
                {
                    costValue = 1100;
                }
                else if( curPurchase.productId == "super_coin_3300" )
                {
                    costValue = 3300;
                }
                else if (curPurchase.productId == "super_coin_5500")
                {
                    costValue = 5500;
                }
                else if( curPurchase.productId == "super_coin_11000" )
                {
                    costValue = 11000;
                }
                else if( curPurchase.productId == "super_coin_33000" )
                {
                    costValue = 33000;
                }
                else if (curPurchase.productId == "super_coin_55000")
                {
                    costValue = 55000;
                }
                else if (curPurchase.productId == "buy_character_pororo" ||
                    curPurchase.productId == "buy_character_poby" ||
                    curPurchase.productId == "buy_character_crong")
                {
                    costValue = 7700;
                }
                else
                {
                    //다른 인앱
                }
                if (costValue != 0)
                {
                    NorrodorKakao.KakaoSendPayment("google", costValue, "KRW", new Del(KakaoSendPaymentCallBack));
                }
                Debug.LogWarning(string.Format("success product id = {0}", curPurchase.productId));
                // The consume result arrives through OnConsumePurchaseSucceededFromLoginEvent or
                // OnConsumePurchaseFailedFromLoginEvent, and those handlers advance the queue.
                IAPManager.instance.purchaseManager.ConsumeProduct(curPurchase.productId);
            }
        }
        else if (cbData.Result.Code == 229)
        {
            //이미 결제한 건을 스토어에서 확인하고, 서버에서 지급 체크하기.
            if (IAPManager.instance.purchaseManager.SupportConsumeProduct())
            {
                Debug.LogWarning(string.Format("alreadPaid product id = {0}", curPurchase.productId));
                IAPManager.instance.purchaseManager.ConsumeProduct(curPurchase.productId);
            }
        }
        else
        {
            unconsumedPurchases.RemoveAt(0);
            if (unconsumedPurchases.Count == 0)
            {
                RequestFriendList();
            }
            else
            {
                curPurchase = unconsumedPurchases[0];
                RequestInappGoogle(curPurchase);
            }
        }
    }
    /// <summary>
    /// Pops the consumed head, then sends the next purchase, or finishes with the friend list when
    /// the queue is empty.
    /// </summary>
    private void OnConsumePurchaseSucceededFromLoginEvent(GooglePurchase purchase)
    {
        Debug.LogWarning("LoginMenu OnConsumePurchaseSucceededFromLoginEvent productId=" + purchase.productId);
        unconsumedPurchases.RemoveAt(0);
        if (unconsumedPurchases.Count == 0)
        {
            RequestFriendList();
        }
        else
        {
            GooglePurchase curPurchase = unconsumedPurchases[0];
            RequestInappGoogle(curPurchase);
        }
    }
    /// <summary>
    /// A failed consume is dropped the same way as a success, so one bad purchase does not block
    /// the rest of the queue.
    /// </summary>
    private void OnConsumePurchaseFailedFromLoginEvent(string message)
    {
        Debug.LogWarning("LoginMenu OnConsumePurchaseFailedFromLoginEvent message=" + message);
        unconsumedPurchases.RemoveAt(0);
        if (unconsumedPurchases.Count == 0)
        {
            RequestFriendList();
        }
        else
        {
            GooglePurchase curPurchase = unconsumedPurchases[0];
            RequestInappGoogle(curPurchase);
        }
    }
    #endregion //inapp
}
