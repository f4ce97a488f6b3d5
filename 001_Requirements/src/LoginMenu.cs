/*
 * Runs the login screen's startup. Start fades the camera in, hides the global loading UI,
 * initializes the Kakao SDK, finds the buttons, tip label and loading sprite under this transform,
 * and hooks up the click handlers. It then shows either the provision popup or starts network
 * loading, which begins with a version check. Kakao login passes control to KakaoLoginCallBack.
 * Guest login never contacts the server: it builds local player data and switches to the main game
 * scene. ActivateKakaoButton switches the screen between the login buttons and the loading sprite
 * with a random tip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class LoginMenu : MenuBase
{
    //로딩시 보낼 메세지
    private const string MSG_VERSION_CHECK = "게임 버전 체크 중...";
	private const string MSG_KAKAO_LOGIN = "카카오톡에 로그인 중...";
	private const string MSG_KAKAO_MYINFO = "카카오톡에서 내 정보를 받는 중...";
	private const string MSG_KAKAO_FRINFO = "카카오톡에서 친구 정보를 받는 중...";
	private const string MSG_SERVER_LOGIN = "서버에 로그인 중...";
	private const string MSG_RANKING_DATA = "서버에서 랭킹 정보를 받는 중...";
	private const string MSG_GAME_DATA    = "서버에서 게임 정보를 받는 중...";
    //패널티
    private string unregisterRemainMsg = string.Empty;

	//Data
	private GameObject	m_KakaoLoginBtnObj = null;
	public	GameObject	m_KakaoGuestLoginBtn = null;
	public	GameObject	m_KakaoLoginBtn = null;

	public	UILabel			m_LoadingTextCtrl = null;
	private LoadingType		m_CurrLoadingType = LoadingType.None;
	private bool			m_IsReloadMyInfo = false;

	private	long			m_LastLogoutTime = 0L;

	private const			string QUITGAME_MESSAGE = "게임을 종료하시겠습니까?";		///< 게임 종료 메시지
	private string			m_MarketURL = string.Empty;		///< 마켓 URL

    /// <summary>
	/// 안내 문구 출력
    /// 캐릭터/맵 등등에 관련된 안내내용
    /// </summary>
    private GameObject      GameTip = null;
    private UILabel         GameTipText = null;
    private GameObject      loadingUI = null;
    private bool            isVersionChecking = false;
    private bool            isShowNotice = false;
    private int             unregisterRemainTime = 0;

    private List<GooglePurchase>    unconsumedPurchases = null;

    private void Start()
    {
        Utils.CameraUtils.FadeCamera(0.25f);
        Global.Inst.LoadingUI.Show(false);

        NorrodorKakao.Init(true, "YOUR_KAKAO_APP_ID", "YOUR_KAKAO_APP_SECRET", "kakaoYOUR_KAKAO_APP_ID://exec", "test.kakao.auth.pref.key");

		// Each FindChild path must match the child hierarchy exactly, because reading .gameObject
		// or GetComponent on a missing child throws a NullReferenceException.
		m_KakaoLoginBtn = transform.FindChild("Button_login").gameObject;
        m_KakaoGuestLoginBtn = transform.FindChild("Button_GuestLogin").gameObject;

        GameTip = transform.FindChild("GameTip").gameObject;
        GameTipText = transform.FindChild("GameTip/Label").GetComponent<UILabel>();

        loadingUI = transform.FindChild("SpriteLoading").gameObject;

        UIEventListener.Get(m_KakaoLoginBtn).onClick += OnKakaoLoginBtnClick;
        UIEventListener.Get(m_KakaoGuestLoginBtn).onClick += OnKakaoGuestLoginBtnClick;
        // Login buttons are hidden before either branch, so they stay hidden while the provision
        // popup or the version check is pending.
        ActivateKakaoButton(false);

        // ShowProvision is cleared only when the player agrees in ProvisionPopupCallBack, so the
        // popup returns at every start until then.
        if (DataManager.Inst.ConfigData.ShowProvision)
            ShowProvisionPopup();
        else
            StartNetworkLoading();
    }

    public void IapInitialize(string androidAppPublicKey)
    {
        GoogleIAB.init( androidAppPublicKey);
    }
    //---
    /** @brief 카카오 버튼 제어
	 @param isShow 버튼 활성화 여부
    */
    private void ActivateKakaoButton(bool isShow)
    {
        //보이면 메세지 초기화
        if (isShow)
        {
            m_LoadingTextCtrl.text = string.Empty;
            GameTip.SetActive(false);
            loadingUI.SetActive(false);
        }
        //안보이면 재 로그인 중
        else
        {
            loadingUI.SetActive(true);
            GameTip.SetActive(true);
            // The int overload of Random.Range excludes its maximum, so the index runs from 0 to
            // Length-1. For example, with 5 tips the index is 0 to 4. The tipmsg array must not be
            // empty.
            GameTipText.text = DataManager.Inst.tipmsg[UnityEngine.Random.Range(0, DataManager.Inst.tipmsg.Length)];
        }

        m_KakaoLoginBtn.SetActive(isShow);

        // The guest button is shown only on iPhone. On other platforms it stays hidden whatever
        // isShow is.
        if (Global.Inst.IsIPhone())
        {
            m_KakaoGuestLoginBtn.SetActive(isShow);
        }
        else
        {
            m_KakaoGuestLoginBtn.SetActive(false);
        }
    }

	//---
	/** @brief 카카오 로그인 버튼 선택 핸들러
	 @param go		처리 대상 게임 오브젝트
    */
	public void OnKakaoLoginBtnClick(GameObject go)
	{
		//로딩 UI 출력
		SetLoadingStatus(LoadingType.KakaoLogin);
		m_LoadingTextCtrl.text = string.Empty;
        // Clears any guest flag left by an earlier guest click before the Kakao login starts.
        MainController.instance.isGuestLogin = false;

        NorrodorKakao.KakaoLogin(KakaoLoginCallBack);
    }

    //---
    /** @brief 카카오 게스트 로그인 버튼 선택 핸들러
	 @param go		처리 대상 게임 오브젝트
    */
    public void OnKakaoGuestLoginBtnClick(GameObject go)
    {
        MainController.instance.isGuestLogin = true;
        // Only the first guest login resets user data and items, clears descriptions, reloads
        // XMLs, registers penguins and powerups, and creates a default local player. Later guest
        // logins reuse what is already loaded.
        if (DataManager.Inst.PlayerData.guestLoginCount == 0)
        {
            DataManager.Inst.PlayerData.user_data = new user_data();
            DataManager.Inst.PlayerData.user_item = new user_item();
            DescriptionDatabase.descriptions.Clear();
            MainController.instance.LoadAllXmls();
            PenguinDatabase.RegisterPenguins();
            PowerupGenerator.RegisterPowerups();

            MainController.instance.localPlayer = LocalPlayer.CreateDefaultPlayer();       
        }
   
        // The count is incremented after the check, so the reset branch runs only while the count
        // is still 0.
        DataManager.Inst.PlayerData.guestLoginCount++;
        MainController.instance.SetRootScene("Scenes/MainGame");
    }

    public void ShowProvisionPopup()
    {
        // The as cast yields null if the popup is not a ProvisionPopup, and the next line would
        // then throw.
        ProvisionPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Provision) as ProvisionPopup;
        popup.SetProvisionDelegate(ProvisionPopupCallBack);
    }

    public void ProvisionPopupCallBack(bool agree)
    {
        if (agree)
        {
            DataManager.Inst.ConfigData.ShowProvision = false;
            StartNetworkLoading();
        }            
        else
        {
            // Declining the provision fades the camera out and quits the game instead of loading.
            Utils.CameraUtils.FadeCameraQuit(0.1f);
        }
            
    }

    public void StartNetworkLoading()
    {
        //버젼 체크부터 시작
        SetLoadingStatus(LoadingType.VersionCheck);
        // Loading continues in VersionCheckCallBack once the network manager reports the version
        // check result.
        Global.Inst.NetworkMgr.VersionCheck(new VersionCheckCallBack(VersionCheckCallBack));
    }
}													// end of class LoginMenu
