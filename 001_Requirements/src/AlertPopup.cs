/*
 * Shows a one-button alert. LoadPopup instantiates the prefab under the global GUI parent and
 * finds its text label and Yes button. LateLoadPopup wires up the button and binds the label.
 * Pressing Yes asks the popup manager to destroy the popup, and DestroyPopup fires the stored
 * callback once before destroying the object. Text set before LateLoadPopup is held in
 * m_MessageString and applied there.
 */
using UnityEngine;

public class AlertPopup : PopupBase
{
    public delegate void AlertPopupDelegate();

    private GameObject m_GUIParent;
    private GameObject m_AlertPopup;

    private GameObject m_PopupParentObj;
    private GameObject m_MessageTextObj;
    private GameObject m_YesBtnObj;

    private UIButton m_PopupParentBtn;
    private UILabel m_MessageText;

    /// <summary>
    /// DestroyPopup invokes this once; SetDelegate replaces it, while AddDelegate chains another
    /// handler onto it.
    /// </summary>
    private AlertPopupDelegate m_AlertCallBack;
    private string m_MessageString;

    public AlertPopup()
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
        // The callback is cleared after it runs, so a repeated DestroyPopup does not run it twice.
        if (m_AlertCallBack != null)
        {
            m_AlertCallBack.Invoke();
            m_AlertCallBack = null;
        }
        
        NGUITools.Destroy(m_AlertPopup);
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
        // The label is only bound in InitUIControls, so earlier calls store the text for
        // LateLoadPopup to apply.
        if(m_MessageText == null)
        {
            m_MessageString = text;
            return;
        }

        m_MessageText.text = text;
    }

    private void FindGameObjects()
    {
        m_GUIParent = Global.Inst.GUIParentObj;

        m_AlertPopup = Instantiate(Resources.Load("Popup/AlertPopup")) as GameObject;
        m_AlertPopup.transform.parent = m_GUIParent.transform;
        m_AlertPopup.transform.localScale = new Vector3(1f, 1f, 1f);
        m_AlertPopup.transform.localPosition = new Vector3(0f, 0f, -800f);

        m_PopupParentObj = m_AlertPopup;
        m_MessageTextObj = m_PopupParentObj.transform.FindChild("label_Text").gameObject;
        m_YesBtnObj = m_AlertPopup.transform.FindChild("BtnYes").gameObject;
    }

    private void InitUIControls()
    {
        UIEventListener.Get(m_YesBtnObj).onClick += OnYesBtnClick;
        m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
    }

    private void OnYesBtnClick(GameObject go)
    {
        Global.Inst.PopupMgr.DestroyPopup(this);
    }
}
