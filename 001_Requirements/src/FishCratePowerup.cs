/*
 * Pays out a batch of fish as soon as the powerup reaches the Normal state, then finishes itself.
 */
using UnityEngine;

public class FishCratePowerup : ActivePowerup
{
    public FishCratePowerup()
        : base()
    {

    }

    /// <summary>
    /// Null when the assigned description is not a FishCratePowerupDescription.
    /// </summary>
    public Powerups.FishCratePowerupDescription fishCratePowerupDescription { get { return powerupDescription as Powerups.FishCratePowerupDescription; } }

    /// <summary>
    /// Prefers the fish count from the latest applicable upgrade component. Without one, it falls
    /// back to the description's default count (10 as set in its constructor).
    /// </summary>
    private int GetFishCount()
    {
        if (upgrade != null)
        {
            var fishCrateCountUpgradeComponent = upgrade.GetLatestAppearingUpgradeComponent<Upgrades.Descriptions.FishCrateCountUpgradeComponent>();

            if (fishCrateCountUpgradeComponent != null)
            {
                return fishCrateCountUpgradeComponent.fishCount;
            }
        }

        return fishCratePowerupDescription.defaultFishCount;
    }
    
    protected override void UpdateNormal()
    {
        // The payout waits while a start animation is still assigned. Finish runs in the same call
        // and disables Update, so the reward is given once per activation.
        if (powerupStartAnimation == null)
        {
            MainGame.instance.RewardCoinsWithFlycons(GetFishCount());
            Finish();
        }
    }    
}
