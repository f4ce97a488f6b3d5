/*
 * Defines the permanent shop booster that reduces icicle spawns and ties it to LessIciclePowerup.
 */
using UnityEngine;

namespace Powerups
{
    public class LessIciclePowerupDescription : PowerupDescription
    {
        public int percentLess;    

        public LessIciclePowerupDescription(int id)
            : base(id)
        {
            duration = 0f;
            name = "PowerupLessIciclesName";
            iconName = "Shop_img_item_ice";
			
						availableInGame = false;
						
           SetPurchasableCost(600);
           // Assigned before shopBooster so the shop text can include it: 50 yields "icicles are
           // 50% less likely to spawn".
           percentLess = 50;
           
           shopBooster = new ShopBoosterComponent("icicles are " + percentLess + "% less likely to spawn");
        }
        
        public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.AddComponent<LessIciclePowerup>();
        }

        public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.GetComponent<LessIciclePowerup>();
        }
    }
}
