/*
 * Defines the in-game giant powerup: a 4 second base duration, linked upgrade description id 3002,
 * and GiantPowerup as its component.
 */
using UnityEngine;

namespace Powerups
{
    public class GiantPowerupDescription : PowerupDescription
    {
        public GiantPowerupDescription(int id)
            : base(id)
        {
            // Spans GiantPowerup's 1.5 second scale-up, the Normal phase and the final second of
            // shrinking.
            duration = 4f;
            name = "PowerupInvincibleName";
            iconName = "Shop_img_item_invincibility";

            availableInGame = true;

            linkedUpgradeDescriptionId = 3002;
        }

        public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.AddComponent<GiantPowerup>();
        }

        public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
        {
            return gameObject.GetComponent<GiantPowerup>();
        }
    }
}
