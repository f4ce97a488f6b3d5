/*
 * Shows the notice held in DataManager.Inst.Notice, with a close button and a second button that
 * opens m_BannerButtonURL. LoadPopup instantiates the popup under the GUI parent, then finds and
 * wires its buttons. LateLoadPopup fills the notice text, so m_NoticeMessage must be set before it
 * runs. When the notice code is OLD_VERSION only the close button is shown, and the banner path
 * also closes the popup and starts a camera fade. DestroyPopup fires the destroy, confirm and
 * alert callbacks before destroying the popup object.
 */
using UnityEngine;

public class NoticePopup :  PopupBase
{	
	public delegate void ConfirmPopupDelegate( bool isYes );

	public delegate void AlertPopupDelegate();

	public delegate void DestroyDelegate();
	
	protected ConfirmPopupDelegate m_ConfirmCallBack;

	protected AlertPopupDelegate m_AlertCallBack;

	protected DestroyDelegate m_DestroyCallBack;

	public string m_NoticeMessage;
	public string m_NoticeImgUrl;

	public string m_BtnTitleA
	{
		set
		{
			// Assigning an empty title hides button A; a nonempty title does not show it again.
			m_BtnAText.text = value;
			if(m_BtnAText.text.Equals(string.Empty))
			{
				m_BtnAObj.SetActive(false);
			}
		}
	}
	public string m_BtnTitleB
	{
		set
		{
			m_BtnBText.text = value;
			if(m_BtnBText.text.Equals(string.Empty))
			{
				m_BtnBObj.SetActive(false);
			}
		}
	}
	public string m_BannerButtonURL;
	
	// OBJS
	private GameObject	m_GUIParent;
	private GameObject	m_NoticePopup;
	
	// UI
	private GameObject m_ImageNoticeObj;
	private GameObject m_NoticeTextObj;
	private GameObject m_TextNoticeObj;
	private GameObject m_BannerBtnObj;
	private GameObject m_BannerImageObj;
	private GameObject m_BtnAObj;
	private GameObject m_BtnBObj;
	private UILabel m_BtnAText;
	private UILabel m_BtnBText;
	private UIButton m_PopupParentBtn;
	
	private UILabel m_NoticeText;
	private void Awake()
	{

	}
	
	public override void LoadPopup()
	{
		FindGameObjects();
		InitUIControls();
	}
	
	public override void LateLoadPopup()
	{
		SetUIDatas();
	}

	/// <summary>
	/// Add chains onto any existing destroy callbacks, while SetDestroyDelegate replaces them all.
	/// </summary>
	public virtual void AddDestroyDelegate( DestroyDelegate callBack )
	{
		m_DestroyCallBack += callBack;
	}
	
	public virtual void SetDestroyDelegate( DestroyDelegate callBack )
	{
		m_DestroyCallBack = callBack;
	}
	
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
	
	public override void DestroyPopup()
	{
		if( m_DestroyCallBack != null )
		{
			m_DestroyCallBack();
		}

		// Confirm fires false here only if no yes handler has already fired true, since those
		// handlers clear it after use.
		if( m_ConfirmCallBack != null )
		{
			m_ConfirmCallBack( false );
			m_ConfirmCallBack = null;
		}

		if( m_AlertCallBack != null )
		{
			m_AlertCallBack();
			m_AlertCallBack = null;
		}

		GameObject.Destroy(m_NoticePopup);
	}
	
	// UI INIT
	private void FindGameObjects()
	{
		m_GUIParent = Global.Inst.GUIParentObj;
		
		// NoticePopup
    	m_NoticePopup = (GameObject) GameObject.Instantiate(Resources.Load("Popup/NoticePopup"));
    	m_NoticePopup.transform.parent = m_GUIParent.transform;
    	m_NoticePopup.transform.localPosition = new Vector3(0f, 0f, -500f);
    	m_NoticePopup.transform.localScale = new Vector3(1f, 1f, 1f);
		
		// UI
		m_BtnAObj = m_NoticePopup.transform.FindChild("BtnYes").gameObject;
		m_BtnBObj = m_NoticePopup.transform.FindChild("BtnOtherYes").gameObject;
		m_BtnAText = m_BtnAObj.transform.FindChild("Label").GetComponent<UILabel>();
		m_BtnBText = m_BtnBObj.transform.FindChild("Label").GetComponent<UILabel>();
		VersionCheckCBData vData = DataManager.Inst.Notice;
		if(vData.btn2Title != string.Empty)
		{
			m_BtnBText.text = vData.btn2Title;				
		}
		else
		{
			m_BtnBObj.SetActive(false);
			// With button B hidden, button A's anchor relative x offset is zeroed so A is no
			// longer shifted sideways.
			m_BtnAObj.GetComponent<UIAnchor>().relativeOffset.x = 0f;
		}
		m_NoticeTextObj = m_NoticePopup.transform.FindChild("TextNotice").gameObject;
	}
	
	// UI EVENT LINKS
	private void InitUIControls()
	{
        m_NoticeText = m_NoticeTextObj.GetComponent<UILabel>();

		VersionCheckCBData vData = DataManager.Inst.Notice;
        // For OLD_VERSION the single button A shows the ok text sprite, resized pixel-perfect, and
        // only closes the popup. B is hidden but still wired.
        if (vData.Result.Code == VersionCheckCBData.OLD_VERSION)
        {
		    m_BtnBObj.SetActive(false);
			UISprite sp = m_BtnAObj.transform.FindChild("SpriteText").GetComponent<UISprite>();
			sp.spriteName = "Common_img_text_ok";
			sp.MakePixelPerfect();
			m_BtnAObj.GetComponent<UIAnchor>().relativeOffset.x = 0f;                    
			
			UIEventListener.Get(m_BtnAObj).onClick += OnCloseBtnClick;
			UIEventListener.Get(m_BtnBObj).onClick += OnBannerClick;
        }
       	else
       	{
			if(vData.btn2Title != string.Empty)
			{
				m_BtnBText.text = vData.btn2Title;				
			}
			else
			{
			    m_BtnBObj.SetActive(false);
				m_BtnAObj.GetComponent<UIAnchor>().relativeOffset.x = 0f;
			}
			
			UIEventListener.Get(m_BtnAObj).onClick += OnCloseBtnClick;
			UIEventListener.Get(m_BtnBObj).onClick += OnBannerClick;
		}
	}
	
	private void OnCloseBtnClick( GameObject go )
	{		
        VersionCheckCBData vData = DataManager.Inst.Notice;
        Debug.Log("OnCloseBtnClick : "+vData.btn_action);

        // Confirm fires true and is then cleared, so DestroyPopup will not fire it again with
        // false.
        if( m_ConfirmCallBack != null )
		{
			m_ConfirmCallBack( true );
			m_ConfirmCallBack = null;
		}
		Global.Inst.HideWebView();
        Global.Inst.PopupMgr.DestroyPopup( this );
	}
	
	private void OnBannerClick( GameObject go )
	{
       Debug.Log("OnBannerClick "+m_BannerButtonURL);
		VersionCheckCBData vData = DataManager.Inst.Notice;
        // For OLD_VERSION the URL is opened and the popup is destroyed before
        // Utils.CameraUtils.FadeCameraQuit(0.1f) runs. Otherwise only the URL opens and the popup
        // stays.
        if (vData.Result.Code == VersionCheckCBData.OLD_VERSION)
        {
        
				Global.Inst.GoURL( m_BannerButtonURL );
                Global.Inst.HideWebView();
                Global.Inst.PopupMgr.DestroyPopup( this );				
				Utils.CameraUtils.FadeCameraQuit(0.1f);

        }
        else
        {
            Global.Inst.GoURL(m_BannerButtonURL);
        }
	}
	
	private void SetUIDatas()
	{
		// The text message wins when both a message and an image URL are set. The image branch
		// only hides the text notice object if one was found.
		if( m_NoticeMessage != null )
		{
			if( m_ImageNoticeObj != null )
			{
				m_ImageNoticeObj.SetActive(false);
			}
			
			m_NoticeText.text = m_NoticeMessage;
		}
		else if( m_NoticeImgUrl != null )
		{
			if( m_TextNoticeObj != null )
			{
				m_TextNoticeObj.SetActive(false);
			}
		}
	}
	
	private void OnNoticeImageLoadEnd()
	{
		Global.Inst.LoadingUI.Show( false );
	}
	
	private void OnYesBtnClick( GameObject go )
	{
		if( m_ConfirmCallBack != null )
		{
			m_ConfirmCallBack( true );
			m_ConfirmCallBack = null;
		}
		Global.Inst.PopupMgr.DestroyPopup( this );
	}
	
	private void OnNoBtnClick( GameObject go )
	{
		Global.Inst.PopupMgr.DestroyPopup( this );
	}
}
