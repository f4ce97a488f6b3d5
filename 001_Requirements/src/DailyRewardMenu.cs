/*
 * Builds the daily reward grid once in Start: one entry per daily reward description, using a
 * claimed, collect or future prefab, and passes each entry its description, its index and this
 * menu.
 */
using System.Collections.Generic;

using UnityEngine;

public class DailyRewardMenu : MonoBehaviour
{
	public GameObject claimedEntryPrefab;
	public GameObject collectEntryPrefab;
	public GameObject futureEntryPrefab;

	public UIGrid entryGrid;

	private DailyReward dailyReward;

	private void OnEnable()
	{
		AnalyticManager.LogScreen("Daily Bonus Screen");
	}
	
	public void Start()
	{
		dailyReward = MainController.instance.localPlayer.dailyReward;
		
		List<DailyRewardDescription> dailyRewardDescriptions = DescriptionDatabase.FindDescriptions<DailyRewardDescription>();
		// Today's index is the login reward count minus one, capped at the last description. For
		// example, 5 descriptions and a count of 7 give index 4: entries 0 to 3 are claimed, and
		// entry 4 is claimed or collectable depending on dailyReward.claimed. A count of 0 gives
		// -1, so every entry uses the future prefab.
		int currentDayIndex = Utils.MathUtils.MinInt2(dailyRewardDescriptions.Count - 1, DataManager.Inst.PlayerData.login_data.login_reward_count - 1);
		for (int i = 0; i < dailyRewardDescriptions.Count; i++)
		{
			GameObject entryPrefab;
			if (i < currentDayIndex)
			{
				// The entry is claimed.
				entryPrefab = claimedEntryPrefab;
			}
			else if (i == currentDayIndex)
			{
				// The entry is today. But may be not claimed.
				if (dailyReward.claimed == true)
				{
					entryPrefab = claimedEntryPrefab;
				}
				else
				{
					entryPrefab = collectEntryPrefab;
				}
			}
			else
			{
				entryPrefab = futureEntryPrefab;
			}

			GameObject entry = Utils.GameObjectUtils.InstantiateGameObject(entryPrefab.gameObject, entryGrid.transform);
			entry.name = i.ToString();
			DailyRewardEntry dailyRewardEntry = entry.GetComponent<DailyRewardEntry>();
			dailyRewardEntry.dailyRewardDescription = dailyRewardDescriptions[i];
			dailyRewardEntry.daysFromToday = i; 
			dailyRewardEntry.dailyRewardMenu = this;
		}

		entryGrid.Reposition();
	}

	public void TryToClaimDailyReward(DailyRewardDescription description)
	{
	}
}
