/*
 * Shows the invite reward popup. LoadPopup instantiates the popup prefab from Resources, attaches
 * it under the UI root, wires its close button and fills the bottom label with the invitation
 * event text from the player's setup data. The close button asks the popup manager to destroy this
 * popup, and DestroyPopup destroys the instance made here.
 */
using UnityEngine;

public class InviteRewardPopup :  PopupBase
{	
	public GameObject claimedEntryPrefab;
	public GameObject collectEntryPrefab;
	public GameObject futureEntryPrefab;	
	public UIGrid entryGrid;
	
	// REWARD
	private GameObject m_RewardPopup;	
	public DailyRewardMenu dailyRewardMenu;
	private DailyReward dailyReward;
		
	// FIND
	private GameObject m_CloseButtonObj;
	
	private UILabel InviteRewardText;
		 
	public override void LoadPopup()
	{
		FindGameObjects();		
	}
	
	public override void LateLoadPopup()
	{
	}
	
	public override void DestroyPopup()
	{
		GameObject.Destroy(m_RewardPopup);
	}
	
	private void FindGameObjects()
	{		
    	m_RewardPopup = (GameObject) GameObject.Instantiate(Resources.Load("Popup/InviteRewardPopup"));		
    	MainController.instance.AttachToUIRootScene(m_RewardPopup.transform);
    	
    	// Position and scale are set after attaching, so they are relative to the UI root parent.
    	m_RewardPopup.transform.localPosition = new Vector3(0, 0, -200);
    	m_RewardPopup.transform.localScale = new Vector3(1, 1, 1);
    	
    	m_CloseButtonObj = m_RewardPopup.transform.FindChild("CloseButton").gameObject;
    	UIEventListener.Get(m_CloseButtonObj).onClick += ButtonClosed;
    	
    	InviteRewardText = m_RewardPopup.transform.FindChild("bottomBG/InviteRewardText").GetComponent<UILabel>();
    	InviteRewardText.text = DataManager.Inst.PlayerData.setup_data.invitation_event_1_2;
	}
	
	// UI EVENT LINKS	
    public void ButtonClosed(GameObject go)
    {
		Global.Inst.PopupMgr.DestroyPopup(this);	
    }
}
