/*
 * Rebuilds the all-time best rank list. It clears the grid, sorts the player's best-rank list and
 * creates one row per entry. A row is marked as the player's own when its ID matches the player's,
 * and the grid is repositioned at the end.
 */
using UnityEngine;

// 메인 메뉴의 전체 최고 순위 목록
public class BestRankListUI : MonoBehaviour
{
	public UIGrid grid;
	public GameObject listItemPrefab;

	public void Init()
	{
		Utils.GameObjectUtils.DestroyAllChildren(grid.transform);
		DataManager.Inst.PlayerData.SortBestRankScoreList();
		foreach (FriendData friendData in DataManager.Inst.PlayerData.FriendBestRankList) {
			BestRankListItemUI item = Utils.GameObjectUtils.InstantiateGameObject(listItemPrefab, grid.transform).GetComponent<BestRankListItemUI>();
			item.m_FriendData = friendData;
			item.m_IsMyRank = friendData.ID == DataManager.Inst.PlayerData.ID;
			item.Init();
		}
		grid.Reposition();
	}
}
