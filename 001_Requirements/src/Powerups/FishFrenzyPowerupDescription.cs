/*
 * Defines the in-game fish frenzy powerup: a 3 second base duration, linked upgrade description id
 * 3003, and the pickup type that FishFrenzyPowerup swaps in.
 */
using UnityEngine;

namespace Powerups
{
    public class FishFrenzyPowerupDescription : PowerupDescription
    {
        public FishPickupDescription fishFrenzyPickupDescription;

        public FishFrenzyPowerupDescription(int id)
            : base(id)
        {
            duration = 3f;
            name = "PowerupFishBonusName";
            iconName = "Shop_img_item_fishfrenzy";

            availableInGame = true;
            linkedUpgradeDescriptionId = 3003;

            // Resolved once, at construction, as the red fish pickup description from
            // FishPickupGenerator.
            fishFrenzyPickupDescription = FishPickupGenerator.GetFishPickupDescription<RedFishPickupDescription>();
        }

        public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.AddComponent<FishFrenzyPowerup>();
        }

        public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.GetComponent<FishFrenzyPowerup>();
        }
    }
}
