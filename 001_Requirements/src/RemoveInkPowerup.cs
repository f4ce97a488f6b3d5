/*
 * Component type for the no-ink powerup; all behaviour comes from ActivePowerup.
 */
using UnityEngine;

public class RemoveInkPowerup : ActivePowerup {
	
}
