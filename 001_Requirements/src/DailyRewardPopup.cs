/*
 * Shows the daily reward window. LoadPopup instantiates the popup prefab from Resources, attaches
 * it under the UI root at z -150 with unit scale, and hooks the close button. A click on that
 * button hands this popup to the popup manager, and DestroyPopup destroys the instantiated object.
 */
using UnityEngine;

/*
 * 출석 창 팝업 Class
 */
public class DailyRewardPopup : PopupBase
{
    public GameObject claimedEntryPrefab;
    public GameObject collectEntryPrefab;
    public GameObject futureEntryPrefab;

    public UIGrid entryGrid;
    private GameObject m_RewardPopup;
    public DailyRewardMenu dailyRewardMenu;

    private DailyReward dailyReward;
    private GameObject m_CloseButtonObj;
    
    public override void LoadPopup()
    {
        FindGameObjects();
    }

    public override void LateLoadPopup()
    {

    }

    public override void DestroyPopup()
    {
        Destroy(m_RewardPopup);
    }

    private void FindGameObjects()
    {
        m_RewardPopup = Instantiate(Resources.Load("Popup/DailyRewardPopup")) as GameObject;
        MainController.instance.AttachToUIRootScene(m_RewardPopup.transform);
        m_RewardPopup.transform.localPosition = new Vector3(0, 0, -150.0f);
        m_RewardPopup.transform.localScale = new Vector3(1, 1, 1);

        // 닫기 버튼
        m_CloseButtonObj = m_RewardPopup.transform.FindChild("CloseButton").gameObject;
        // The listener lives on the instantiated button, so this handler goes away with that
        // object when DestroyPopup destroys the popup.
        UIEventListener.Get(m_CloseButtonObj).onClick += ButtonClosed;
    }

    public void ButtonClosed(GameObject go)
    {
        Global.Inst.PopupMgr.DestroyPopup(this);
    }
}
