using UnityEngine;

public class AndroidTstore : MonoBehaviour {
	private static AndroidJavaObject _plugin;
	
	static AndroidTstore()
	{
		#if UNITY_ANDROID
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		using (AndroidJavaClass jc = new AndroidJavaClass("kr.co.solvilor.inapp.tstore.tstoreBridge")) {
			_plugin = jc.CallStatic<AndroidJavaObject>("instance");
		}
		#endif
	}
	
	public static void Initialize()
	{
		if (_plugin != null)
		{
			Debug.Log("AndroidTstore already initialized.");
			return;
		}
		
		using (AndroidJavaClass jc = new AndroidJavaClass("kr.co.solvilor.inapp.tstore.tstoreBridge")) {
			_plugin = jc.CallStatic<AndroidJavaObject>("instance");
		}
	}
	
	public static bool Purchase(string AID, string ItemID, string productName, string TID,
	                            Del _delegate,
	                            Del _errorDelegate)
	{
		TstoreEventListener.TstoreDelegate = _delegate;
		TstoreEventListener.TstoreDelegateError = _errorDelegate;
		
		return _plugin.Call<bool>("PurchaseTIAP", AID, ItemID, productName, TID);
	}

	public static void Exit()
	{
		Debug.Log("Android Tstore Exit Called");
		_plugin.Call("exit");
	}
	
}
