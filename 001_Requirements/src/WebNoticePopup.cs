/*
 * Shows a notice popup built from the WebNoticePopup prefab and set up from
 * DataManager.Inst.Notice. LoadPopup finds the child objects and wires the buttons. When the
 * notice result code equals OLD_VERSION it chooses an update layout, otherwise a normal notice
 * layout. LateLoadPopup then applies the public message fields, so callers set them before that
 * call. DestroyPopup first fires the destroy callback, then passes false to the confirm callback,
 * then runs the alert callback, and finally destroys the prefab instance.
 */
using UnityEngine;
using System;

/// <summary>
/// 공지사항 팝업 클래스
/// </summary>
public class WebNoticePopup : PopupBase
{
    #region Delegates

    public delegate void ConfirmPopupDelegate (bool isYes);

    public delegate void AlertPopupDelegate();

    public delegate void DestroyDelegate();
    #endregion
    #region Member Variables

    /// <summary>
    /// The confirm and alert callbacks are nulled after they are invoked, so each fires at most
    /// once. DestroyPopup invokes the destroy callback but never clears it.
    /// </summary>
    protected ConfirmPopupDelegate 	m_ConfirmCallBack;
    protected AlertPopupDelegate 	m_AlertCallBack;
    protected DestroyDelegate 		m_DestroyCallBack;

    #region Data

    /// <summary>
    /// Read by SetUIDatas during LateLoadPopup. Null means there is no text message.
    /// </summary>
    public string m_NoticeMessage;   	// 텍스트 형식의 공지사항 메시지
    public string m_NoticeImgUrl;    	// 이미지 형식의 공지 URL
    /// <summary>
    /// Opened through Global.Inst.GoURL when the second button is clicked.
    /// </summary>
    public string m_BannerButtonURL; 	// 이미지에 붙일 URL

    #endregion

    #region GameObjects

    GameObject m_GUIParent;
    GameObject m_NoticePopup;
    GameObject m_ImageNoticeObj;
    GameObject m_NoticeTextObj;
    GameObject m_TextNoticeObj;
    GameObject m_BannerBtnObj;
    GameObject m_BannerImageObj;

    GameObject m_BtnAObj;
    GameObject m_BtnBObj;
    GameObject m_TitleObj;

    UISprite m_Title;
    UILabel m_BtnAText;
    UILabel m_BtnBText;
    UIButton m_PopupParentBtn;				// 팝업이 떠있을 때 배경을 누르지 못하게 잡아둠

    UILabel m_NoticeText;

    /// <summary>
    /// These setters dereference labels found in FindGameObjects, so they work only after
    /// LoadPopup. Assigning an empty string hides the matching button.
    /// </summary>
    public string m_BtnTitleA { set { m_BtnAText.text = value; if( m_BtnAText.text == string.Empty ) m_BtnAObj.SetActive(false); } }
    public string m_BtnTitleB { set { m_BtnBText.text = value; if( m_BtnBText.text == string.Empty ) m_BtnBObj.SetActive(false); } }

    #endregion

    #endregion

    #region Methods

    #region Unity

    void Awake()
    {
    }

    #endregion

    #region PopupBase Members

    public override void LoadPopup()
    {
        FindGameObjects();
        // Order matters: InitUIControls reads the title and button objects that FindGameObjects
        // assigns.
        InitUIControls();
    }

    public override void LateLoadPopup()
    {
        SetUIDatas();
    }

	public virtual void AddDestroyDelegate( DestroyDelegate callBack )
	{
		m_DestroyCallBack += callBack;
	}	// AddDestroyDelegate()

    public virtual void SetDestroyDelegate( DestroyDelegate callBack )
    {
        m_DestroyCallBack = callBack;
    }	// SetDestroyDelegate()

    public void SetDelegate( AlertPopupDelegate dele )
    {
        m_AlertCallBack = dele;
    }

    public void AddDelegate( AlertPopupDelegate dele )
    {
        m_AlertCallBack += dele;
    }

    public void SetDelegate( ConfirmPopupDelegate dele )
    {
        m_ConfirmCallBack = dele;
    }

    public void AddDelegate( ConfirmPopupDelegate dele )
    {
        m_ConfirmCallBack += dele;
    }

    /// <summary>
    /// A handler that has already reported true nulls the confirm callback before closing, so false
    /// is never sent after true.
    /// </summary>
    public override void DestroyPopup()
    {
		if( m_DestroyCallBack != null )
		{
			m_DestroyCallBack();
		}

        if( m_ConfirmCallBack != null )
        {
            m_ConfirmCallBack(false);
            m_ConfirmCallBack = null;
        }

        if( m_AlertCallBack != null )
        {
            m_AlertCallBack();
            m_AlertCallBack = null;
        }

		UnityEngine.Object.Destroy(m_NoticePopup);
    }

    #endregion

    #region Event Handler

    #endregion

    #region Methods
    void FindGameObjects()
    {
        m_GUIParent = Global.Inst.GUIParentObj;
        m_NoticePopup = UnityEngine.Object.Instantiate(Resources.Load("Popup/WebNoticePopup")) as GameObject;
        m_NoticePopup.transform.parent = m_GUIParent.transform;
        m_NoticePopup.transform.localPosition = new Vector3(0f, 0f, -500f);
        m_NoticePopup.transform.localScale = new Vector3(1f, 1f, 1f);

        m_BtnAObj = m_NoticePopup.transform.FindChild("BtnYes").gameObject;
        m_BtnBObj = m_NoticePopup.transform.FindChild("BtnOtherYes").gameObject;
        m_TitleObj = m_NoticePopup.transform.FindChild("Title/img_text").gameObject;

        m_BtnAText = m_BtnAObj.transform.FindChild("Label").GetComponent<UILabel>();
        m_BtnBText = m_BtnBObj.transform.FindChild("Label").GetComponent<UILabel>();
    }

    void InitUIControls()
    {
        m_NoticeTextObj = m_NoticePopup.transform.FindChild("TextNotice").gameObject;
        // The text notice label starts hidden; SetUIDatas only sets its text.
        m_NoticeTextObj.gameObject.SetActive(false);
        m_NoticeText = m_NoticeTextObj.GetComponent<UILabel>();
        m_Title = m_TitleObj.GetComponent<UISprite>();

        // The notice data picks the layout. OLD_VERSION gives the update title and a single OK
        // button. Otherwise the notice title is shown, and a second button appears only when
        // btn2Title is not empty.
        VersionCheckCBData data = DataManager.Inst.Notice;

		// 버전체크 특별 처리
		if (data.Result.Code == VersionCheckCBData.OLD_VERSION)
		{
			m_Title.spriteName = "Main_img_text_updateinfo";
			m_Title.MakePixelPerfect();

			// 두번째 버튼을 숨기고
			m_BtnBObj.SetActive(false);

			// 텍스트를 확인으로 바꾼다 
			UISprite spriteText = m_BtnAObj.transform.FindChild("SpriteText").GetComponent<UISprite>();
			spriteText.spriteName = "Common_img_text_ok";
			spriteText.MakePixelPerfect();

			// 버튼을 중앙으로 맞춘다
			m_BtnAObj.GetComponent<UIAnchor>().relativeOffset.x = 0;

			UIEventListener.Get(m_BtnAObj).onClick += OnCloseBtnClick;
			UIEventListener.Get(m_BtnBObj).onClick += OnBannerClick;
        }
		else
		{
			m_Title.spriteName = "Main_img_text_notice";
			m_Title.MakePixelPerfect();

			if(data.btn2Title != string.Empty)
			{
				m_BtnBText.text = data.btn2Title;
			}
			else
			{
				m_BtnBObj.SetActive(false);
				// With only one button left, setting the anchor's relative x offset to 0 centers
				// button A.
				m_BtnAObj.GetComponent<UIAnchor>().relativeOffset.x = 0;
			}

			UIEventListener.Get(m_BtnAObj).onClick += OnCloseBtnClick;
			UIEventListener.Get(m_BtnBObj).onClick += OnBannerClick;
		}
	}

    /// <summary>
    /// Reports true before closing, so DestroyPopup does not then report false. The web view is
    /// hidden here as well.
    /// </summary>
    void OnCloseBtnClick( GameObject go )
    {
        if (m_ConfirmCallBack != null)
        {
            m_ConfirmCallBack(true);
            m_ConfirmCallBack = null;
        }

        // 웹 뷰가 닫히지 않기 때문에 여기서 처리해준다.
        Global.Inst.HideWebView();
		Global.Inst.PopupMgr.DestroyPopup(this);
    }

    /// <summary>
    /// With OLD_VERSION, the click opens the URL, hides the web view, closes the popup and fades
    /// the camera out through FadeCameraQuit. Otherwise it only opens the URL, and the popup stays
    /// open.
    /// </summary>
    void OnBannerClick( GameObject go )
    {
        Debug.Log("OnBannerClick " + m_BannerButtonURL);
		VersionCheckCBData data = DataManager.Inst.Notice;

		// 버전체크 특별 처리
		if (data.Result.Code == VersionCheckCBData.OLD_VERSION)
		{
			Global.Inst.GoURL(m_BannerButtonURL);
	        Global.Inst.HideWebView();
	        Global.Inst.PopupMgr.DestroyPopup(this);

			Utils.CameraUtils.FadeCameraQuit(0.1f);
		}
		else
		{
			Global.Inst.GoURL(m_BannerButtonURL);
		}
    }

    void SetUIDatas()
    {
        // Text takes priority. With a message set, the image object is hidden if present and the
        // label gets the text. The text object is hidden only when the message is null and an
        // image URL is set.
        if( m_NoticeMessage != null )
        {
            if( m_ImageNoticeObj != null )
            {
                m_ImageNoticeObj.SetActive(false);
            }

			m_NoticeText.text = m_NoticeMessage;
        }
        else if( m_NoticeImgUrl != null && m_TextNoticeObj != null )
        {
            m_TextNoticeObj.SetActive(false);
        }
    }

	void OnNoticeImageLoadEnd()
	{
		Global.Inst.LoadingUI.Show(false);
	}	// OnNoticeImageLoadEnd()
    
	/// <summary>
	/// Same confirm(true) path as OnCloseBtnClick, but it does not hide the web view.
	/// </summary>
	void OnYesBtnClick(GameObject go)
    {
        if (m_ConfirmCallBack != null)
        {
            m_ConfirmCallBack(true);
            m_ConfirmCallBack = null;
        }

        Global.Inst.PopupMgr.DestroyPopup(this);
    }

    /// <summary>
    /// Leaves the confirm callback set, so if DestroyPopup runs while it is still set, it receives
    /// false.
    /// </summary>
    void OnNoBtnClick(GameObject go)
    {
        // 웹 뷰가 닫히지 않기 때문에 여기서 처리해준다.
        Global.Inst.HideWebView();
        Global.Inst.PopupMgr.DestroyPopup(this);
    }
    #endregion
    #endregion
}
