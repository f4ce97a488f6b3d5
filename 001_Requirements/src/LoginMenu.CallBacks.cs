/*
 * Drives login as a chain of asynchronous callbacks: messenger login, profile, friends,
 * game-server login, friend list, optional ranking requests, and finally EndNetworkLoading, which
 * hands control to MainController. Each step checks its status, stops with an alert or error
 * handler on failure, and sets a loading status before issuing the next request. Results are
 * written into the shared DataManager player and config data, which later steps read. The notice
 * popups' close handlers either open a URL and quit or continue into NoticeMessageDele.
 */
using System;
using UnityEngine;

public partial class LoginMenu : MenuBase
{
	/// <summary>
	/// A notice with this result code makes the close handlers open the banner URL before quitting.
	/// </summary>
	private const int NoticeResultCodeGoURL = 100;
	
	/// <summary>
	/// An old-version result only shows the notice popup; the callback data passed in is not read.
	/// </summary>
	private void ProcessOldVersion(VersionCheckCBData cbData)
	{
		ShowNoticePopup();
	}
	
	private void ProcessOldVersionDele()
	{
		Global.Inst.GoURL(m_MarketURL);
		Utils.CameraUtils.FadeCameraQuit(0.1f);
	}
	
	/// <summary>
	/// Only Error and NotLogin are reported as a cancelled login; any other failure shows the
	/// failure text. Both cases clear the loading label and end the chain here.
	/// </summary>
	public void KakaoLoginCallBack(string resultMsg)
	{
		var jsonObject = JsonUtil.JsonDeserialize(resultMsg);
		
		string errorMsg = string.Empty;
		KakaoUtil.StatusCode errorCode;
		
		bool isSuccess = KakaoUtil.CheckStatusCode(jsonObject, out errorMsg, out errorCode);
		
		if(!isSuccess)
		{
			AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			
			if(errorCode == KakaoUtil.StatusCode.Error || errorCode == KakaoUtil.StatusCode.NotLogin)
			{
				popup.SetMessageText("카카오 로그인을 취소하였습니다.");	
			}
			else
			{
				popup.SetMessageText("카카오 로그인에 실패하였습니다.");
			}
			
			m_LoadingTextCtrl.text = string.Empty;
			return;
		}
		
		object resultData = null;
		
		// The token is copied into both the player data and the config data. If it is absent, the
		// chain continues without updating either.
		if(jsonObject.TryGetValue("accessToken", out resultData))
		{
			ConfigData configData = DataManager.Inst.ConfigData;	
			string accessToken = (string)resultData;

			DataManager.Inst.PlayerData.Accesstoken = accessToken;
			configData.AcessToken = accessToken;
		}
		
		// The sign-in button is turned off before the profile request, and KakaoMyInfoCallBack
		// continues the chain.
		ActivateKakaoButton(false);
		
		SetLoadingStatus(LoginMenu.LoadingType.KakaoMyInfo);
		NorrodorKakao.KakaoMyInfo(KakaoMyInfoCallBack);
	}
	
	public void KakaoMyInfoCallBack(string resultMsg)
	{
		Debug.LogWarning("@ KakaoMyInfoCallBack received");
		var jsonObject = JsonUtil.JsonDeserialize(resultMsg);
		
		string errorMsg = string.Empty;
		KakaoUtil.StatusCode errorCode;
		
		bool isSuccess = KakaoUtil.CheckStatusCode(jsonObject, out errorMsg, out errorCode);
		
		if(!isSuccess)
		{
			ProcessKakaoError(errorMsg);
			return;
		}

		object resultData = null;
			
		// A response that carries an access token is treated as a login response. The token is
		// stored, an assert is raised, and the chain stops without requesting friends.
		if(jsonObject.TryGetValue("accessToken", out resultData))
		{
			DebugUtils.AssertFail("KakaoMyInfoCallBack - contains wrong data (login)");
			ConfigData configData = DataManager.Inst.ConfigData;
			string accessToken = (string)resultData;

			DataManager.Inst.PlayerData.Accesstoken = accessToken;
			configData.AcessToken = accessToken;
			return;
		}
		
		else
		{
			Debug.Log("KakaoMyInfoCallBack - correct logic");
			KakaoUtil.SetKakaoPlayerData(jsonObject, DataManager.Inst.PlayerData);
			// A missing ID stops the chain with an alert whose handler quits. Otherwise the ID is
			// passed to the crash and analytics reporters.
			if(DataManager.Inst.PlayerData.ID == null || DataManager.Inst.PlayerData.ID == string.Empty)
			{
				DebugUtils.AssertFailForcely(string.Format("KakaoMyInfoCallBack Errror  - device_id : {0}", Global.Inst.GetDeviceID()));
				
				AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
				popup.SetMessageText("카카오 사용자 정보를 불러오지 못했습니다.\n앱을 다시 실행시켜주세요");
				popup.SetDelegate(EmptyUseIDErrorDele);
				return;	
			}
			
			CrittercismAndroid.SetUsername(DataManager.Inst.PlayerData.ID);
			FlurryAgent.Instance.setUserID(DataManager.Inst.PlayerData.ID);
            // The plugin is initialised only outside the editor, and only when the notice data
            // enables it.
            if(!Application.isEditor)
            {
                if(DataManager.Inst.Notice.UseNorrodor)
                {
                    NorrodorUnityPlugin.InitAppID("YOUR_NORRODOR_APP_ID", "YOUR_NORRODOR_APP_KEY");
                }
            }
		}
			
		SetLoadingStatus(LoginMenu.LoadingType.KakaoFrInfo);
		NorrodorKakao.KakaoFriends(KakaoFriendsCallBack);
	}
	
	/// <summary>
	/// The status check here does not ask for an error code, so every failure goes through
	/// ProcessKakaoError.
	/// </summary>
	public void KakaoFriendsCallBack(string resultMsg)
	{
		Debug.Log("KakaoFriendsCallback resultMsg : " + resultMsg);
		var jsonObject = JsonUtil.JsonDeserialize(resultMsg);
		
		string errorMsg = string.Empty;
		bool isSuccess = KakaoUtil.CheckStatusCode(jsonObject, out errorMsg);
		
		Debug.Log(string.Format("isSuccess : {0}", isSuccess ? "true" : "false"));
			
		if(!isSuccess)
		{
			ProcessKakaoError(errorMsg);
			Debug.Log("KakaoFriendsCallback errorMsg : " + errorMsg);
			return;
		}

		object resultData = null;
		// 카카오톡 친구가 없는 사람 (app_friends_info 없음)도 친구 없이 로그인한다
		KakaoUtil.SetKakaoFriendsData(jsonObject, DataManager.Inst.PlayerData);			

		SetLoadingStatus(LoginMenu.LoadingType.ServerLogin);
		
		// In the editor, a fixed ID and fixed credentials are used for the server login; on
		// devices, LoginProcess is called instead.
		if(Application.isEditor)
		{
			DataManager.Inst.PlayerData.ID = "10000000000000001";
			Global.Inst.NetworkMgr.Login(DataManager.Inst.PlayerData.ID, "11111111","111111111", LoginDataCallBack);	
		}
		else
		{
			LoginProcess();
		}
	}

	private void EmptyUseIDErrorDele()
	{
		Utils.CameraUtils.FadeCameraQuit(0.1f);
	}
	
	#region LoginProcess
	
	/// <summary>
	/// On success, heart generation and the invite timers start. The friend list is then requested
	/// at once on repeat logins or on platforms other than Android. The first Android login instead
	/// sets isInAppInit, subscribes to the store inventory and consume events, reloads the purchase
	/// manager and registers the device token, with no friend list request from this method.
	/// </summary>
	public void LoginDataCallBack(LoginCBData cbData)
	{
		if (cbData.Result.Code == (int)MsgCode.SUCCESS/*Result Handling*/)
		{
			DataManager.Inst.ConfigData.ShowProvision = false;
			
			// login data load 
			SetLoadingStatus(LoginMenu.LoadingType.InGameData);
			Global.Inst.HeartGenMgr.StartGenerator();
			DataManager.Inst.PlayerData.InitInviteTime();

			if (DataManager.Inst.isInAppInit)
			{
				Global.Inst.NetworkMgr.FriendList(DataManager.Inst.PlayerData, 0, FriendListCallBack);
				return;
			}
			
			if (!Global.Inst.IsAndroid())
			{
				Global.Inst.NetworkMgr.FriendList(DataManager.Inst.PlayerData, 0, FriendListCallBack);
				return;
			}
			
			// The flag is set before subscribing, so a later successful login skips the
			// subscription and goes straight to the friend list.
			DataManager.Inst.isInAppInit = true;
			GoogleIABManager.queryInventorySucceededEvent += OnQueryInventorySucceededFromLoginEvent;
			GoogleIABManager.queryInventoryFailedEvent += OnQueryInventoryFailedFromLoginEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceededFromLoginEvent;
			GoogleIABManager.consumePurchaseFailedEvent += OnConsumePurchaseFailedFromLoginEvent;
			IAPManager.instance.Reload();
			MainController.instance.RegisterDeviceToken();
		}
		else
		{
			string msg = cbData.Result.Message;
			// For an unregistered account, the remaining time and server message are kept and an
			// unregister request is sent; UnregisterCallBack displays them.
			if(cbData.Result.Code == (int)MsgCode.UNREGISTER)
			{
				unregisterRemainTime = cbData.RemainTime;
				unregisterRemainMsg = cbData.Result.Message;
				KakaoUtil.KakaoUnregister(UnregisterCallBack);
			}
			else if(cbData.Result.Code == (int)MsgCode.LOGIN_BLOCK_USER)
			{
				AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
				popup.SetMessageText(msg);
				popup.SetDelegate(ProcessBlockUserDele);
			}
			else
			{
				ProcessServerError(msg);	
			}
		}
	}
	
	private void ProcessBlockUserDele()
	{
		Utils.CameraUtils.FadeCameraQuit(0.1f);
	}
	
	public void UnregisterCallBack(bool success)
	{
		Global.Inst.LoadingUI.Show(false);
		if(success)
		{
			DataManager.Inst.ConfigData.Unregister();
			
			// Turns the remaining seconds into a TimeSpan. For example, 90061 seconds shows as 1
			// day, 01 hours, 01 minutes.
			TimeSpan timeSpan = DateTime.Now.AddTicks(unregisterRemainTime*System.TimeSpan.TicksPerSecond) - DateTime.Now;
			
			string msg = string.Format("{0}\n[{1:0}일 {2:00}시간 {3:00}분] 후 재 접속 가능합니다.", unregisterRemainMsg, timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);
			
			AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			popup.SetMessageText(msg);
			popup.SetDelegate(UnregisterDele);
		}
		else
		{
			// On failure, the unregister request is sent again with this same callback, so it
			// repeats until it succeeds.
			KakaoUtil.KakaoUnregister(UnregisterCallBack);
		}
	}
	
	private void UnregisterDele()
	{
		Utils.CameraUtils.FadeCameraQuit(0.1f);
	}
	
	public void TopRankListCallBack(TopRankListCBData cbData)
	{
		if (cbData.Result.Code == (int)MsgCode.SUCCESS/*Result Handling*/)
		{
			DataManager.Inst.PlayerData.isCanRequestBestRank = false;	
			Global.Inst.ScoreResetMgr.StartGenerator();
			EndNetworkLoading();
		}
		else
		{
			ProcessServerError(cbData.Result.Message);
		}
	}
	
	/// <summary>
	/// Friend gift times are initialised only on the first successful friend list. Each success
	/// moves the next allowed request time forward by friend_rank_interval seconds from now.
	/// </summary>
	public void FriendListCallBack(FriendListCBData cbData)
	{
		if (cbData.Result.Code == (int)MsgCode.SUCCESS/*Result Handling*/)
		{
			if(!DataManager.Inst.PlayerData.isfirstFriendListRequest)
			{
				DataManager.Inst.PlayerData.InitAppFriendGiftTime();	
			}
			DataManager.Inst.PlayerData.m_StartFriendListRequestTime = DateTime.Now.AddSeconds(DataManager.Inst.PlayerData.setup_data.friend_rank_interval);
			DataManager.Inst.PlayerData.isfirstFriendListRequest = true;
			
			// With top ranks enabled and tour_reset equal to 1, last week's friend ranking is
			// fetched first and then the top rank list. With top ranks enabled alone, only the top
			// rank list is fetched; otherwise loading ends directly.
			if(DataManager.Inst.PlayerData.setup_data.top_rank_enabled > 0 && DataManager.Inst.PlayerData.login_data.tour_reset == 1)
			{
				SetLoadingStatus(LoginMenu.LoadingType.RankList);
				Global.Inst.NetworkMgr.Get_friend_top_rank(DataManager.Inst.PlayerData, DataManager.Inst.PlayerData.ID, LastTourFriendListCallBack);	
			}
			else if(DataManager.Inst.PlayerData.setup_data.top_rank_enabled > 0)
			{
				SetLoadingStatus(LoginMenu.LoadingType.MyInfo);
				Global.Inst.NetworkMgr.TopRankList(DataManager.Inst.PlayerData, TopRankListCallBack);
			}
			else
			{
				Global.Inst.ScoreResetMgr.StartGenerator();
				EndNetworkLoading();
			}
		}
		else
		{
			ProcessServerError(cbData.Result.Message);
		}
	}
	
	// 지난 주 순위 다음에 전체 최고 순위를 받는다
	public void LastTourFriendListCallBack(Get_friend_top_rankCBData cbData)
	{
		SetLoadingStatus(LoginMenu.LoadingType.MyInfo);
		Global.Inst.NetworkMgr.TopRankList(DataManager.Inst.PlayerData, TopRankListCallBack);
	}
	#endregion
	
	/// <summary>
	/// Closes every popup, then runs MainController's late setup, which ends by building the main
	/// menu scene.
	/// </summary>
	public void EndNetworkLoading()
	{
		Global.Inst.PopupMgr.DestroyAllPopup();
		MainController.instance.LatedAwake();
		MainController.instance.LatedStart();
	}
	
	/// <summary>
	/// Each of the three notice types opens its own popup with its own close handler, and the web
	/// types also open a web view. Any other type shows nothing and the chain goes no further.
	/// </summary>
	private void ShowNoticePopup()
	{
		VersionCheckCBData data = DataManager.Inst.Notice;

		if(data.Type == (int)NoticeType.TEXT_POPUP)//  text notice
		{
			NoticePopup popup = (NoticePopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Notice);
			popup.SetDelegate(TextNoticeMessageDele);
			popup.m_NoticeMessage = null;
			popup.m_NoticeImgUrl = null;
			popup.m_NoticeMessage = data.Message;
			popup.m_BannerButtonURL = data.BannerURL;
		}
		else if(data.Type == (int)NoticeType.WEB_POPUP)//  web notice
		{
			WebNoticePopup popup = (WebNoticePopup)Global.Inst.PopupMgr.ShowPopup(PopupType.WebNotice);
			popup.SetDelegate(WebNoticeWithHTMLMessageDele);
			popup.m_NoticeMessage = null;
			popup.m_NoticeImgUrl = null;
			popup.m_NoticeMessage = data.Message;
			popup.m_BannerButtonURL = data.BannerURL;

			// The web view rectangle uses fixed layout values divided by the global width and
			// height scales, then truncated to int.
			float popWidth = 6F / Global.Inst.WidthScale;
			float popHeight = 134F / Global.Inst.HeightScale;
			float screenWidth = 628F / Global.Inst.WidthScale;
			float screenHeight = 706F / Global.Inst.HeightScale;
			Global.Inst.ShowWebViewWithHTML((int)popWidth, (int)popHeight, (int)screenWidth, (int)screenHeight, data.Message, true);
		}
		else if(data.Type == (int)NoticeType.WEB_NOTICE)//  web notice
		{
			WebNoticePopup popup = (WebNoticePopup)Global.Inst.PopupMgr.ShowPopup(PopupType.WebNotice);
			popup.SetDelegate(WebNoticeMessageDele);
			popup.m_NoticeMessage = null;
			popup.m_NoticeImgUrl = null;
			popup.m_NoticeMessage = data.Message;
			popup.m_BannerButtonURL = data.BannerURL;

			float popWidth = 6F / Global.Inst.WidthScale;
			float popHeight = 134F / Global.Inst.HeightScale;
			float screenWidth = 628F / Global.Inst.WidthScale;
			float screenHeight = 706F / Global.Inst.HeightScale;
			Global.Inst.ShowWebView((int)popWidth, (int)popHeight, (int)screenWidth, (int)screenHeight, data.Message, true);
		}
	}
	
	/// <summary>
	/// All three close handlers follow one rule. URL_OPEN quits, opening the banner URL first when
	/// the result code is 100; any other action continues into NoticeMessageDele.
	/// </summary>
	private void TextNoticeMessageDele()
	{
		VersionCheckCBData data = DataManager.Inst.Notice;
		if(data.btn_action == (int)NoticeCallbackAction.URL_OPEN)
		{
			if(data.Result.Code == NoticeResultCodeGoURL)
			{
				Global.Inst.GoURL(data.BannerURL);
			}
			Utils.CameraUtils.FadeCameraQuit(0.1f);
		}
		else
		{
			NoticeMessageDele();
		}
	}
	
	private void WebNoticeMessageDele()
	{
		VersionCheckCBData data = DataManager.Inst.Notice;
		if(data.btn_action == (int)NoticeCallbackAction.URL_OPEN)
		{
			if(data.Result.Code == NoticeResultCodeGoURL)
			{
				Global.Inst.GoURL(data.BannerURL);
			}
			Utils.CameraUtils.FadeCameraQuit(0.1f);
		}
		else
		{
			NoticeMessageDele();
		}
	}
	
	private void WebNoticeWithHTMLMessageDele()
	{
		VersionCheckCBData data = DataManager.Inst.Notice;
		if(data.btn_action == (int)NoticeCallbackAction.URL_OPEN)
		{
			if(data.Result.Code == NoticeResultCodeGoURL)
			{
				Global.Inst.GoURL(data.BannerURL);
			}
			Utils.CameraUtils.FadeCameraQuit(0.1f);
		}
		else
		{
			NoticeMessageDele();
		}
	}
}
