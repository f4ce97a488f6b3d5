/*
 * Defines the permanent shop booster that activates GotchaMysteryBox, which only logs its
 * activation and deactivation.
 */
using UnityEngine;

namespace Powerups
{
    public class GotchaMysteryBoxDescription : PowerupDescription
    {
        public int percentLess;

        public GotchaMysteryBoxDescription(int id)
            : base(id)
        {
            // Zero duration makes the powerup permanent, so it never ends on a timer.
            duration = 0f;
            name = "MysteryBoxName";
            iconName = "Shop_img_item_mystery";

            availableInGame = false;

            // Passes cost 1000 to SetPurchasableCost; setting shopBooster makes it a shop item.
            SetPurchasableCost(1000);

            shopBooster = new ShopBoosterComponent("mysteryBox");
        }

        public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.AddComponent<GotchaMysteryBox>();
        }

        public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.GetComponent<GotchaMysteryBox>();
        }
    }
}
