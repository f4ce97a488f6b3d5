// Stand-ins for the platform plugins: GCM push and web/mail views, Prime31 Etcetera, Flurry, Localytics and
// Crittercism. They log the call and answer as the service would when idle.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GCM
{
	static Action<string> s_Registered, s_Unregistered, s_Error;
	static Action<Hashtable> s_Message;
	static Action<int> s_Deleted;
	static void Log(string s) { Debug.Log("[GCM] " + s); }

	public static void Initialize() { Log("Initialize"); }
	public static void SetErrorCallback(Action<string> cb) { s_Error = cb; }
	/// <summary>
	/// No push message ever arrives here, so this handler and the delete-messages handler are
	/// stored but never called.
	/// </summary>
	public static void SetMessageCallback(Action<Hashtable> cb) { s_Message = cb; }
	public static void SetRegisteredCallback(Action<string> cb) { s_Registered = cb; }
	public static void SetUnregisteredCallback(Action<string> cb) { s_Unregistered = cb; }
	public static void SetDeleteMessagesCallback(Action<int> cb) { s_Deleted = cb; }
	/// <summary>Answers on the next frame with a local registration token.</summary>
	public static void Register(string[] senderIds)
	{
		Log("Register " + string.Join(",", senderIds));
		string token = "local-gcm-" + GetDeviceID();
		// No server is contacted: the token is built from the machine name, so every call answers
		// with the same token.
		Engine.RunOnMainThread(() => { if (s_Registered != null) s_Registered(token); });
	}
	public static void Unregister()
	{
		Log("Unregister");
		string token = "local-gcm-" + GetDeviceID();
		Engine.RunOnMainThread(() => { if (s_Unregistered != null) s_Unregistered(token); });
	}
	public static string GetDeviceID() { return Environment.MachineName.ToLowerInvariant(); }
	public static string GetDeviceModel() { return Environment.OSVersion.Platform.ToString(); }
	public static string GetOSVersion() { return Environment.OSVersion.VersionString; }
	public static void ShowWebView(int x, int y, int width, int height, string url) { Log("ShowWebView " + url); }
	public static void ShowWebViewWithHTML(int x, int y, int width, int height, string html) { Log("ShowWebViewWithHTML " + html.Length + " chars"); }
	public static void HideWebView() { Log("HideWebView"); }
	public static void ShowMailView(string subject, string recipient, string body) { Log("ShowMailView " + recipient + ": " + subject); }
}

public static class EtceteraAndroid
{
	static void Log(string s) { Debug.Log("[Etcetera] " + s); }
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore) { Log("askForReview " + title); }
	public static void saveImageToGallery(string pathToPhoto, string title) { Log("saveImageToGallery " + pathToPhoto); }
	public static void scaleImageAtPath(string pathToImage, float scale) { Log("scaleImageAtPath " + pathToImage + " " + scale); }
	/// <summary>
	/// No dialog is shown and no button press ever comes back; Prime31's Etcetera reports the
	/// pressed button through its manager's events.
	/// </summary>
	public static void showAlert(string title, string message, string positiveButton) { Log("showAlert " + title + ": " + message); }
	public static void showAlert(string title, string message, string positiveButton, string negativeButton) { Log("showAlert " + title + ": " + message); }
	public static void showProgressDialog(string title, string message) { Log("showProgressDialog " + message); }
	public static void hideProgressDialog() { Log("hideProgressDialog"); }
	public static void showWebView(string url) { Log("showWebView " + url); }
}

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();
	static void Log(string s) { Debug.Log("[Flurry] " + s); }
	public void onStartSession(string apiKey) { Log("onStartSession"); }
	public void onEndSession() { Log("onEndSession"); }
	public void logEvent(string eventId) { Log("logEvent " + eventId); }
	public void setUserID(string userId) { Log("setUserID " + userId); }
}

public static class LocalyticsAndroid
{
	static void Log(string s) { Debug.Log("[Localytics] " + s); }
	public static void startSession(string appKey) { Log("startSession"); }
	public static void endSession() { Log("endSession"); }
	public static void tagEvent(string eventName) { Log("tagEvent " + eventName); }
	public static void tagEventWithAttributes(string eventName, Dictionary<string, string> attributes) { Log("tagEvent " + eventName + " (" + attributes.Count + " attributes)"); }
	public static void tagScreen(string screen) { Log("tagScreen " + screen); }
}

public static class CrittercismAndroid
{
	static void Log(string s) { Debug.Log("[Crittercism] " + s); }
	public static void Init(string appId) { Log("Init"); }
	public static void SetUsername(string username) { Log("SetUsername " + username); }
	public static void Update() { }
}
