/*
 * Carries the description of a penguin to listeners. Dispatch creates the event only if an
 * UnlockPenguinEvent listener is registered; otherwise nothing is allocated.
 */
using UnityEngine;

namespace GameEvents {
	public class UnlockPenguinEvent : GameEvent
	{
		public PenguinDescription penguinDescription;
	
		public UnlockPenguinEvent (PenguinDescription penguinDescription)
		{
			this.penguinDescription = penguinDescription;
		}
	
		public static void Dispatch (EventDispatcher dispatcher, PenguinDescription penguinDescription)
		{
			if (dispatcher.HasEventListeners<UnlockPenguinEvent>()) {
				dispatcher.DispatchEvent<UnlockPenguinEvent> (new UnlockPenguinEvent (penguinDescription));
			}
		}
	}
}
