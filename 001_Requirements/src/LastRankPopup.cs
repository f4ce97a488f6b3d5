/*
 * Shows a ranking list of friends' last scores. LoadPopup instantiates the popup and loads the
 * list-item prefab, and LateLoadPopup builds the list, so the two must run in that order. The list
 * holds the first three entries, plus the player's own entry when the player is below them. Each
 * added entry gets a running display rank, and a second scan corrects it for a player placed after
 * the top three. DestroyPopup fires any registered destroy callbacks once, then destroys the popup
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

public class LastRankPopup :  PopupBase
{	
	private GameObject m_LastRankPopup;
	private GameObject m_ListItemObj;
	private UIGrid EntryGrid; 
	private UIDraggablePanel DraggablePanel;
	private UIPanel ClippingPanel;
	// FIND
	private GameObject m_CloseButtonObj;
	
	protected DestroyDelegate m_DestroyCallBack;
	
	/// <summary>
	/// Running rank handed to each list item; it starts at 1 and rises by one per AddListItem call,
	/// not per list position.
	/// </summary>
	private int rank = 1;
		 
	public override void LoadPopup()
	{
		FindGameObjects();		
	}
	
	public override void LateLoadPopup()
	{
		InitUIControls();
	}

	public void AddDestroyDelegate( DestroyDelegate dele )
	{
		m_DestroyCallBack += dele;
	}
	
	public override void DestroyPopup()
	{
		if( m_DestroyCallBack != null )
		{
			m_DestroyCallBack();
			m_DestroyCallBack = null;
		}

		GameObject.Destroy(m_LastRankPopup);
	}
	
	private void FindGameObjects()
	{		
    	m_LastRankPopup = (GameObject) GameObject.Instantiate(Resources.Load("Popup/LastRankPopup"));		
    	MainController.instance.AttachToUIRootScene(m_LastRankPopup.transform);
    	
    	m_LastRankPopup.transform.localPosition = new Vector3(0, 0, -50);
    	m_LastRankPopup.transform.localScale = new Vector3(1, 1, 1);

    	EntryGrid = m_LastRankPopup.transform.FindChild("Grid").GetComponent<UIGrid>();
    	
    	m_ListItemObj = Resources.Load("ListItem/LastRankListItem") as GameObject;
    	
    	m_CloseButtonObj = m_LastRankPopup.transform.FindChild("CloseButton").gameObject;
    	UIEventListener.Get(m_CloseButtonObj).onClick += ButtonClosed;
	}
	
	// UI EVENT LINKS	
    public void ButtonClosed(GameObject go)
    {
		Global.Inst.PopupMgr.DestroyPopup(this);	
    }
    
	private void InitUIControls()
	{
		FriendData[] sortFriendLastScoreList = DataManager.Inst.PlayerData.GetSortFriendLastScoreList();
		
        // Cutting List
        int limitCount = 3;
        bool isMe = false;
        // Example: with the player at index 6 of ten entries, indexes 0 to 2 are added, 3 to 5 are
        // skipped, index 6 is added and the loop stops. With the player among the first three, the
        // loop stops at index 3.
        for (int i = 0; i < sortFriendLastScoreList.Length; i++)
        {
            if (limitCount > 0)
            {
				if(sortFriendLastScoreList[i].ID == DataManager.Inst.PlayerData.ID)
					isMe = true;
                AddListItem(sortFriendLastScoreList[i]);
                limitCount--;
            }
            else if (!isMe)
            {
                if (sortFriendLastScoreList[i].ID == DataManager.Inst.PlayerData.ID)
                {
                    AddListItem(sortFriendLastScoreList[i]);
                    isMe = true;
                    break;
                }
            }
			else
			{
				break;
			}
		}
		
		ResetPosition();
	}
	
	public void ResetPosition()
	{
		EntryGrid.Reposition();
	}
	
	public void AddListItem(FriendData data)
	{
		GameObject go = Utils.GameObjectUtils.InstantiateGameObject(m_ListItemObj, EntryGrid.transform);
		go.transform.localScale = Vector3.one;

		LastRankListItem listItem = go.AddComponent<LastRankListItem>();
		listItem.m_FriendData = data;
        listItem.m_rank = rank;

        if (data.ID == DataManager.Inst.PlayerData.ID)
        {
            data.LastScoreRank = DataManager.Inst.PlayerData.RankLast;
            
            // 3등 다음에 있을 경우
            if (rank > 3)
            {
                // The rank counter would be 4 here, so the player's list position is found by
                // scanning again: a player at index 6 gets rankCheck 7. This uses a fresh copy of
                // the sorted list in the same order as InitUIControls.
                FriendData[] sortFriendLastScoreList = DataManager.Inst.PlayerData.GetSortFriendLastScoreList();
				
                // Cutting List
                int rankCheck = 1;
				
		        foreach (FriendData _data in sortFriendLastScoreList)
		        {
					if (_data.ID == DataManager.Inst.PlayerData.ID)
                    {
                        listItem.m_rank = rankCheck;
                        break;
                    }
					rankCheck++;
				}
            }
        }
		go.name = data.LastScoreRank.ToString();
		listItem.Init();
        rank++;
	}

	public delegate void DestroyDelegate();
}
