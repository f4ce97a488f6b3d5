/*
 * Builds the scrollable list of achievement rows each time the panel is enabled. It shows a
 * loading indicator and asks the server for the player's claimed mission IDs. On success it adds
 * one row per achievement, using the completed prefab for claimed or finished ones. Disabling the
 * panel destroys every row, so each enable starts from an empty grid. A server error shows an
 * alert whose confirm closes the owning achievement popup, if one is set.
 */
using UnityEngine;

public class AchievementEntryPanel : MonoBehaviour 
{
	public GameObject achievementEntryPrefab;
	public GameObject achievementCompleteEntryPrefab;
	public AchievementPopup achievementpopup;
	UIGrid achievementEntryGrid;
	UIDraggablePanel achievementDraggablePanel;
	
	/// <summary>
	/// Guards Refresh until Start has cached the grid and draggable panel; a callback that arrives
	/// earlier skips building rows.
	/// </summary>
	bool started=false;

	// Use this for initialization
	void Start () 
	{
		achievementEntryGrid = GetComponentInChildren<UIGrid>();
		achievementDraggablePanel = GetComponent<UIDraggablePanel>();
		started = true;
	}
	
	void OnDisable()
	{
		// The true argument includes inactive rows, so hidden entries are destroyed as well.
		AchievementEntry[] entries = GetComponentsInChildren<AchievementEntry>(true);
		foreach(AchievementEntry entry in entries)
		{
			Destroy(entry.gameObject);
		}
	}

	void OnEnable()
	{
		Global.Inst.LoadingUI.Show(true);
		
		Global.Inst.NetworkMgr.MissionClaimed_list(DataManager.Inst.PlayerData.ID, MissionClaimed_listCallback);
	}
	private void MissionClaimed_listCallback(MissionClaimed_listCBData cbData)
	{
		if(cbData.Result.Code == 0)
		{
			DebugUtils.Log("MissionClaimed_listCallback");

			if(started==true)
			{
				Refresh ();
			}
		
			AnalyticManager.LogScreen("Achievement Screen");
		}
		else
		{
			ProcessServerError( cbData.Result.Message );
		}
		
		// Runs on both branches; on error ProcessServerError has already hidden the loader, so
		// this repeats it.
		Global.Inst.LoadingUI.Show(false);
	}

	private void ProcessServerError( string errorMsg )
	{
		Global.Inst.LoadingUI.Show(false);
		
		AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		
		popup.SetMessageText( errorMsg );
		popup.SetDelegate(ProcessServerErrorDele);
	}
	
	private void ProcessServerErrorDele()
	{
		Global.Inst.LoadingUI.Show(false);
		
		if(achievementpopup != null)
		{
			Global.Inst.PopupMgr.DestroyPopup(achievementpopup);
		}
	}

	public void Refresh()
	{
		DebugUtils.Log("MainController.instance.achievementManager.achievements.Count:"+MainController.instance.achievementManager.achievements.Count);
		foreach(Achievements.Achievement achievement in MainController.instance.achievementManager.achievements)
		{
			bool isClaimed = false;
			
			for(int i=0; i<DataManager.Inst.m_mission_claimed_list.Length; i++)
			{
				// The string ID is parsed on every comparison, and a non-numeric ID throws
				// FormatException. A server-claimed ID not yet marked locally is marked and saved
				// once, so later refreshes skip the save.
				if(int.Parse(achievement.id) == DataManager.Inst.m_mission_claimed_list[i])
				{
					if(achievement.isClaimed != 1)
					{
						achievement.MarkComplete();
						achievement.isClaimed = 1;
						// 서버랑 correct하도록
						MainController.instance.achievementManager.WriteSaveData();
					}
					
					isClaimed = true;
					break;
				}
			}

			
			GameObject achievementEntryPrefab = this.achievementEntryPrefab; 
			if(isClaimed || achievement.IsCompleted())
			{
				achievementEntryPrefab = this.achievementCompleteEntryPrefab;
			}
			
			GameObject entrygo = Utils.GameObjectUtils.InstantiateGameObject(achievementEntryPrefab, achievementEntryGrid.transform);
			AchievementEntry entry = entrygo.GetComponent<AchievementEntry>();
			entry.achievement = achievement;
			entry.LatedStart();
			
			
			entrygo.name = entry.achievement.description.id.ToString();
			// Claimed rows use the completed prefab and also have their reward button disabled;
			// rows that are completed but unclaimed keep the button.
			if(isClaimed==true)
				entry.SetRewardButtonDisable();
		}
		
		ResetPosition();
	}
	
	public void ResetPosition()
	{
		achievementEntryGrid.Reposition();
		achievementDraggablePanel.ResetPosition();
		achievementDraggablePanel.SetDragAmount(0, 0, false);
	}
}
