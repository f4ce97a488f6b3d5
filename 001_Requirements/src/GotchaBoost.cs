/*
 * Has no gameplay effect of its own; it only logs activation on Restart and deactivation on
 * Finish.
 */
using UnityEngine;

public class GotchaBoost : ActivePowerup
{
    public GotchaBoost()
        : base()
    {
    }

    public override void Restart()
    {
        base.Restart();
        Debug.Log("GotchaBoost Activate");
    }

    public override void Finish()
    {
        base.Finish();
        Debug.Log("GotchaBoost DeActivate");
    }
}
