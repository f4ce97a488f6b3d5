using UnityEngine;

/// <summary>
/// 이용약관 팝업 클래스
/// </summary>
public class ProvisionPopup : PopupBase
{
    #region Delegates

    public delegate void ProvisionPopupDelegate (bool agree);

    #endregion
    #region Member Variables

    private ProvisionPopupDelegate m_ProvisionCallBack;

    private const string CONFIRM_MESSAGE = "이용 약관에 동의해야 게임이용이 가능합니다.";

    private int clickCount = 0;

    #region GameObjects

    GameObject m_GUIParent;
    GameObject m_ProvisionPopup;
    GameObject m_ListCtrlObj;
    GameObject m_ListItemObj;
    GameObject m_ListScrollObj;
    GameObject m_TermsBtnObj;
    GameObject m_PrivacyBtnObj;
    GameObject m_CloseBtnObj;
    UIButton m_PopupParentBtn;				// 팝업이 떠있을 때 배경을 누르지 못하게 잡아둠
    UISlider m_Slider;

    #endregion

    #endregion

    #region Methods

    #region PopupBase Members

    public override void LoadPopup()
    {
        FindGameObjects();
    }

    public override void LateLoadPopup()
    {
        InitUIControls();
        base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        if (m_ProvisionCallBack != null)
        {
            m_ProvisionCallBack(false);
            m_ProvisionCallBack = null;
        }

        Object.Destroy(m_ProvisionPopup);
    }

    #endregion

    #region Event Handler

    /// <summary>
    /// 팝업 콜백 함수 세트
    /// </summary>
    /// <param name="dele">팝업 스크립트 객체의 콜백 함수</param>
    public void SetProvisionDelegate( ProvisionPopupDelegate dele )
    {
        m_ProvisionCallBack = dele;
    }

    /// <summary>
    /// 팝업 콜백 함수 추가
    /// </summary>
    /// <param name="dele">팝업 스크립트 객체의 콜백 함수</param>
    public void AddProvisionDelegate( ProvisionPopupDelegate dele )
    {
        m_ProvisionCallBack += dele;
    }

    #endregion

    #region Methods

    /// <summary>
    /// GameObjects를 찾아 host 변수에 설정
    /// </summary>
    void FindGameObjects()
    {
        m_GUIParent = Global.Inst.GUIParentObj;
        m_ProvisionPopup = Object.Instantiate(Resources.Load("Popup/ProvisionPopup")) as GameObject;
        m_ProvisionPopup.transform.parent = m_GUIParent.transform;
		m_ProvisionPopup.transform.localScale = new Vector3(1f,1f,1f);
		m_ProvisionPopup.transform.localPosition = new Vector3(0f, 0f, -1f);

        m_TermsBtnObj = m_ProvisionPopup.transform.FindChild("TextTerms/BtnTerms").gameObject;
        m_PrivacyBtnObj = m_ProvisionPopup.transform.FindChild("TextPrivacy/BtnPrivacy").gameObject;
        m_CloseBtnObj = m_ProvisionPopup.transform.FindChild("BtnClose").gameObject;
    }

    /// <summary>
    /// UI 초기화
    /// </summary>
    void InitUIControls()
    {
    	UIEventListener.Get( m_TermsBtnObj ).onClick += OnYesBtnClick;    	
        UIEventListener.Get( m_PrivacyBtnObj ).onClick += OnYesBtnClick;
        UIEventListener.Get( m_CloseBtnObj ).onClick += OnNoBtnClick;
    }

    /// <summary>
    /// 약관 동의 버튼을 눌렀을 때의 핸들러
    /// </summary>
    /// <param name="go"></param>
    void OnYesBtnClick(GameObject go)
    {
        go.collider.enabled = false;
        go.transform.FindChild("check").GetComponent<UISprite>().spriteName = "Login_toggle_check";
        
        clickCount++;

        if (clickCount == 2)
        {
            if (m_ProvisionCallBack != null)
            {
                m_ProvisionCallBack(true);
                m_ProvisionCallBack = null;
            }

            Global.Inst.PopupMgr.DestroyPopup(this);
        }
    }

    /// <summary>
    /// 팝업의 닫기 버튼을 눌렀을 때의 핸들러
    /// </summary>
    /// <param name="go"></param>
    void OnNoBtnClick(GameObject go)
    {
		Object.Destroy(m_ProvisionPopup);
        Utils.CameraUtils.FadeCameraQuit(0.1f);
    }
    #endregion
    #endregion
}
