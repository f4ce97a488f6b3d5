/*
 * Shows an inquiry popup with a message, a close button and a copy button. Loading, buffered text
 * and the destroy-time callback work as in the alert popup: the callback is fired once and cleared
 * before the object is destroyed. The copy button gathers the player ID, platform, OS version,
 * device model and app version into a prefilled mail body. It then opens the global mail view
 * addressed to the configured support address.
 */
using UnityEngine;

public class AskPopup : PopupBase
{
    public delegate void AlertPopupDelegate();

    private GameObject m_GUIParent;
    private GameObject m_AskPopup;

    private GameObject m_PopupParentObj;
    private GameObject m_MessageTextObj;
    private GameObject m_CloseBtnObj;

    private UIButton m_PopupParentBtn;
    private GameObject m_CopyBtnObj;
    private UILabel m_MessageText;

    private AlertPopupDelegate m_AlertCallBack;
    private string m_MessageString;

    public AskPopup()
    {
    }
    
    public override void LoadPopup()
    {
        FindGameObjects();
    }

    public override void LateLoadPopup()
    {
        InitUIControls();
        if (m_MessageString != null && m_MessageString.Length > 0)
        {
            m_MessageText.text = m_MessageString;
        }
    }
    
    public override void DestroyPopup()
    {
        if (m_AlertCallBack != null)
        {
            // The callback runs once and is then cleared, so a second DestroyPopup does not repeat
            // it.
            m_AlertCallBack.Invoke();
            m_AlertCallBack = null;
        }
        
        Destroy(m_AskPopup);
    }

    public void SetDelegate(AlertPopupDelegate dele)
    {
        m_AlertCallBack = dele;
    }

    public void AddDelegate(AlertPopupDelegate dele)
    {
        m_AlertCallBack += dele;
    }

    public void SetMessageText(string text)
    {
        if(m_MessageText == null)
        {
            // The label is only bound in InitUIControls, so text set before LateLoadPopup waits
            // here and is applied then.
            m_MessageString = text;
            return;
        }

        m_MessageText.text = text;
    }

    private void FindGameObjects()
    {
        m_GUIParent = Global.Inst.GUIParentObj;

        m_AskPopup = Instantiate(Resources.Load("Popup/AskPopup")) as GameObject;
        m_AskPopup.transform.parent = m_GUIParent.transform;
        m_AskPopup.transform.localScale = new Vector3(1f, 1f, 1f);
        m_AskPopup.transform.localPosition = new Vector3(0f, 0f, -800f);

        m_PopupParentObj = m_AskPopup;
        m_MessageTextObj = m_PopupParentObj.transform.FindChild("label_Text").gameObject;
        m_CopyBtnObj = m_PopupParentObj.transform.FindChild("BtnCopyEmail").gameObject;
        m_CloseBtnObj = m_AskPopup.transform.FindChild("BtnClose").gameObject;
    }

    private void InitUIControls()
    {
        UIEventListener.Get(m_CloseBtnObj).onClick += OnCloseBtnClick;
        
        UIEventListener.Get(m_CopyBtnObj).onClick += OnCopyBtnClick;
        m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
    }
    
    private void OnCopyBtnClick(GameObject go)
    {
        Debug.Log("OnCopyBtnClick");

        // Editor runs report Simulator; otherwise the platform is Android, or iOS if the Android
        // check fails.
        string platform = null;
        if (Application.isEditor)
            platform = "Simulator";
        else if (Global.Inst.IsAndroid())
            platform = "Android";
        else
            platform = "iOS";

        string version = null;
        if (Application.isEditor)
            version = 14.ToString();
        else if (Global.Inst.IsAndroid())
            version = 14.ToString();
        else
            version = "1.4.0";

        // The body template is filled in order with player ID, platform, OS version, device model
        // and app version. The mail's recipient comes from ConfigData.CSCenter.
        string body = string.Format
            ("앱센터 ID : {0}\n플랫폼 : {1}\n운영체제 버전 : {2}\n모델 : {3}\n앱 버전 : {4}\n\n문의하실 내용을 작성해주세요."
            , DataManager.Inst.PlayerData.ID, platform, Global.Inst.GetOSVersion(), Global.Inst.GetDeviceModel(), version);
        
        Global.Inst.ShowMailView("[슈퍼펭귄] 고객 문의 메일", DataManager.Inst.ConfigData.CSCenter, body);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Global.Inst.PopupMgr.DestroyPopup(this);
    }
}
