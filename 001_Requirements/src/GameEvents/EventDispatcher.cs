/*
 * Routes game events to listeners by event type. Each type maps to one combined delegate holding
 * all its callbacks, and DispatchEvent calls them in the order they were added. Lookup uses the
 * type argument T, not the runtime type of the event, so listeners registered for a base type do
 * not receive events sent as a subclass type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace GameEvents {

	public class EventDispatcher
	{
		/// <summary>
		/// Holds GameEventCallbackDelegate&lt;T&gt; values stored as object and keyed by typeof(T),
		/// so one dictionary can hold delegates of different types.
		/// </summary>
		private Dictionary<Type, object> eventCallbacks;
	
		public EventDispatcher ()
		{
			eventCallbacks = new Dictionary<Type, object> ();
		}
	
		public void AddEventListener<T> (GameEventCallbackDelegate<T> callback) where T: GameEvent
		{
			if (!eventCallbacks.ContainsKey (typeof(T))) {
				eventCallbacks.Add (typeof(T), callback);
			} else {
				GameEventCallbackDelegate<T> existingCallback = FindCallback<T>();
			
				// Delegates are immutable, so the combined delegate must be written back into the
				// dictionary. Adding the same callback twice makes it run twice.
				existingCallback += callback;
			
				eventCallbacks [typeof(T)] = existingCallback;
			}
		}
	
		public void RemoveEventListener<T> (GameEventCallbackDelegate<T> callback) where T: GameEvent
		{
			Type type = typeof(T);
		
			if (eventCallbacks.ContainsKey (type)) {
				GameEventCallbackDelegate<T> existingCallback = FindCallback<T>();
			
				if (existingCallback != null) {
					existingCallback -= callback;
				
					eventCallbacks [typeof(T)] = existingCallback;
				}
			
				// Removing the key once the last callback is gone keeps HasEventListeners false
				// for types that have no listeners.
				if (existingCallback == null) {
					eventCallbacks.Remove (type);
				}
			}
		}
	
		public bool HasEventListeners<T> () where T : GameEvent
		{
			return eventCallbacks.ContainsKey (typeof(T));
		}
	
		private GameEventCallbackDelegate<T> FindCallback <T> () where T: GameEvent
		{
			Type type = typeof(T);
		
			if (eventCallbacks.ContainsKey (type)) {
				return eventCallbacks [type] as GameEventCallbackDelegate<T>;
			}
		
			return null;
		}
	
		public void DispatchEvent <T> (T gameEvent) where T: GameEvent
		{
			GameEventCallbackDelegate<T> callbackDelegate = FindCallback<T>();
		
			if (callbackDelegate != null) {
				// An exception thrown by one callback stops the remaining callbacks in the chain.
				callbackDelegate (gameEvent);
			}
		}
	}
}
