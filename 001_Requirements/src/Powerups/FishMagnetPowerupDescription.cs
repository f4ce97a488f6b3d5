/*
 * Defines the in-game fish magnet powerup: a 4 second base duration, linked upgrade description id
 * 3004, and FishMagnetPowerup as its component.
 */
using UnityEngine;

namespace Powerups
{
    public class FishMagnetPowerupDescription : PowerupDescription
    {
        public FishMagnetPowerupDescription(int id)
            : base(id)
        {
            // With ActivePowerup's default endingDuration of 1, Ending begins after 3 seconds
            // unless the upgrade supplies a different duration.
            duration = 4f;
            name = "PowerupFishSuckerName";
            iconName = "Shop_img_item_fishsucker";

            availableInGame = true;
            linkedUpgradeDescriptionId = 3004;
        }

        public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.AddComponent<FishMagnetPowerup>();
        }

        public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.GetComponent<FishMagnetPowerup>();
        }
    }
}
