using UnityEngine;

public class KakaoEventListener : MonoBehaviour {
	public static Del KakaoDelegate;
	
	public void KakaoEvent(string message)
	{
		Debug.Log("KakaoEvent : " + message );
		KakaoDelegate(message);
	}
}

/*
 * @brief     : 카카오 플러그인
 */		      
public class NorrodorKakao {
	public static AndroidJavaObject _activity;
	
	private static AndroidJavaObject _plugin;
	
	static NorrodorKakao()
	{
		#if UNITY_ANDROID
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		// get plugin class instance from android java
		using (AndroidJavaClass jc = new AndroidJavaClass("com.norrodor.kakao.KakaoPlugin")) {
			_plugin = jc.CallStatic<AndroidJavaObject>("instance");
		}
		#endif
	}

	public static void Init(bool DEBUG,
	                          string CLIENT_ID,
	                          string CLIENT_SECRET,
	                          string CLIENT_REDIRECT_URI,
	                          string PREF_KEY)
	{
		_plugin.Call("InitKakao", DEBUG, CLIENT_ID, CLIENT_SECRET, CLIENT_REDIRECT_URI, PREF_KEY);
	}
	
	public static bool IsKakaoValid()
	{
		return _plugin.Call<bool>("kakaoIsValid");
	}
	
	public static void KakaoLogin(Del delegateFunction)
	{
		KakaoEventListener.KakaoDelegate = delegateFunction;
		_plugin.Call("kakaoLogin");
	}
	
	public static void KakaoMyInfo(Del delegateFunction)
	{
		KakaoEventListener.KakaoDelegate = delegateFunction;
		_plugin.Call("kakaoMyinfo");
	}
	
	public static void KakaoFriends(Del delegateFunction)
	{
		KakaoEventListener.KakaoDelegate = delegateFunction;
		_plugin.Call("kakaoFriends");
	}
	
	public static void KakaoUnregist(Del delegateFunction)
	{
		KakaoEventListener.KakaoDelegate = delegateFunction;
		_plugin.Call("kakaoUnregist");
	}
	
	public static void KakaoLogout(Del delegateFunction)
	{
		KakaoEventListener.KakaoDelegate = delegateFunction;
		_plugin.Call("kakaoLogout");
	}
	
	public static void KakaoSendMsg(string userId, string msg, string executeURL, Del delegateFunction)
	{
		_plugin.Call("kakaoSendMessage", userId, msg, executeURL);
		KakaoEventListener.KakaoDelegate = delegateFunction;
	}
	
	public static void KakaoSendPayment(string platform, float price, string currency, Del delegateFunction)
	{
		_plugin.Call("kakaoSendPayment", platform, price, currency);
		KakaoEventListener.KakaoDelegate = delegateFunction;
	}
	
	public static void KakaoSendLinkMsg(string userId, string msg, string templateId, string imageURL,int width,int height, Del delegateFunction)
	{
		_plugin.Call("kakaoSendLinkMessage", userId, msg, templateId, imageURL,width,height);
		KakaoEventListener.KakaoDelegate = delegateFunction;
	}
	
	public static void KakaoPostingStory(string executeURL, byte[] imageBuffer, Del delegateFunction)
	{
		_plugin.Call("kakaoPosting", executeURL, imageBuffer);
		KakaoEventListener.KakaoDelegate = delegateFunction;
	}
	
}
