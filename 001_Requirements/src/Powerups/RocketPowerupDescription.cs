/*
 * Describes the in-game rocket pickup: a 200-unit flight showing the rocket part, linked to
 * upgrade description 3007. It attaches or fetches RocketPowerup components on the player object.
 */
using UnityEngine;

namespace Powerups
{
	public class RocketPowerupDescription : PowerupDescription {
		public float defaultDistance;
		public string rocketPartName;
		public RocketPowerupDescription (int id) : base(id)
		{
			duration = 0.0f;
			name = "PowerupRocketRideName";
			iconName = "Shop_img_item_rocket";
			availableInGame = true;
			// GetFlyDistance uses this unless an upgrade supplies a distance.
			defaultDistance = 200;
			linkedUpgradeDescriptionId = 3007;
			rocketPartName = "rocket";
		}

		public override bool IsPermanent ()
		{
			return false;
		}

		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.AddComponent<RocketPowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.GetComponent<RocketPowerup>();
		}
	}
}
