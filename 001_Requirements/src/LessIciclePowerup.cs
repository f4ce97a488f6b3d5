/*
 * Adds only a typed accessor for its description to the base timed lifecycle.
 */
using UnityEngine;

public class LessIciclePowerup : ActivePowerup
{
    public LessIciclePowerup()
        : base()
    {

    }

    /// <summary>
    /// Null when the description is of another type.
    /// </summary>
    public Powerups.LessIciclePowerupDescription lessIciclePowerupDescription { get { return powerupDescription as Powerups.LessIciclePowerupDescription; } }
}
