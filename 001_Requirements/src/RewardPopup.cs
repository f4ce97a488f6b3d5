using UnityEngine;

/// <summary>
/// 		보상에 의한 멘트 팝업 클래스
/// 개체가 생성될때 팝업에 뿌려질 멘트의 내용은 유형과 개수에 따라 수정하도록 했음
/// 멘트의 뿌려진 팝업 이후, 해당 선물의 종류에 따라 해당 재원의 수가 증가
/// 현재 선물의 종류는 하트, 물고기, 눈꽃이 있으나, 차후 추가를 염두하여 다양한 종류의 선물을 수용할 수 있게 하였음
/// </summary>
public class RewardPopup : PopupBase
{
    #region Delegates

    public delegate void RewardPopupDelegate();

    #endregion
    #region Member Variables

    private const string TEXTURE_RES_PATH = "Textures/Popup/Reward/";

    private RewardPopupDelegate m_RewardCallBack;

    private const string MESSAGE_FORMAT = "보상으로 {0} {1}개를 얻었습니다.";
    private const string MESSAGE_DEFAULT = "보상을 얻었습니다.";

    #region GameObjects

    GameObject m_GUIParent;
    GameObject m_RewardPopup;
    GameObject m_MessageTextObj;
    GameObject m_IconSpriteObj;
    GameObject m_YesBtnObj;
    UIButton m_PopupParentBtn;				// 팝업이 떠있을 때 배경을 누르지 못하게 잡아둠

    #endregion
    #region Components
	
	UILabel m_MessageText;
	UISprite m_IconSprite;

    #endregion
    #region Texture Objects

    Texture2D m_IconTexture;

    #endregion
    #region Data
    string m_MessageString;
    RewardGiftType m_RewardGiftType;
    int m_RewardGiftCount;
    #endregion

    #endregion

    #region Methods

    #region PopupBase Members

    public override void LoadPopup()
    {
        FindGameObjects();
        LoadTextures();
    }

    public override void LateLoadPopup()
    {
        InitUIControls();
    }

    public override void DestroyPopup()
    {
        if (m_RewardCallBack != null)
        {
            m_RewardCallBack();
            m_RewardCallBack = null;
        }

		Object.Destroy(m_RewardPopup);
    }

    #endregion

    #region Event Handler

    /// <summary>
    /// 팝업 콜백 함수 세트
    /// </summary>
    /// <param name="dele">팝업 스크립트 객체의 콜백 함수</param>
    public void SetDelegate( RewardPopupDelegate dele )
    {
        m_RewardCallBack = dele;
    }

    /// <summary>
    /// 팝업 콜백 함수 추가
    /// </summary>
    /// <param name="dele">팝업 스크립트 객체의 콜백 함수</param>
    public void AddDelegate( RewardPopupDelegate dele )
    {
        m_RewardCallBack += dele;
    }	// AddDelegate()
    #endregion
    #region UI
    public string MessageText { set { m_MessageString = value; } }
    public RewardGiftType GiftType { set { m_RewardGiftType = value; } }
    public int GiftCount { set { m_RewardGiftCount = value; } }

    public void Close()
    {
        Global.Inst.PopupMgr.DestroyPopup(this);
    }
    #endregion
    #region Methods

    /// <summary>
    /// GameObjects를 찾아 host 변수에 설정
    /// </summary>
    void FindGameObjects()
    {
        m_GUIParent = Global.Inst.GUIParentObj;

        m_RewardPopup = Object.Instantiate(Resources.Load("Popup/RewardPopup")) as GameObject;
        m_RewardPopup.transform.parent = m_GUIParent.transform;
        m_RewardPopup.transform.localPosition = new Vector3(0f, 0f, -600f);

        m_MessageTextObj = m_RewardPopup.transform.FindChild("Text").gameObject;
        m_IconSpriteObj = m_RewardPopup.transform.FindChild("IconSprite").gameObject;
        m_YesBtnObj = m_RewardPopup.transform.FindChild("BtnYes").gameObject;
    }

    private void LoadTextures()
    {
        // 보상 종류에 대한 텍스쳐 설정
        m_IconTexture = Resources.Load(TEXTURE_RES_PATH + m_RewardGiftType.ToString()) as Texture2D;
    }

    /// <summary>
    /// UI 초기화
    /// </summary>
    void InitUIControls()
    {
        UIEventListener.Get( m_YesBtnObj ).onClick += OnYesBtnClick;

        m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
        m_IconSprite = m_IconSpriteObj.GetComponent<UISprite>();

        if( m_IconTexture == null )
        {
            m_IconSpriteObj.SetActive(false);
        }

        ProcessRewardLogic();
    }

	void OnYesBtnClick(GameObject go)
	{
		Global.Inst.PopupMgr.DestroyPopup(this);
	}

    /// <summary>
    /// 가져온 멘트와 수치에 따라 해당 재원의 수를 수정함
    /// 물고기와 눈꽃의 경우 Data에 기록된 user_data의 수를 수정함. 추후 저장 재원의 종류 추가를 위해 Data단을 수정할 필요가 있을 수 있음
    /// </summary>
    void ProcessRewardLogic()
    {
        // 보상 데이터객체의 ID(타입)와 값(개수)에 따라 다음 로직을 수행
        // 다음은 서버 과정의 일부이므로, 기획상과 다를 수 있기에, 주의가 요망
        string giftString = string.Empty;
        switch (m_RewardGiftType)
        {
        case RewardGiftType.Snow:
            giftString = string.Format(MESSAGE_FORMAT, "눈꽃", m_RewardGiftCount);
            DataManager.Inst.PlayerData.user_data.coin += m_RewardGiftCount;
            break;
        case RewardGiftType.Fish:
            giftString = string.Format(MESSAGE_FORMAT, "물고기", m_RewardGiftCount);
            DataManager.Inst.PlayerData.user_data.gold += m_RewardGiftCount;
            break;
        case RewardGiftType.Heart:
            giftString = string.Format(MESSAGE_FORMAT, "하트", m_RewardGiftCount);
            DataManager.Inst.PlayerData.user_data.heart += m_RewardGiftCount;
            break;
        default:
            giftString = MESSAGE_DEFAULT;
            break;
        }

        m_MessageText.text = m_MessageString + "\n" + giftString;
    }
    #endregion
    #endregion
}
