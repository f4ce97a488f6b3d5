/*
 * Builds an achievement list popup on top of MovablePopupBase. FindGameObjects loads the popup
 * prefab under the base's animated object and caches the close button, the list's draggable panel
 * and its grid. LateLoadPopup then hooks up the close button, which asks the global popup manager
 * to destroy this popup.
 */
using UnityEngine;

public class AchievementPopup : MovablePopupBase
{
    private GameObject m_AchievementPopup;

    private UIGrid EntryGrid;
    private UIDraggablePanel DraggablePanel;

    private GameObject m_CloseBtnObj;

    public AchievementPopup()
    {
    }

    public override void LoadPopup()
    {
        base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
        InitUIControls();
    }

    public override void UpdatePopup()
    {
    }

    protected override void FindGameObjects()
    {
        base.FindGameObjects();

        m_AchievementPopup = Instantiate(Resources.Load("Popup/AchievementPopup")) as GameObject;
        m_AchievementPopup.transform.parent = m_AnimBtnObj.transform;
        m_AchievementPopup.transform.localPosition = Vector3.zero;

        m_CloseBtnObj = m_AchievementPopup.transform.FindChild("CloseBtn").gameObject;

        AchievementEntryPanel aep = m_AchievementPopup.transform.FindChild("ListEntry/ListPanel").GetComponent<AchievementEntryPanel>();
        // The list panel keeps a reference back to this popup.
        aep.achievementpopup = this;
        DraggablePanel = aep.GetComponent<UIDraggablePanel>();
        EntryGrid = aep.GetComponentInChildren<UIGrid>();
    }

    private void InitUIControls()
    {
        UIEventListener.Get(m_CloseBtnObj).onClick += OnCloseBtnClick;
    }
    
    public override void DestroyPopup()
    {
        base.DestroyPopup();
    }

    #region List Function

    public void AddListItem(FriendData data)
    {
    }

    /// <summary>
    /// The grid repositions its children first, so the draggable panel then resets its scroll
    /// position against the new layout.
    /// </summary>
    public void ResetPosition()
    {
        EntryGrid.Reposition();
        DraggablePanel.ResetPosition();
    }

    #endregion

    private void OnCloseBtnClick(GameObject go)
    {
        Global.Inst.PopupMgr.DestroyPopup(this);
    }

    private void UpdateLoadingData()
    {
    }
}
