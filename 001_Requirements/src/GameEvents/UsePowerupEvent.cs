/*
 * Sends listeners the description of a powerup from the Powerups namespace. Dispatch skips
 * building the event when no UsePowerupEvent listener is registered.
 */
using UnityEngine;
using Powerups;

namespace GameEvents {
	public class UsePowerupEvent : GameEvent
	{
		public PowerupDescription powerupDescription;
	
		public UsePowerupEvent (PowerupDescription powerupDescription)
		{
			this.powerupDescription = powerupDescription;
		}
	
		public static void Dispatch (EventDispatcher dispatcher, PowerupDescription powerupDescription)
		{
			if (dispatcher.HasEventListeners<UsePowerupEvent>()) {
				dispatcher.DispatchEvent<UsePowerupEvent> (new UsePowerupEvent (powerupDescription));
			}
		}
	}
}
