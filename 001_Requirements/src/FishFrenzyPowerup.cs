/*
 * Swaps every fish pickup currently in the scene for the frenzy pickup type on Restart, and swaps
 * them back to the generator's default type on Finish.
 */
using UnityEngine;

public class FishFrenzyPowerup : ActivePowerup
{
    public FishFrenzyPowerup()
        : base()
    {

    }

    public override void Restart()
    {
        base.Restart();
        
        // Only pickups that exist at this moment are replaced; pickups spawned later are not
        // touched here.
        ReplaceFishPickup(fishFrenzyPowerupDescription.fishFrenzyPickupDescription);
    }

    public Powerups.FishFrenzyPowerupDescription fishFrenzyPowerupDescription
    {
        get
        {
            return powerupDescription as Powerups.FishFrenzyPowerupDescription;
        }
    }    
    
    public override void Finish()
    {
        base.Finish();
        ReplaceFishPickup(FishPickupGenerator.defaultFishPickupDescription);
    }

    private void ReplaceFishPickup(FishPickupDescription fishPickupDescription)
    {
        // Finds active objects tagged FishPickup; if there are none, nothing is swapped.
        var fishPickups = GameObject.FindGameObjectsWithTag("FishPickup");
        foreach (var fishPickup in fishPickups)
        {
            MainGame.instance.fishPickupGenerator.SwapFishPickup(fishPickupDescription, fishPickup);
        }
    }
}
