/*
 * Grants a second jump while active by setting the player's jump count to 2 on Restart and back to
 * 1 on Finish.
 */
using UnityEngine;

public class DoubleJumpPowerup : ActivePowerup
{
    public DoubleJumpPowerup()
        : base()
    {

    }

    public override void Restart()
    {
        base.Restart();
        playerController.jumpCount = 2;
    }

    public override void Finish()
    {
        base.Finish();
        playerController.jumpCount = 1;
    }
}
