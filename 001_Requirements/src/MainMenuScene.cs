/*
 * Runs the main menu scene: it connects the menu's buttons, badges and rank lists to the shared
 * managers and shows one-time popups when the scene opens. Start must call FindGameObjects before
 * InitSceneUI, because InitSceneUI attaches click handlers to the buttons that FindGameObjects
 * looks up. SetListUI then requests the message count (or reuses the cached one) and starts a
 * coroutine that fills the rank lists. Server requests answer through callbacks that update badge
 * counts or show an error alert. OnDestroy removes the timer delegates that Start gave to the
 * heart and score managers.
 */
using UnityEngine;
using System;
using System.Collections;

public class MainMenuScene : MonoBehaviour {
	private const string MSG_CONFIRM_RELOAD = "다시 시도 하시겠습니까?";
	private const string FIRST_LOGIN_MESSAGE = "오늘 처음으로 접속하셨어요!";
	private const string RANK_RESET_MESSAGE = "점수 및 순위를 갱신중입니다.\n약 1분 후 다시 접속해 주세요.";

	private const int RANK_TEX_COUNT = 4;
	private const int LEVEL_TEX_COUNT = 11;
	private const int CROWN_TEX_COUNT = 3;

	private const int MESSAGE_COUNT_REFRESH_TIME = 120;

	public static bool adShown = false;

	public GameObject normalButtonGroup;
	public GameObject gameCenterButtonGroup;

	public GameObject mainmenuUIEntry;


	/// <summary>
	/// Holds the last type passed to SetRankList. The coroutine sets friend first and then best, so
	/// it ends as best when top rank is enabled.
	/// </summary>
	private RankType m_CurrRankListType;

	public GameObject m_TimeTextUIObj;
	public GameObject m_MsgCountUIObj;
	public GameObject m_ClaimedCountUIObj;

	/// <summary>
	/// Both badge components are added at runtime in InitSceneUI and stay null until it runs.
	/// </summary>
	private MessageCountUI m_MsgCountUI;
	private ClaimedCountUI m_ClaimedCountUI;

	public GameObject m_myInfoObj;
	
	/// <summary>
	/// Filled by child path in FindGameObjects, not assigned in the inspector.
	/// </summary>
	private GameObject m_HeartShopBtnUIObj;
	private GameObject m_FriendInviteBtnUIObj;	
	private GameObject m_FriendMessageBtnUIObj;
	private GameObject m_ObjectivesBtnUIObj;
	private GameObject m_SettingsBtnUIObj;

	public FriendListUI m_FriendListUI;	
	public BestRankListUI m_BestRankListUI;

	private GameObject penguin;

    public HeartBalanceLabel heartBalanceLabel;
    public ScoreResetBalanceLabel scoreResetBalanceLabel;
    public GameObject RankTapToggleButton;

	/// <summary>
	/// Set when the message-list callback opens the popup, and cleared when the error alert for
	/// that request is closed.
	/// </summary>
	private MessagePopup m_messagePopup = null;
	private InvitePopup tempInvitePopup;

	public LoadingUI loadingUI;

	public GameObject m_toggleButtonObj;

	void Awake(){

	}

	// Use this for initialization
	void Start () {
		// The skybox and fog colour are replaced only when the setup data asks for it; otherwise
		// the scene keeps its own sky.
		if(DataManager.Inst.PlayerData.setup_data.ChangeSkybox() == true){
			RenderSettings.skybox = DataManager.Inst.PlayerData.setup_data.GetSkybox();
			RenderSettings.fogColor = DataManager.Inst.PlayerData.setup_data.GetSkyboxFogColor();
		}

		Global.Inst.isCheckEndOfferCon = false;

		Utils.CameraUtils.FadeCamera(0.25f);

		FindGameObjects();
		InitSceneUI();
		SetListUI();

		// Each login flag is reset as soon as it is read, so entering this scene again in the same
		// session does not show its popup a second time.
		if(DataManager.Inst.PlayerData.login_data.login_today_first == 1){
            Debug.LogWarning(" login_today_first@!! ");
			DataManager.Inst.PlayerData.login_data.login_today_first = 0;
			Global.Inst.PopupMgr.ShowPopup(PopupType.DailyReward);
		}

		if(DataManager.Inst.PlayerData.login_notice_message != string.Empty){
			AlertPopup alertPopup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			alertPopup.SetMessageText(DataManager.Inst.PlayerData.login_notice_message);
			DataManager.Inst.PlayerData.login_notice_message = string.Empty;
		}

		// These delegates point at this scene's labels. OnDestroy clears them so the managers stop
		// calling into a destroyed scene.
		Global.Inst.HeartGenMgr.SetRemainTimeDelegate(HeartGenRemainTimeDele);
		Global.Inst.ScoreResetMgr.SetRemainTimeDelegate(ScoreRemainTimeDele);


		if(DataManager.Inst.PlayerData.ReviewText != string.Empty){
			ConfirmPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
			popup.SetMessageText(DataManager.Inst.PlayerData.ReviewText);
			popup.SetDelegate(ReviweConfirmDele);
			DataManager.Inst.PlayerData.ReviewText = string.Empty;
		}

		// The offer plugin is registered only on a device, and only when the notice data enables
		// it.
		if(!Application.isEditor){
			if(DataManager.Inst.Notice.UseNorrodor){
				NorrodorUnityPlugin.RegisterCallbackHandler("MainMenuScene");
				NorrodorUnityPlugin.SetUserID(DataManager.Inst.PlayerData.ID);
			}
		}

		// The offer icon is shown at once when there is no rank reset. Otherwise LastRankPopupDele
		// shows it after the last-rank popup is destroyed, so the two never appear together.
		if(DataManager.Inst.PlayerData.login_data.tour_reset == 1){
			LastRankPopup lastRankPopup = Global.Inst.PopupMgr.ShowPopup(PopupType.LastRank) as LastRankPopup;
			lastRankPopup.AddDestroyDelegate(LastRankPopupDele);
			DataManager.Inst.PlayerData.login_data.tour_reset = 0;
		}
		else{
			if(!Application.isEditor){
				if(DataManager.Inst.Notice.UseNorrodor){
					Global.Inst.IsShowOfferCon = true;
					NorrodorUnityPlugin.ShowOfferConWithOptions(50, 36, (int)NorrodorOfferConSize.OFFER_ICON_NORMAL, (int)NorrodorOfferConUnit.COMPLEX_UNIT_DIP, (int)NorrodorOfferConAlign.ICON_ALIGN_LEFT_BOTTOM);
				}			
			}
		}
	}

	public void LastRankPopupDele(){

		if(!Application.isEditor){
			if(DataManager.Inst.Notice.UseNorrodor){
				Global.Inst.IsShowOfferCon = true;
				NorrodorUnityPlugin.ShowOfferConWithOptions(50, 36, (int)NorrodorOfferConSize.OFFER_ICON_NORMAL, (int)NorrodorOfferConUnit.COMPLEX_UNIT_DIP, (int)NorrodorOfferConAlign.ICON_ALIGN_LEFT_BOTTOM);
			}			
		}

	}

	public void UpdateCurrencyToUnity()
	{
		Debug.Log("UpdateCurrencyToUnity called...");
	}

	/// <summary>
	/// The flag is true when the user confirms the popup. Only then is the review reported to the
	/// server; declining does nothing.
	/// </summary>
	private void ReviweConfirmDele(bool reload){
		if(reload == true){
			Global.Inst.NetworkMgr.DidReview(DataManager.Inst.PlayerData.ID, DidReviewCallBack);
			Debug.Log("ReviweConfirmDele");
		}else{

		}
	}

	/// <summary>
	/// A result code of 0 means success, and only then is the review URL opened.
	/// </summary>
	private void DidReviewCallBack(DidReviewCBData cbData){
		if(cbData.Result.Code == 0){
			Global.Inst.GoURL(DataManager.Inst.PlayerData.ReviewURL);		
			Debug.Log("DidReviewCallBack SUCCESS");
		}else{
			Debug.Log("DidReviewCallBack FAIL");
		}
	}

	/// <summary>
	/// The loading indicator is turned on here. The callback hides it only on the error path.
	/// </summary>
	public void ShowMessagePopup(GameObject go)
	{
		Global.Inst.LoadingUI.Show(true);

		Global.Inst.NetworkMgr.GiftMessageList(DataManager.Inst.PlayerData, GiftMessageListCallBack);
	} 

	/// <summary>
	/// The popup opens before the result is checked. On an error, the alert appears over it, and
	/// closing the alert destroys the popup through ProcessErrorMessageDele.
	/// </summary>
	public void GiftMessageListCallBack(GiftMessageListCBData cbData){	
		m_messagePopup = Global.Inst.PopupMgr.ShowPopup(PopupType.Message) as MessagePopup;
		m_messagePopup.SetMsgRecvDelegate(MessageReceiveDele);

		if(cbData.Result.Code == 0){
			m_MsgCountUI.Count = DataManager.Inst.PlayerData.GiftMessageCount;
		}else{
			Global.Inst.LoadingUI.Show(false);
			Debug.Log("message error");
			ProcessErrorMessage(cbData.Result.Message);
		}
	}

	public void ShowInvitePopup(GameObject go)
	{
		Global.Inst.LoadingUI.Show(true);
		tempInvitePopup = Global.Inst.PopupMgr.ShowPopup(PopupType.Invite) as InvitePopup;
	}

	public void ShowHeartBuyPopup(GameObject go){
		Global.Inst.PopupMgr.ShowPopup(PopupType.HeartShop);
	}

	public void ShowAchievementPopup(GameObject go)
	{
		AchievementPopup achievmentPopup = Global.Inst.PopupMgr.ShowPopup(PopupType.AchievementPopup) as AchievementPopup;
		achievmentPopup.SetDestroyDelegate(AchievementPopupDele);
	}

	/// <summary>
	/// Runs when the achievement popup closes, so the badge reflects rewards claimed inside it.
	/// </summary>
	private void AchievementPopupDele(){
		m_ClaimedCountUI.Count = MainController.instance.achievementManager.RefreshCompleteClaimedCount();
	}

	public void ShowSettingPopup(GameObject go){
		SettingPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Setting) as SettingPopup;
		popup.SetDelegate(SettingPopupDele);
	}

	/// <summary>
	/// On logout, the config data is reset, preselected powerups are cleared (only if a MainGame
	/// instance exists), achievement data and owned items are cleared for a loaded local player,
	/// and the login scene is loaded.
	/// </summary>
	public void SettingPopupDele(bool isKakaoLogout, bool isKakaoUnregist){
		Global.Inst.LoadingUI.Show(false);

		if(isKakaoLogout == true){
			Debug.Log("isKakaoLogout");
			DataManager.Inst.ConfigData.ShowProvision = true;
			DataManager.Inst.ConfigData.UnregisterAll();

			// remove preselected powerups
			if( MainGame.instance != null ) {
				MainGame.preselectedPowerups.Clear();
			}
			
			if(MainController.instance.localPlayer != null){
				MainController.instance.SetAchievementData(false);
				MainController.instance.localPlayer.ownedItems.Clear();
			}

			MainController.instance.SetRootScene("scenes/LoginScene");			
		}

		if(isKakaoUnregist == true){

		}
	}

	/// <summary>
	/// Each button is found by its child path under its group. If a path no longer matches,
	/// FindChild returns null and reading .gameObject throws.
	/// </summary>
	private void FindGameObjects(){
		m_HeartShopBtnUIObj = mainmenuUIEntry.transform.FindChild("HeartMenu/HeartBuyButton").gameObject;
		m_FriendInviteBtnUIObj = normalButtonGroup.transform.FindChild("FriendInviteButton").gameObject;
		m_FriendMessageBtnUIObj = normalButtonGroup.transform.FindChild("FriendMessageButton").gameObject;
		m_ObjectivesBtnUIObj = normalButtonGroup.transform.FindChild("ObjectivesButton").gameObject;
		m_SettingsBtnUIObj = normalButtonGroup.transform.FindChild("SettingsButton").gameObject;
	}

	private void InitSceneUI(){
		m_MsgCountUI = m_MsgCountUIObj.AddComponent<MessageCountUI>();
		m_MsgCountUI.m_FriendScene = this;

		m_ClaimedCountUI = m_ClaimedCountUIObj.AddComponent<ClaimedCountUI>();
		m_ClaimedCountUI.m_FriendScene = this;
		m_ClaimedCountUI.Count = MainController.instance.achievementManager.RefreshCompleteClaimedCount();

		UIEventListener.Get(m_FriendMessageBtnUIObj).onClick += ShowMessagePopup;
		UIEventListener.Get(m_FriendInviteBtnUIObj).onClick += ShowInvitePopup;
		UIEventListener.Get(m_HeartShopBtnUIObj).onClick += ShowHeartBuyPopup;
		UIEventListener.Get(m_SettingsBtnUIObj).onClick += ShowSettingPopup;
		UIEventListener.Get(m_ObjectivesBtnUIObj).onClick += ShowAchievementPopup;

        // When top rank is disabled, the toggle's graphics are hidden and its collider is turned
        // off, so it can no longer be tapped.
        if(DataManager.Inst.PlayerData.setup_data.top_rank_enabled > 0){
            RankTapToggleButton.transform.FindChild("Background").gameObject.SetActive(true);
            RankTapToggleButton.transform.FindChild("Checkmark").gameObject.SetActive(true);
            RankTapToggleButton.collider.enabled = true; 
        }
        else{
            RankTapToggleButton.transform.FindChild("Background").gameObject.SetActive(false);
            RankTapToggleButton.transform.FindChild("Checkmark").gameObject.SetActive(false);
            RankTapToggleButton.collider.enabled = false;
        }
	}

	public void SetListUI()
	{
		//message count
		if((DataManager.Inst.PlayerData.m_StartMessageCountRequestTime - System.DateTime.Now).TotalSeconds <= 0){
			Global.Inst.NetworkMgr.MessageNew_count(DataManager.Inst.PlayerData.ID, MessageNewCountCallBack);
			// The next request time is set right away, before the callback arrives. A failed
			// request therefore still waits the full interval.
			DataManager.Inst.PlayerData.m_StartMessageCountRequestTime = System.DateTime.Now.AddSeconds(DataManager.Inst.PlayerData.setup_data.m_message_count_interval);
		}
		else{
			m_MsgCountUI.Count = DataManager.Inst.PlayerData.GiftMessageCount;
		}

		StartCoroutine(SetFriendScoreListUI());
	}

	/// <summary>
	/// Yielding to the end of a frame before each list spreads the two Init calls over separate
	/// frames. The best list is built only when top rank is enabled.
	/// </summary>
	private IEnumerator SetFriendScoreListUI(){
		yield return new WaitForEndOfFrame();

		SetRankList(RankType.friend);

		yield return new WaitForEndOfFrame();
		if(DataManager.Inst.PlayerData.setup_data.top_rank_enabled > 0){
			SetRankList(RankType.best);
		}
	}

	public void MessageNewCountCallBack(MessageNew_countCBData cbData){	

		// The badge changes only on success; after a failure it keeps its previous count.
		if(cbData.Result.Code == 0){
			m_MsgCountUI.Count = DataManager.Inst.PlayerData.GiftMessageCount;
		}

	}

	private void ProcessErrorMessage(string errorMsg){
		AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		popup.SetMessageText(errorMsg);
		popup.SetDelegate(ProcessErrorMessageDele);
	}

	/// <summary>
	/// Runs when the error alert is closed. It destroys the message popup opened by the failed
	/// request, if one is still open.
	/// </summary>
	private void ProcessErrorMessageDele(){
		if(m_messagePopup != null){
			Global.Inst.PopupMgr.DestroyPopup(m_messagePopup);
			m_messagePopup = null;
		}
	}


	public void HeartGenRemainTimeDele(float remainTime){
		heartBalanceLabel.UpdateHeartTimeUI(remainTime);
	}

	public void ScoreRemainTimeDele(float remainTime){
		// The score label receives whole seconds; the cast drops the fraction, so 59.9 shows as
		// 59.
		scoreResetBalanceLabel.UpdateTimeText((int)remainTime);
	}

	public void HeartGenDele(){
	}

	public void InviteRewardDele(){
	}

	public void MessageReceiveDele(){
		m_MsgCountUI.Count = DataManager.Inst.PlayerData.GiftMessageCount;
	}

	public void MessagePopupDele(){

	}

	/// <summary>
	/// The type is stored even when it matches neither branch. In that case no list is initialized.
	/// </summary>
	public void SetRankList(RankType type){
		m_CurrRankListType = type;

		if(type == RankType.best){
			m_BestRankListUI.Init();
		}else if(type == RankType.friend){
			m_FriendListUI.Init();
		}
	}

	/// <summary>
	/// The list components, the friend images and the manager delegates are released here, so the
	/// managers do not keep references into this scene after it unloads.
	/// </summary>
	void OnDestroy(){
		Destroy (m_FriendListUI);
		Destroy (m_BestRankListUI);	

		DataManager.Inst.PlayerData.DestroyFriendImages();

		Global.Inst.HeartGenMgr.ClearRemainTimeDelegate();
		Global.Inst.HeartGenMgr.ClearHeartGenDelegate();

		Global.Inst.ScoreResetMgr.ClearRemainTimeDelegate();
	}

	void OnApplicationPause(bool pause){

		// pause is false when the app resumes. A pending review reward is announced once and its
		// flag is cleared before the alert opens.
		if(pause != true){
			if(DataManager.Inst.PlayerData.ReviewRewarded == true){
				DataManager.Inst.PlayerData.ReviewRewarded = false;
				AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
				popup.SetMessageText(DataManager.Inst.PlayerData.ReviewRewardText);
			}
		}
	}
}
