/*
 * One row of the upgrade menu for a single upgrade id. The row shows the next level number and its
 * cost. On purchase it either sends a fish-paid buy request to the server or, when a next level
 * exists but cannot be bought, opens the owning menu's cashMenu. The server callback hides the
 * loading UI, then dispatches the purchase event and refreshes the row, or shows the error
 * message.
 */
using UnityEngine;
using Upgrades;

/// <summary>
///  업그레이드 메뉴의 한 줄. 다음 단계를 물고기로 사면 서버가 올려 주고, 업그레이드 이벤트를 보낸다
/// </summary>
public class UpgradeEntry : MenuElement
{
	public int upgradeDescriptionId;
	public UILabel levelLabel;
	public UILabel costLabel;

	private Upgrade upgrade {
		get { return MainController.instance.localPlayer.GetUpgrade(upgradeDescriptionId); }
	}

	public override void Start()
	{
		Refresh();
	}

	private void Refresh()
	{
		Upgrades.Descriptions.UpgradeLevelDescription nextLevel = upgrade.GetNextUpgradeLevelDescription();
		// The shown number is the current level plus one, so at level 0 the label reads 1.
		levelLabel.text = (upgrade.level + 1).ToString();
		// When no next level exists, the cost label is empty.
		costLabel.text = nextLevel == null ? string.Empty : nextLevel.cost.ToString();
	}

	// 물고기가 모자라면 충전 메뉴로 넘어간다
	public void TryToPurchaseNextUpgrade()
	{
		if (upgrade.CanPurchaseNextUpgrade()) {
			Upgrades.Descriptions.UpgradeLevelDescription nextLevel = upgrade.GetNextUpgradeLevelDescription();
			Global.Inst.LoadingUI.Show(true);
			// The loading UI stays up until BuyUpgradeCallBack hides it.
			Global.Inst.NetworkMgr.BuyUpgrade(DataManager.Inst.PlayerData.ID, (int)ShopPaymentType.Fish, nextLevel.cost, upgradeDescriptionId, nextLevel.level + 1, BuyUpgradeCallBack);
		} else if (upgrade.GetNextUpgradeLevelDescription() != null) {
			UpgradesMenu upgradesMenu = menuBase as UpgradesMenu;
			// The owning menu must be an UpgradesMenu. Passing true means back navigation returns
			// here, and passing false keeps this menu shown.
			menuBase.ActivateNextMenu(upgradesMenu.cashMenu, true, false);
		}
	}

	private void BuyUpgradeCallBack(BuyUpgradeCBData cbData)
	{
		Global.Inst.LoadingUI.Show(false);
		// 새 단계는 서버 응답의 아이템 정보로 이미 반영되었다
		if (cbData.Result.Code == 0) {
			// The upgrade is fetched again from the local player, so the event and the refreshed
			// labels see the updated level.
			GameEvents.UpgradePurchaseEvent.Dispatch(MainController.instance.gameEventDispatcher, upgrade);
			Refresh();
		} else {
			AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			popup.SetMessageText(cbData.Result.Message);
		}
	}
}
