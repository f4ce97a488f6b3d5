namespace GameEvents
{
	/// <summary>
	/// This delegate defines the signature that an event subscriber must adhere to
	/// </summary>
	public delegate void GameEventCallbackDelegate<T>( T gameEvent ) where T : GameEvent;
}
