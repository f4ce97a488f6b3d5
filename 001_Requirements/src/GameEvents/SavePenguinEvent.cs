/*
 * Carries no data. Dispatch creates and sends one only when a SavePenguinEvent listener is
 * registered.
 */
using UnityEngine;

namespace GameEvents {
	public class SavePenguinEvent : GameEvent
	{
		public SavePenguinEvent ()
		{
		}
	
		public static void Dispatch (EventDispatcher dispatcher)
		{
			if (dispatcher.HasEventListeners<SavePenguinEvent>()) {
				dispatcher.DispatchEvent<SavePenguinEvent> (new SavePenguinEvent ());
			}
		}
	}
}
