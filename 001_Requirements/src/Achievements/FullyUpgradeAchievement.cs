/*
 * Reports progress only for the one upgrade whose description id matches the id in this
 * achievement's description, each time that upgrade is bought. Unlike the summing trackers, it
 * reports a level computed from the upgrade alone and ignores the stored achievement value.
 */
namespace Achievements {
	public class FullyUpgradeAchievement : Achievement {

		public FullyUpgradeAchievement( Descriptions.AchievementDescription description , AchievementManager manager ) : base( description , manager ) {

		}

		public Descriptions.FullyUpgradeAchievementDescription fullyUpgradeAchievementDescription {
			get {
				return ( description as Descriptions.FullyUpgradeAchievementDescription );
			}
		}


		public override void RegisterListeners( GameEvents.EventDispatcher gameEventDispatcher ) {
			base.RegisterListeners( gameEventDispatcher );
			gameEventDispatcher.AddEventListener<GameEvents.UpgradePurchaseEvent>( OnUpgradePurchase );
		}

		public override void RemoveListeners() {
			base.RemoveListeners();
			gameEventDispatcher.RemoveEventListener<GameEvents.UpgradePurchaseEvent>( OnUpgradePurchase );
		}

		public void OnUpgradePurchase( GameEvents.UpgradePurchaseEvent upgradePurchaseEvent ) {
			Upgrades.Upgrade upgrade = upgradePurchaseEvent.upgrade;
			if ( upgrade.upgradeDescription.id == fullyUpgradeAchievementDescription.upgradeDescriptionId ) {
				// The level is offset by one, so an upgrade at level 2 reports 3.
				ReportProgress( upgrade.level + 1 );
			}
		}

	}
}
