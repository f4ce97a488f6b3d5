/*
 * Defines the extra life bought during play. It reuses ExtraLifePowerup, and its price depends on
 * how many extra lives have already been used.
 */
using UnityEngine;

namespace Powerups
{
    public class IngameExtraLifePowerupDescription : PowerupDescription
    {        
        public int maxCost = 32000;

        public IngameExtraLifePowerupDescription(int id)
            : base(id)
        {
            duration = 0f;
            name = "PowerupExtraLifeName";
            iconName = "extralife";
						
						// No shopBooster is set here, so availableInShop is false for this
						// description.
						availableInGame = false;
						
            SetPurchasableCost(1);
        }
        
        public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.AddComponent<ExtraLifePowerup>();
        }

        public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.GetComponent<ExtraLifePowerup>();
        }
        /// <summary>
        /// Reads the price from the first revival shop entry, indexed by extraLifeUsed: 0 gives the
        /// first listed price, 1 the second. An index past the end of the price list throws.
        /// </summary>
        public int GetCost(int extraLifeUsed)
        {
            int price = DataManager.Inst.PlayerData.shop_info.sItemRevival[0].price[extraLifeUsed];

            return price;
        }
    }
}
