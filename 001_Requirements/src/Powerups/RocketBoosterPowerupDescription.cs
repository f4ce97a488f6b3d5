/*
 * Turns the plain rocket's defaults into a shop-only booster with its own distance, cost and
 * rocket part, and clears the inherited upgrade link.
 */
using UnityEngine;
namespace Powerups
{
	public abstract class RocketBoosterPowerupDescription : RocketPowerupDescription {
		public RocketBoosterPowerupDescription (int id, string name, string iconName, int distance, int cost) : base (id)
		{
			this.name = name;
			this.iconName = iconName;
			availableInGame = false;
			SetPurchasableCost (cost);
			defaultDistance = distance;
			shopBooster = new ShopBoosterComponent ("rocket forward " + defaultDistance + " meters from the start!");
			rocketPartName = "rocket2";
			linkedUpgradeDescriptionId = 0;
		}

		public override bool TryToApplyPowerup (MonsterController playerController)
		{
			RocketPowerup rocketPowerup = playerController.GetComponent<RocketPowerup>();
			// Adds to an enabled rocket's flyDistance, which IsTimeToEnd reads every frame, so the
			// current flight lands later; returns false when no rocket is active.
			if (rocketPowerup != null && rocketPowerup.enabled) {
				rocketPowerup.flyDistance += defaultDistance;
				return true;
			}
			return false;
		}
	}
}
