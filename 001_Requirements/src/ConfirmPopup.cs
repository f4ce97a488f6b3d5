/*
 * A yes/no confirmation dialog, built from a prefab loaded from resources and placed under the
 * global GUI parent. LoadPopup must run before LateLoadPopup, because the button and label objects
 * it finds are what LateLoadPopup wires up. Text sent through SetMessageText before the label
 * exists is held and shown later. Yes reports true and clears the callback, so DestroyPopup
 * reports false only if no answer was given yet.
 */
using UnityEngine;

public class ConfirmPopup : PopupBase
{
    private GameObject m_GUIParent;
    private GameObject m_ConfirmPopup;

    private GameObject m_PopupParentObj;
    private GameObject m_MessageTextObj;
    private GameObject m_YesBtnObj;
    private GameObject m_NoBtnObj;

    private UIButton m_PopupParentBtn;
    private UILabel m_MessageText;

    /// <summary>
    /// Cleared after each call, so listeners hear at most one answer.
    /// </summary>
    private ConfirmPopupDelegate m_ConfirmCallBack;
    private string m_MessageString;

    public delegate void ConfirmPopupDelegate(bool isYes);

    public ConfirmPopup()
        : base()
    {
    }

    public override void LoadPopup()
    {
        FindGameObjects();
    }

    public override void LateLoadPopup()
    {
        InitUIControls();

        // Applies text buffered by SetMessageText before the label was found.
        if (m_MessageString != null && m_MessageString.Length > 0)
        {
            m_MessageText.text = m_MessageString;
        }
    }

    public override void DestroyPopup()
    {
        // If Yes already answered, the callback is null here and false is not sent.
        if (m_ConfirmCallBack != null)
        {
            m_ConfirmCallBack(false);
            m_ConfirmCallBack = null;
        }

        NGUITools.Destroy(m_ConfirmPopup);
    }

    /// <summary>
    /// Replaces every listener, unlike AddDelegate, which adds one to the multicast chain.
    /// </summary>
    public void SetDelegate(ConfirmPopupDelegate dele)
    {
        m_ConfirmCallBack = dele;
    }

    public void AddDelegate(ConfirmPopupDelegate dele)
    {
        m_ConfirmCallBack += dele;
    }

    public void SetMessageText(string text)
    {
        // The label is null until LateLoadPopup runs, so the text is stored for later.
        if (m_MessageText == null)
        {
            m_MessageString = text;
        }
        else
        {
            m_MessageText.text = text;
        }
    }

    void FindGameObjects()
    {
        m_GUIParent = Global.Inst.GUIParentObj;
        m_ConfirmPopup = Object.Instantiate(Resources.Load("Popup/ConfirmPopup")) as GameObject;

        m_ConfirmPopup.transform.parent = m_GUIParent.transform;
        m_ConfirmPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        m_ConfirmPopup.transform.localPosition = new Vector3(0.0f, 0.0f, -825.0f);

        m_PopupParentObj = m_ConfirmPopup;
        m_MessageTextObj = m_PopupParentObj.transform.FindChild("label_Text").gameObject;
        m_YesBtnObj = m_PopupParentObj.transform.FindChild("BtnYes").gameObject;
        m_NoBtnObj = m_PopupParentObj.transform.FindChild("BtnNo").gameObject;
    }

    void InitUIControls()
    {
        UIEventListener.Get(m_YesBtnObj).onClick += OnYesBtnClick;
        UIEventListener.Get(m_NoBtnObj).onClick += OnNoBtnClick;

        m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
    }

    void OnYesBtnClick(GameObject go)
    {
        if (m_ConfirmCallBack != null)
        {
            m_ConfirmCallBack(true);
            m_ConfirmCallBack = null;
        }

        Global.Inst.PopupMgr.DestroyPopup(this);
    }

    void OnNoBtnClick(GameObject go)
    {
        // No sends nothing here; the false answer comes only from DestroyPopup.
        Global.Inst.PopupMgr.DestroyPopup(this);
    }
}
