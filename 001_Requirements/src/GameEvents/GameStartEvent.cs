using UnityEngine;

namespace GameEvents {
	/// <summary>
	/// Event sent when a player starts the game.
	/// </summary>
	public class GameStartEvent : GameEvent
	{
		public GameStartEvent ()
		{
		}
	
		public static void Dispatch (EventDispatcher dispatcher)
		{
			if (dispatcher.HasEventListeners<GameStartEvent>()) {
				dispatcher.DispatchEvent<GameStartEvent> (new GameStartEvent ());
			}
		}
	}
}
