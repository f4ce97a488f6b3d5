/*
 * Defines two descriptions. The in-game fish crate pays out fish and links to upgrade description
 * id 3006. The fish doubler creates no active component.
 */
using UnityEngine;

namespace Powerups
{
    public class FishCratePowerupDescription : PowerupDescription
    {
        public int defaultFishCount;

        public FishCratePowerupDescription(int id)
            : base(id)
        {
            // Three seconds, although the crate component can finish itself earlier, as soon as it
            // reaches Normal.
            duration = 3f;
            name = "PowerupFishCrateName";
            iconName = "Shop_img_item_fishcrate";
						
						availableInGame = true;
						
						defaultFishCount = 10;
		        linkedUpgradeDescriptionId = 3006;								
										
				// Both weights are 80, lower than the base default of 100.
				defaultPickWeight = 80;
				pickWeight = 80;		
        }

        public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.AddComponent<FishCratePowerup>();
        }

        public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.GetComponent<FishCratePowerup>();
        }
    }

    /// <summary>
    /// A description only: both component methods return null, so CreateActivePowerup returns null
    /// and applies nothing.
    /// </summary>
    public class FishDoublerPowerupDescription : PowerupDescription
    {
        public FishDoublerPowerupDescription(int id)
            : base(id)
        {
            duration = 0f;
            name = "FishDoublerName";
            descriptionText = "FishDoublerDescription";
            iconName = "coindoublericon";

            availableInGame = false;
            // Limit of 1, overriding the base value of 99.
            limitCount = 1;   
        }

        public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
        {
            return null;
        }

        public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
        {
            return null;
        }
    }
}
