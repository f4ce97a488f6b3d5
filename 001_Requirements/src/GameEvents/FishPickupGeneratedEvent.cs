/*
 * Hands a newly made pickup object to listeners. Dispatch builds the event only when a
 * FishPickupGeneratedEvent listener exists.
 */
using UnityEngine;

namespace GameEvents {
	public class FishPickupGeneratedEvent : GameEvent
	{
		public GameObject pickup;
	
		public FishPickupGeneratedEvent (GameObject pickup)
		{
			this.pickup = pickup;
		}
	
		public static void Dispatch (EventDispatcher dispatcher, GameObject pickup)
		{
			if (dispatcher.HasEventListeners<FishPickupGeneratedEvent>()) {
				dispatcher.DispatchEvent<FishPickupGeneratedEvent> (new FishPickupGeneratedEvent (pickup));
			}
		}
	}
}
