/*
 * Carries a collected pickup object and a distance to listeners. Dispatch builds the event only
 * when a CollectFishEvent listener is registered, so an event nobody listens for allocates
 * nothing.
 */
using UnityEngine;

namespace GameEvents {
	public class CollectFishEvent : GameEvent
	{
		public GameObject pickup;
		public float distance;
	
		public CollectFishEvent (GameObject pickup, float distance)
		{
			this.pickup = pickup;
			this.distance = distance;
		}
	
		public static void Dispatch (EventDispatcher dispatcher, GameObject pickup, float distance)
		{
			if (dispatcher.HasEventListeners<CollectFishEvent>()) {
				dispatcher.DispatchEvent<CollectFishEvent> (new CollectFishEvent (pickup, distance));
			}
		}
	}
}
