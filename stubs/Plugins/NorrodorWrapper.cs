// Stand-in for the offer wall Java plugin (com.norrodor.sdk.mocogaunityplugin.NorrodorWrapper) behind
// NorrodorUnityPlugin: an ad service, not rebuilt. It keeps the ids it is given, logs the rest, and never rewards.
using UnityEngine;

namespace Stubs.Plugins
{
	public class NorrodorWrapper
	{
		static string s_AppId = string.Empty, s_SecretKey = string.Empty, s_UserId = string.Empty;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterWithBridge() { AndroidJavaObject.Register("com.norrodor.sdk.mocogaunityplugin.NorrodorWrapper", new NorrodorWrapper()); }

		static void Log(string s) { Debug.Log("[OfferWall] " + s); }
		public static void setCallbackHander(string handlerName) { Log("callback handler " + handlerName); }
		public static void initAppID(string appId, string secretKey) { s_AppId = appId; s_SecretKey = secretKey; }
		public static void showOfferCon(int x, int y, int size) { Log("show"); }
		public static void showOfferConWithOptions(int x, int y, int size, int unit, int align) { Log("show"); }
		public static void hideOfferCon() { Log("hide"); }
		public static void didGiveReward(string rewardTransId) { Log("reward given " + rewardTransId); }
		public static string getUserID() { return s_UserId; }
		public static void setUserID(string userId) { s_UserId = userId; }
		public static string getAppID() { return s_AppId; }
		public static string getSecretKey() { return s_SecretKey; }
		public static string getDeviceId() { return System.Environment.MachineName.ToLowerInvariant(); }
	}
}
