/*
 * Defines the permanent shop booster that doubles coins through FishX2Powerup.
 */
using UnityEngine;

namespace Powerups
{
    public class FishX2PowerupDescription : PowerupDescription
    {
        public int percentLess;    

        public FishX2PowerupDescription(int id)
            : base(id)
        {
            // Zero duration makes the powerup permanent, so the multiplier stays at 2 until Finish
            // is called some other way.
            duration = 0f;
            name = "PowerupFishX2Name";
            iconName = "Shop_img_item_doublefish";
			
						availableInGame = false;
						
            // Passes cost 5000 to SetPurchasableCost; the booster is not available as an in-game
            // pickup.
            SetPurchasableCost(5000);
            shopBooster = new ShopBoosterComponent("FishX2");
        }
        
        public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.AddComponent<FishX2Powerup>();
        }

        public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.GetComponent<FishX2Powerup>();
        }
    }
}
