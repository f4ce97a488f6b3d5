/*
 * Receives store event messages by name, logs them and passes each one to the static
 * TstoreDelegate or TstoreDelegateError, which must be assigned before any event arrives.
 */
using UnityEngine; 
using MiniJSON;

public class TstoreEventListener : MonoBehaviour {
 
	public static Del TstoreDelegate;
	public static Del TstoreDelegateError;

  	public void TstoreEvent(string message) {	
   		Debug.Log("TstoreEvent : " + message);	   
		TstoreDelegate(message);
	}

	public void TstoreEventForError(string message) {	
   		Debug.Log("TstoreEventForError : " + message);	   
		TstoreDelegateError(message);
	}
}
