/*
 * Doubles coin gain while active by setting the player's coin multiplier to 2 on Restart and back
 * to 1 on Finish.
 */
using UnityEngine;

public class FishX2Powerup : ActivePowerup
{
    public FishX2Powerup()
        : base()
    {

    }

    public override void Restart()
    {
        base.Restart();
        playerController.coinMultiplier = 2;
    }

    public override void Finish()
    {
        base.Finish();
        playerController.coinMultiplier = 1;
    }
}
