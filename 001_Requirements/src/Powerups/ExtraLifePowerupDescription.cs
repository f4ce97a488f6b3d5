/*
 * Defines the extra life booster sold in the shop and ties it to the ExtraLifePowerup component.
 */
using UnityEngine;

namespace Powerups
{
    public class ExtraLifePowerupDescription : PowerupDescription
    {        
        public ExtraLifePowerupDescription(int id)
            : base(id)
        {
            // Zero duration marks the powerup as permanent, so its active component never times
            // out.
            duration = 0f;
            name = "PowerupExtraLifeName";
						iconName = "extralife";
						
						availableInGame = false;
						
            SetPurchasableCost(1000);
            // Setting shopBooster makes IsShopBooster and availableInShop return true; the string
            // is its shop text.
            shopBooster = new ShopBoosterComponent("(used when player dies) penguin gets revived after death");
        }
        
        public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.AddComponent<ExtraLifePowerup>();
        }

        public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.GetComponent<ExtraLifePowerup>();
        }
    }
}
