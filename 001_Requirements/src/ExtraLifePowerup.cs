/*
 * Adds no behavior beyond the base timed lifecycle of ActivePowerup.
 */
using UnityEngine;

public class ExtraLifePowerup : ActivePowerup
{
    public ExtraLifePowerup()
        : base()
    {
    }
}
