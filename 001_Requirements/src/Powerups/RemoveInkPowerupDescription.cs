/*
 * Shop-only description of the no-ink powerup. It is never drawn in game, and its two overrides
 * attach or fetch a RemoveInkPowerup component on the game object.
 */
using UnityEngine;

namespace Powerups {
	public class RemoveInkPowerupDescription : PowerupDescription {

		public RemoveInkPowerupDescription (int id) : base(id)
		{
			duration = 0.0f;
			// Default only; RegisterPowerups overwrites it with the server price.
			SetPurchasableCost (500);
			name = "PowerupNoInkSplatsName";
			iconName = "Shop_img_item_noink";
			availableInGame = false;
			shopBooster = new ShopBoosterComponent ("ink won't splatter onto the screen by colliding with a octopus");
		}

		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.AddComponent<RemoveInkPowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.GetComponent<RemoveInkPowerup>();
		}
	}
}
