/*
 * Defines the permanent shop booster that activates GotchaBoost, which only logs its activation
 * and deactivation.
 */
using UnityEngine;

namespace Powerups
{
    public class GotchaBoostDescription : PowerupDescription
    {
        public int percentLess;

        public GotchaBoostDescription(int id)
            : base(id)
        {
            // Zero duration makes the powerup permanent, so it never ends on a timer.
            duration = 0f;
            name = "BoostBoxName";
            iconName = "Shop_img_item_popsicle";

            availableInGame = false;

            // Passes cost 1000 to SetPurchasableCost; setting shopBooster makes it a shop item.
            SetPurchasableCost(1000);

            shopBooster = new ShopBoosterComponent("GotchaBoost");
        }

        public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.AddComponent<GotchaBoost>();
        }

        public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.GetComponent<GotchaBoost>();
        }
    }
}
