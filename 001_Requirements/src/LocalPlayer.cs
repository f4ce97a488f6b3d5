/*
 * Holds this device's player in memory: owned and equipped items, upgrade levels and best scores.
 * Ownership checks match by description id, while used-item checks match by description reference.
 * The coin balance is not kept here; purchases read and deduct the gold in the shared player data.
 * Adding the first penguin of a kind dispatches an unlock event.
 */
using System;
using System.Collections.Generic;
using Item;
using Upgrades;
using Upgrades.Descriptions;

/// <summary>
///  이 기기의 플레이어: 가진 아이템, 쓰고 있는 아이템(옷, 펭귄), 업그레이드 단계, 최고 기록
/// </summary>
public class LocalPlayer
{
	public List<BaseItem> ownedItems = new List<BaseItem>();
	public List<BaseItem> usedItems = new List<BaseItem>();
	public PenguinDescription lastSelectedPenguin;
	public DailyReward dailyReward = new DailyReward();
	public int isTrial;
	public int highScore;
	public int penguinSavedHighScore;

	/// <summary>
	/// Keyed by upgrade description id. GetUpgrade creates the entries on first request.
	/// </summary>
	private Dictionary<int, Upgrade> upgrades = new Dictionary<int, Upgrade>();

	// 게스트 로그인: 아무것도 없는 플레이어
	public static LocalPlayer CreateDefaultPlayer()
	{
		return new LocalPlayer();
	}

	public Achievements.AchievementManager achievementManager {
		get { return MainController.instance.achievementManager; }
	}

	#region Items

	// 새 펭귄을 가지면 펭귄 해제 이벤트를 보낸다 (업적, 게임 중 알림)
	public void AddItem(BaseItem item)
	{
		// Ownership is tested before the add. Afterwards the new item would already count as
		// owned, and the first copy would never fire the event.
		bool unlocksPenguin = item.description is PenguinDescription && !OwnsItem(item.description);
		ownedItems.Add(item);
		if (unlocksPenguin) {
			GameEvents.UnlockPenguinEvent.Dispatch(MainController.instance.gameEventDispatcher, (PenguinDescription)item.description);
		}
	}

	public void RemoveItem(BaseItem item)
	{
		ownedItems.Remove(item);
	}

	public BaseItem FindItem(Description description)
	{
		return ownedItems.Find(item => item.description == description);
	}

	public List<BaseItem> FindAllItems(int descriptionId)
	{
		return ownedItems.FindAll(item => item.description.id == descriptionId);
	}

	public BaseItem FindItemWithDescriptionType<T>() where T : Description
	{
		return ownedItems.Find(item => item.description is T);
	}

	public bool OwnsItemWithDescriptionType<T>() where T : Description
	{
		return FindItemWithDescriptionType<T>() != null;
	}

	public bool OwnsItem(int descriptionId)
	{
		return ownedItems.Exists(item => item.description.id == descriptionId);
	}

	public bool OwnsItem(Description description)
	{
		return OwnsItem(description.id);
	}

	// 같은 종류(설명)의 아이템을 가졌는가
	public bool OwnsItem(BaseItem item)
	{
		return OwnsItem(item.description);
	}

	public void AddUsedItem(BaseItem item)
	{
		usedItems.Add(item);
	}

	public void RemoveUsedItem(Description description)
	{
		usedItems.RemoveAll(item => item.description == description);
	}

	public bool IsItemUsed(Description description)
	{
		return usedItems.Exists(item => item.description == description);
	}

	#endregion

	#region Coins

	public bool CanAffordCoins(int cost)
	{
		return DataManager.Inst.PlayerData.user_data.gold >= cost;
	}

	public bool CanAffordItem(Description description)
	{
		return CanAffordCoins(description.cost);
	}

	// 돈이 모자라면 false. isNotAdd 면 돈만 내고 가진 아이템에는 넣지 않는다
	public bool PurchaseItem(BaseItem item, int cost, bool isNotAdd = false)
	{
		// Gold is deducted before the item is added, and the cost argument is used rather than the
		// description's cost. For example, gold 50 and cost 30 leave 20, while cost 60 returns
		// false and changes nothing.
		if (!CanAffordCoins(cost)) {
			return false;
		}
		DataManager.Inst.PlayerData.user_data.gold -= cost;
		if (!isNotAdd) {
			AddItem(item);
		}
		return true;
	}

	#endregion

	#region Upgrades

	public Upgrade GetUpgrade(UpgradeDescription upgradeDescription)
	{
		Upgrade upgrade;
		// The first lookup creates and caches an Upgrade, so later calls return the same instance.
		if (!upgrades.TryGetValue(upgradeDescription.id, out upgrade)) {
			upgrade = new Upgrade(upgradeDescription);
			upgrades[upgradeDescription.id] = upgrade;
		}
		return upgrade;
	}

	public Upgrade GetUpgrade(int upgradeDescriptionId)
	{
		UpgradeDescription upgradeDescription = UpgradeDatabase.FindUpgradeDescription(upgradeDescriptionId);
		// An unknown id returns null instead of creating an entry.
		return upgradeDescription == null ? null : GetUpgrade(upgradeDescription);
	}

	#endregion

	public void ReportNewScore(int score)
	{
		// Keeps the larger value, so a lower score never replaces the record.
		highScore = Math.Max(highScore, score);
	}

	public void ReportNewPenguinSavedScore(int penguinSaved)
	{
		penguinSavedHighScore = Math.Max(penguinSavedHighScore, penguinSaved);
	}
}
