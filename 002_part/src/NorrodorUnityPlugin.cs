/*
 * Static bridge to a Java wrapper class for the offer service on Android, where each method makes
 * one static Java call by name through a shared AndroidJavaClass. init loads that class once.
 * RegisterCallbackHandler and InitAppID call init themselves, but the other methods use
 * norrodorPlugin directly and need one of those to have run first. ConvertRewardResult turns a
 * delimited reward string into a dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NorrodorUnityPlugin : MonoBehaviour
{	
	public const string RewardTransId = "reward_trans_id";
	public const string RewardAmount = "reward_amount";
	public const string RewardId = "reward_id";
	public const string RewardName = "reward_name";
	public const string UserId = "user_id";
	
	static public AndroidJavaClass norrodorPlugin;
	
	static public void init()
	{
		// The class is created only on the first call, and later calls reuse it.
		if (norrodorPlugin == null) {
			print("Loading NorrodorUnityPlugin");
			norrodorPlugin = new AndroidJavaClass("com.norrodor.sdk.mocogaunityplugin.NorrodorWrapper");
		}
	}
	
	static public void RegisterCallbackHandler(string handlerName) {
    	NorrodorUnityPlugin.init()	;		
		norrodorPlugin.CallStatic("setCallbackHander", handlerName);
	}
	
	static public void InitAppID(string appID, string secretKey) {
    	NorrodorUnityPlugin.init()	;
		norrodorPlugin.CallStatic("initAppID", appID, secretKey);
	}
	
	static public void ShowOfferCon(int x, int y, int size) {
		// If init has not run yet, norrodorPlugin is null and this throws NullReferenceException,
		// as do the other methods below that skip init.
		norrodorPlugin.CallStatic("showOfferCon", x, y, size);
	}
	
	static public void ShowOfferConWithOptions(int x, int y, int size, int unit, int align) {
		norrodorPlugin.CallStatic("showOfferConWithOptions", x, y, size, unit, align);
	}
	
	static public void HideOfferCon() {
		norrodorPlugin.CallStatic("hideOfferCon");
	}
	
	static public void DidGiveReward(string rewardTransId) {
		norrodorPlugin.CallStatic("didGiveReward", rewardTransId);
	}
	
	static public string GetUserID() {
		return norrodorPlugin.CallStatic<string>("getUserID");
	}
	
	static public void SetUserID(string userID) {
		norrodorPlugin.CallStatic("setUserID", userID);
	}
	
	static public string GetAppID() {
		return norrodorPlugin.CallStatic<string>("getAppID");
	}
	
	static public string GetSecretKey() {		
		return norrodorPlugin.CallStatic<string>("getSecretKey");
	}
	
	static public string GetDeviceId() {
		return norrodorPlugin.CallStatic<string>("getDeviceId");
	}
	
	/// <summary>
	/// Splits the input on '|' into entries and each entry on ':' into a key and a value. Entries
	/// without ':' or with an empty value are skipped, a value stops at any second ':', and a
	/// repeated key keeps its last value. For example "reward_id:7|reward_name:gem|user_id:" gives
	/// reward_id=7 and reward_name=gem. A null input throws.
	/// </summary>
	static public Dictionary<string, string> ConvertRewardResult(string rewardResult) {
		Dictionary<string, string> resultDic = new Dictionary<string, string>();
		string[] results = rewardResult.Split('|');
		foreach(string result in results) {
			string[] resultSplit = result.Split(':');
			if(resultSplit.Length > 1 && !String.IsNullOrEmpty(resultSplit[1])) {
				resultDic[resultSplit[0]] = resultSplit[1];
			}
		}
		return resultDic;
	}	
	
}

public enum NorrodorOfferConAlign {
	ICON_ALIGN_LEFT_TOP 		= 1, 
	ICON_ALIGN_RIGHT_TOP 		= 2, 
	ICON_ALIGN_LEFT_BOTTOM 		= 3, 
	ICON_ALIGN_RIGHT_BOTTOM 	= 4
}

public enum NorrodorOfferConSize {
	OFFER_ICON_SMALL 	= -1,
	OFFER_ICON_NORMAL 	= -2,
	OFFER_ICON_LARGE 	= -3
}

public enum NorrodorOfferConUnit {	
	COMPLEX_UNIT_PX 	= 0,
	COMPLEX_UNIT_DIP 	= 1
}
