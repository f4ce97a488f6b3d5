/*
 * Rebuilds the weekly friend score list. It clears the grid, sorts the friend scores and creates
 * one row per friend. A row is marked as the player's own when its ID matches the player's, and
 * each row is initialized and then laid out before the grid is repositioned.
 */
using UnityEngine;

// 메인 메뉴의 친구 주간 순위 목록
public class FriendListUI : MonoBehaviour
{
	public UIGrid grid;
	public GameObject listItemPrefab;

	public void Init()
	{
		Utils.GameObjectUtils.DestroyAllChildren(grid.transform);
		DataManager.Inst.PlayerData.SortFriendScoreList();
		foreach (FriendData friendData in DataManager.Inst.PlayerData.AppFriendScoreList) {
			FriendListItemUI item = Utils.GameObjectUtils.InstantiateGameObject(listItemPrefab, grid.transform).GetComponent<FriendListItemUI>();
			item.m_FriendData = friendData;
			item.m_IsMyRank = friendData.ID == DataManager.Inst.PlayerData.ID;
			item.Init();
			item.SetListItemUI();
		}
		grid.Reposition();
	}
}
