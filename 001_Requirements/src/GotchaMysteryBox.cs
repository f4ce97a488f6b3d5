/*
 * Has no gameplay effect of its own; it only logs activation on Restart and deactivation on
 * Finish.
 */
using UnityEngine;

public class GotchaMysteryBox : ActivePowerup
{
    public GotchaMysteryBox()
        : base()
    {

    }

    public override void Restart()
    {
        base.Restart();
        Debug.Log("MysteryBox Activate");
    }

    public override void Finish()
    {
        base.Finish();
        Debug.Log("MysteryBox DeActivate");
    }
}
