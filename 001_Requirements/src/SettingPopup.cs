/*
 * Shows the settings popup with the player ID and version. It drives logout, account removal and
 * purchase restore through chains of confirm popups, network callbacks and platform calls.
 * LoadPopup raises the loading overlay, and LateLoadPopup wires the buttons, fills the labels and
 * lowers it. Logout and removal share UnregisterDeviceCallback, which reads the isLogout flag set
 * by the confirm handler to choose its next step. Restore subscribes handlers to the purchase
 * manager's events, and the ending paths remove them again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingPopup : MovablePopupBase 
{
	// Delegate
	public delegate void SettingPopupDele(bool isLogout, bool isUnregist);

	// Key
	const string BGMON_PREF_KEY = "BGMOn";
	const string EFMON_PREF_KEY = "EFMOn";
	const string SHOW_TUTORIAL_PREF_KEY = "TUTORIAL";
	
	// Local Send Friend Gift Time
	const string LOCAL_SAVED_FRIEND_GIFT_TIME_KEY = "LocalSavedFriendGiftTime_{0}";

	private GameObject m_SettingPopup = null;

	// Button
	private GameObject m_BackBtnObj = null;
	private GameObject m_BGMBtnObj = null;
	private GameObject m_EFMBtnObj = null;
	private GameObject m_CloseBtnObj = null;
	private GameObject m_ContactUsBtnObj = null;
	private GameObject m_LogoutBtnObj = null;
	private GameObject m_UnregistBtnObj = null;
	private GameObject m_RestoreBtnObj = null;

	// Text
	private GameObject m_AppIDTextObj = null;
	private GameObject m_VerCurrTextObj = null;

	private UIButton m_PopupParentBtn = null;

	// Text
	private UILabel m_AppIDText = null;
	private UILabel m_VerCurrText = null;

	// Delegate
	private SettingPopupDele m_PopupCallBack = null;

	// Flag
	private bool isLogout = false;
	
	// String
	const string APPID_TEXT = "앱센터 ID : {0}";
	const string VER_CURR_TEXT = "현재버전 : {0}";
	const string GAMEHELP_TEXT = "{0}";
	const string CSCENTER_TEXT = "고객센터 : {0}";
	const string CONFIRM_LOGOUT = "로그아웃 하시겠습니까?";
	const string CONFIRM_UNREGISTER = "게임을 탈퇴하시면, 결제한 모든 상품과 게임 데이터가 삭제됩니다. 또한 회원탈퇴 후 24시간 동안 재가입하실 수 없습니다.\n 회원탈퇴를 진행하시겠어요?";
	const string RESTORE_TEXT = "앱스토어 구매 내역(Non-Cosumable Item, 뽀로로/포비/크롱 캐릭터)을 복구하시겠습니까?";
	const string NOT_EXIST_RESTORE_TEXT = "복구할 구매 내역이 없습니다.";
	const string RESOTRE_COMPLETE_TEXT_SUFFIX = "구매가 복구되었습니다.";
	const string RESTORE_FAILED_TEXT = "구매 복구에 실패하였습니다.\n잠시 후에 다시 시도해 주세요.";

	[System.NonSerialized]
	private bool isOtherUserPaidRestore = false;
	
	// Use this for initialization
	public override void LoadPopup()
	{
		// Reset on each load so a flag left from an earlier flow cannot steer
		// UnregisterDeviceCallback.
		isLogout = false;

		Global.Inst.LoadingUI.Show(true);

		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// InitUIControls
		InitUIControls();

		//셋팅 팝업 데이터 셋팅
		SetUIDatas();

		Global.Inst.LoadingUI.Show(false);

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		// 자신 제거
		base.DestroyPopup();
	}
	
	public void LogoutConfirmDele(bool isYes)
	{
		if(isYes)
		{
			isLogout = true;
			Global.Inst.LoadingUI.Show(true);
			Global.Inst.NetworkMgr.
				UnregisterDevice(DataManager.Inst.PlayerData.ID, Global.Inst.GetDeviceID(),
				                 new UnregisterDeviceCallBack (UnregisterDeviceCallback));
		}
	}

	public void UnregisterConfirmDele(bool isYes)
	{
		if(isYes)
		{
			isLogout = false;
			Global.Inst.LoadingUI.Show(true);
            Global.Inst.NetworkMgr.Unregister(DataManager.Inst.PlayerData.ID,
			                                  new UnregisterCallBack (this.UnregisterCallBack));
		}
	}

	/// <summary>
	/// Reached from KakaoUtil.KakaoLogout on mobile. On failure the overlay is hidden, but the
	/// popup stays open and no listener is called.
	/// </summary>
	public void LogoutCallBack(bool success)
	{
		Global.Inst.LoadingUI.Show(false);

		if(success)
		{
			if(m_PopupCallBack != null)
			{
				m_PopupCallBack(true, false);
			}
			Global.Inst.PopupMgr.DestroyPopup(this);
		}
	}

	/// <summary>
	/// Second step shared by both flows. The device token flag and notification registrations are
	/// cleared whatever cbData holds, because cbData is not read here.
	/// </summary>
	public void UnregisterDeviceCallback(UnregisterDeviceCBData cbData)
	{
		DataManager.Inst.ConfigData.IsRegisterDeviceToken = false;

		MainController.instance.UnregisterNotificationEvents();
		MainController.instance.UnregisterDeviceToken();
		
		Global.Inst.LoadingUI.Show(false);

		if(isLogout)
		{
			Debug.Log("LogoutLogoutLogout ");
			// The server logout is sent without a callback. On mobile the KakaoUtil session is
			// also logged out, finishing in LogoutCallBack; other platforms notify listeners with
			// (true, false) and close at once.
			Global.Inst.NetworkMgr.Logout(DataManager.Inst.PlayerData.ID);
			if(Global.Inst.IsAndroid() || Global.Inst.IsIPhone())
			{
				KakaoUtil.KakaoLogout(new KakaoUtil.LogoutCallBack(this.LogoutCallBack));
			}
			else
			{
				if(m_PopupCallBack != null)
				{
					m_PopupCallBack(true, false);
				}
				Global.Inst.PopupMgr.DestroyPopup(this);
			}
		}
		else
		{
			// On the removal path, the KakaoUtil unregister result goes to the bool overload of
			// UnregisterCallBack.
			KakaoUtil.KakaoUnregister(new KakaoUtil.UnregisterCallBack (this.UnregisterCallBack));
		}
	}

	/// <summary>
	/// Final step of account removal. It clears the config data and achievements, then shows an
	/// alert whose dismissal fades the camera and quits. It runs the same steps whatever the value
	/// of success.
	/// </summary>
	public void UnregisterCallBack(bool success)
	{
		Global.Inst.LoadingUI.Show(false);
		Debug.Log("UnregistCallBack");
		DataManager.Inst.ConfigData.Unregister();
		MainController.instance.SetAchievementData(false);
		AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
		alert.SetMessageText("회원탈퇴가 완료되었습니다.\n게임이 종료됩니다.");
		alert.SetDelegate(new AlertPopup.AlertPopupDelegate(UnregisterDele));
	}

	void UnregisterDele()
	{
        Utils.CameraUtils.FadeCameraQuit(0.1f);
	}

	/// <summary>
	/// The delegate type selects this overload, which takes the server's reply to Unregister. Code
	/// 0 on mobile continues to the device unregister, which comes back through
	/// UnregisterDeviceCallback with isLogout false; other platforms go straight to the final step.
	/// </summary>
	public void UnregisterCallBack(UnregisterCBData cbData)
	{
		Global.Inst.LoadingUI.Show(false);
		if(cbData.Result.Code == 0)
		{
			Debug.Log("norrodor server UnregistCallBack SUCCESS");
			if(Global.Inst.IsAndroid() || Global.Inst.IsIPhone())
			{
				Global.Inst.LoadingUI.Show(true);
				// Uses the UnregisterDevice overload without a device ID, unlike the logout path.
				Global.Inst.NetworkMgr.UnregisterDevice(DataManager.Inst.PlayerData.ID, new UnregisterDeviceCallBack (UnregisterDeviceCallback));
			}
			else
			{
				UnregisterCallBack(true);
			}
		}
		else
		{
			Global.Inst.LoadingUI.Show(false);
			AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
			alert.SetMessageText(cbData.Result.Message);
		}
	}
	
	public void SetDelegate(SettingPopupDele callBack)
	{
		m_PopupCallBack = callBack;
	}

	/// <summary>
	/// Appends to the multicast delegate, while SetDelegate replaces every listener.
	/// </summary>
	public void AddDelegate(SettingPopupDele callBack)
	{
		m_PopupCallBack += callBack;
	}
	
	#region Init Script Setting ====================
	
	/// <summary>
	/// Parents the prefab under m_AnimBtnObj at its origin. The child paths must match the prefab
	/// hierarchy: FindChild returns null for a missing path, and then .gameObject throws.
	/// </summary>
	override protected void FindGameObjects()
	{
		base.FindGameObjects();

		// 팝업 불러오기
		m_SettingPopup = Instantiate(Resources.Load("Popup/SettingPopup")) as GameObject;
		
		// 월드로 출력될 부모 오브젝트
		m_SettingPopup.transform.parent = m_AnimBtnObj.transform;
		
		// 월드 출력 위치 초기화
		m_SettingPopup.transform.localPosition = Vector3.zero;
		
		// Find Object
		m_ContactUsBtnObj = m_SettingPopup.transform.FindChild("ContactUs/btn").gameObject;
		m_CloseBtnObj = m_SettingPopup.transform.FindChild("CloseBtn").gameObject;
		m_LogoutBtnObj = m_SettingPopup.transform.FindChild("Logout/btn").gameObject;
		m_UnregistBtnObj = m_SettingPopup.transform.FindChild("Unregist").gameObject;
		m_RestoreBtnObj = m_SettingPopup.transform.FindChild("Restore/btn").gameObject;

		m_AppIDTextObj = m_SettingPopup.transform.FindChild("AppID").gameObject;
		m_VerCurrTextObj = m_SettingPopup.transform.FindChild("VerCurr").gameObject;
	}
	
	private void InitUIControls()
	{
		m_AppIDText = m_AppIDTextObj.GetComponent<UILabel>();
		m_VerCurrText = m_VerCurrTextObj.GetComponent<UILabel>();

		UIEventListener.Get(m_ContactUsBtnObj).onClick += OnContactUsBtnClick;
		UIEventListener.Get(m_LogoutBtnObj).onClick += OnLogoutBtnClick;
		UIEventListener.Get(m_UnregistBtnObj).onClick += OnUnregistBtnClick;
		UIEventListener.Get(m_CloseBtnObj).onClick += OnCloseBtnClick;

		// How the restore button is handled: the editor always wires it, and Android hides its
		// parent group. iPhone hides it when m_show_restore_iap is 0 and wires it otherwise. On
		// other platforms it stays visible with no handler.
		if(Application.isEditor)
		{
			UIEventListener.Get(m_RestoreBtnObj).onClick += OnRestoreBtnClick;
		}
		else if(Global.Inst.IsAndroid())
		{
			m_RestoreBtnObj.transform.parent.gameObject.SetActive(false);
		}
		else if(Global.Inst.IsIPhone())
		{
			if(DataManager.Inst.PlayerData.setup_data.m_show_restore_iap == 0)
			{
				m_RestoreBtnObj.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				UIEventListener.Get(m_RestoreBtnObj).onClick += OnRestoreBtnClick;
			}
		}
	}
	
	/// <summary>
	/// Sends guests to the login scene and everyone else to the main menu, then closes.
	/// </summary>
	private void OnGotoMenuBtnClick (GameObject go)
	{
		if(MainController.instance.isGuestLogin == true)
		{
			MainController.instance.SetRootScene("Scenes/LoginScene");
		}
		else
		{
			MainController.instance.SetRootScene("Scenes/MainMenuScene");
		}
		Global.Inst.PopupMgr.DestroyPopup(this);
	}

	private void OnContactUsBtnClick(GameObject go)
	{
		ConfigData configData = DataManager.Inst.ConfigData;
		AskPopup askPopup = (AskPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Ask);
		askPopup.SetMessageText(configData.GameHelp);
	}

	private void OnCloseBtnClick (GameObject go)
	{
		// Before closing, the skybox and fog are set from setup data: the configured sky when
		// BGEffectOn is true, the default one otherwise.
		if(DataManager.Inst.ConfigData.BGEffectOn == true)
		{	
			RenderSettings.skybox = DataManager.Inst.PlayerData.setup_data.GetSkybox();	
			RenderSettings.fogColor = DataManager.Inst.PlayerData.setup_data.GetSkyboxFogColor();
		}
		else
		{
			RenderSettings.skybox = DataManager.Inst.PlayerData.setup_data.GeDefaultSkybox();	
			RenderSettings.fogColor = DataManager.Inst.PlayerData.setup_data.GetDefaultSkyboxFogColor();
		}
		
		Global.Inst.PopupMgr.DestroyPopup(this);
	}

	private void OnUnregistBtnClick (GameObject go)
	{
		ConfirmPopup comfirm = (ConfirmPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm);
		comfirm.SetMessageText(CONFIRM_UNREGISTER);
		comfirm.SetDelegate(new ConfirmPopup.ConfirmPopupDelegate(UnregisterConfirmDele));
	}

	private void OnLogoutBtnClick (GameObject go)
	{
		ConfirmPopup comfirm = (ConfirmPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm);
		comfirm.SetMessageText(CONFIRM_LOGOUT);
		comfirm.SetDelegate(new ConfirmPopup.ConfirmPopupDelegate(LogoutConfirmDele));
	}
	#endregion ==================
	
	#region Script Method ====================

	/// <summary>
	/// Fills the labels from the player ID and config version; version 1.2 puts 1.2 into the {0} of
	/// VER_CURR_TEXT.
	/// </summary>
	private void SetUIDatas()
	{
		ConfigData configData = DataManager.Inst.ConfigData;
		m_AppIDText.text = string.Format(APPID_TEXT, DataManager.Inst.PlayerData.ID);
		m_VerCurrText.text = string.Format(VER_CURR_TEXT, configData.CurrVersion);
	}

	private void OnRestoreBtnClick(GameObject go)
	{
		ConfirmPopup comfirm = (ConfirmPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm);
		comfirm.SetMessageText(RESTORE_TEXT);
		comfirm.SetDelegate(new ConfirmPopup.ConfirmPopupDelegate(RestoreConfirmDele));
	}

	/// <summary>
	/// Nothing happens when the purchase manager reports no restore support. Otherwise both receipt
	/// lists are recreated and listeners are added before RestorePurchase, so events raised during
	/// that call are handled.
	/// </summary>
	public void RestoreConfirmDele(bool isYes)
	{
		if(isYes)
		{
			if(IAPManager.instance.purchaseManager.SupportRestorePurchase())
			{
				Global.Inst.LoadingUI.Show(true);
				
				restoreReceipts = new List<PurchaseReceipt>();
				usedReceipts = new List<PurchaseReceipt>();
				
				AddListeners();
				IAPManager.instance.purchaseManager.RestorePurchase();
			}
		}
	}

	/// <summary>
	/// Recreated for each restore. OnRestorePurchaseSuccessful reports that nothing can be restored
	/// only when both lists are empty.
	/// </summary>
	List<PurchaseReceipt> restoreReceipts;
	List<PurchaseReceipt> usedReceipts;
	
	/// <summary>
	/// Each call adds one more subscription to the shared purchase manager events. RemoveListeners
	/// on the ending paths keeps a later restore from running every handler twice.
	/// </summary>
	void AddListeners()
	{
		Debug.Log("SettingPopup AddListeners");

		IAPManager.instance.purchaseManager.purchaseSuccessful += OnPurchaseSuccessful;
		IAPManager.instance.purchaseManager.purchaseFailed += OnPurchaseFailed;
		IAPManager.instance.purchaseManager.purchaseCancelled += OnPurchaseCancelled;
		IAPManager.instance.purchaseManager.restorePurchaseSuccessful += OnRestorePurchaseSuccessful;
		IAPManager.instance.purchaseManager.restorePurchaseFailed += OnRestorePurchaseFailed;
	}
	
	void RemoveListeners()
	{
		Debug.Log("SettingPopup RemoveListeners");

		IAPManager.instance.purchaseManager.purchaseSuccessful -= OnPurchaseSuccessful;
		IAPManager.instance.purchaseManager.purchaseFailed -= OnPurchaseFailed;
		IAPManager.instance.purchaseManager.purchaseCancelled -= OnPurchaseCancelled;
		IAPManager.instance.purchaseManager.restorePurchaseSuccessful -= OnRestorePurchaseSuccessful;
		IAPManager.instance.purchaseManager.restorePurchaseFailed -= OnRestorePurchaseFailed;
	}

	/// <summary>
	/// Maps each of three item IDs to its own penguin description and adds the created item to the
	/// local player. Any other ID adds nothing.
	/// </summary>
	void UnlockRestoredCharacter(int itemID)
	{
		PenguinDescription penguin = null;
		
		if(itemID == 2090)
		{
			penguin = new PororoPenguinDescription(2090);
		}
		else if(itemID == 2091)
		{
			penguin = new PobyPenguinDescription(2091);
		}
		else if(itemID == 2092)
		{
			penguin = new CrongPenguinDescription(2092);
		}

		if(penguin != null)
		{
			MainController.instance.localPlayer.AddItem(penguin.CreateItem());
		}
	}
	
	/// <summary>
	/// On iPhone this does nothing here. On other platforms it hides the overlay and shows an
	/// alert.
	/// </summary>
	void OnPurchaseSuccessful(PurchaseReceipt receipt)
	{
		Debug.LogWarning("SettingPopup OnPurchaseSuccessful");

		if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			Global.Inst.LoadingUI.Show(false);				
			AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
			alert.SetMessageText("테스트 구매에 성공하였습니다.");
		}
	}
	
	/// <summary>
	/// Failure and cancel end the restore the same way: unsubscribe, hide the overlay and show the
	/// restore-failed alert.
	/// </summary>
	void OnPurchaseFailed(string message)
	{
		Debug.Log("SettingPopup OnPurchaseFailed "+message);
		RemoveListeners();
		Global.Inst.LoadingUI.Show(false);

		// 팝업
		AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
		alert.SetMessageText(RESTORE_FAILED_TEXT);
	}

	void OnPurchaseCancelled(string message)
	{
		Debug.Log("SettingPopup OnPurchaseCancelled "+message);
		RemoveListeners();
		Global.Inst.LoadingUI.Show(false);

		// 팝업
		AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
		alert.SetMessageText(RESTORE_FAILED_TEXT);
	}
	
	void OnRestorePurchaseSuccessful()
	{
		Debug.Log("SettingPopup OnRestorePurchaseSuccessful");

		// When both lists are empty, the restore ends with the nothing-to-restore alert. Otherwise
		// the listeners and the overlay are left as they are.
		if(restoreReceipts.Count == 0 && usedReceipts.Count == 0)
		{
			RemoveListeners();			
			Global.Inst.LoadingUI.Show(false);

			AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
			alert.SetMessageText(NOT_EXIST_RESTORE_TEXT);
		}
	}
	
	void OnRestorePurchaseFailed(string message)
	{
		Debug.Log("SettingPopup OnRestorePurchaseFailed "+message);
		RemoveListeners();
		Global.Inst.LoadingUI.Show(false);

		// 팝업
		AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
		alert.SetMessageText(RESTORE_FAILED_TEXT);
	}
	#endregion ==================
}
