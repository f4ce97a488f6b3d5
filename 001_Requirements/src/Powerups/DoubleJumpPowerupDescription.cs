/*
 * Configures the double jump booster as a shop item and creates or finds its DoubleJumpPowerup
 * component on the player object.
 */
using UnityEngine;

namespace Powerups
{
    public class DoubleJumpPowerupDescription : PowerupDescription
    {
        public int percentLess;    

        public DoubleJumpPowerupDescription(int id)
            : base(id)
        {
            // Zero duration makes the powerup permanent, so it never enters Ending on its own.
            duration = 0f;
            name = "PowerupDoubleJumpName";
            iconName = "Shop_img_item_doublejump";

            // Not offered during play; assigning shopBooster below is what makes availableInShop
            // true.
            availableInGame = false;

            SetPurchasableCost(800);
                        
            shopBooster = new ShopBoosterComponent("Double jump!");
        }
        
        public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.AddComponent<DoubleJumpPowerup>();
        }

        public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.GetComponent<DoubleJumpPowerup>();
        }
    }
}
