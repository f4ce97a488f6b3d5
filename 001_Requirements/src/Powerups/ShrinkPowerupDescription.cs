/*
 * In-game shrink pickup lasting 4 seconds, linked to upgrade description 3005, that attaches
 * ShrinkPowerup to the player. RegisterPowerups adds it only for non-guest players.
 */
using UnityEngine;

namespace Powerups
{
	public class ShrinkPowerupDescription : PowerupDescription {

        public ShrinkPowerupDescription (int id) : base(id)
		{
			duration = 4.0f;
			name = "PowerupMiniMeName";
			iconName = "Shop_img_item_minime";
			availableInGame = true;
			linkedUpgradeDescriptionId = 3005;
		}

		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.AddComponent<ShrinkPowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.GetComponent<ShrinkPowerup>();
		}
	}
}
