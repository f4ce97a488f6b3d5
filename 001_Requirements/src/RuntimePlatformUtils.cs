/*
 * Maps the running platform to a string tag once, caches it, and checks tag lists against it, with
 * "all" matching any platform.
 */
using UnityEngine;
using System;

public class RuntimePlatformUtils 
{
	public const string PLATFORM_ANDROID = "android";
	public const string PLATFORM_IPAD = "ipad";
	public const string PLATFORM_IPHONE = "iphone";
	public const string PLATFORM_AMAZON = "amazon";	
	
	public const string PLATFORM_OTHERS = "others";
	public const string PLATFORM_ALL = "all";

	private static string _currentPlatform;	
	public static string currentPlatform
	{
		get
		{
			// Computed on first read; later reads return the cached value.
			if (_currentPlatform == null)
			{
				_currentPlatform = GetCurrentPlatformString();
			}
			return _currentPlatform;
		}
	}

	private static string GetCurrentPlatformString() {
		// Android reports amazon when AMAZON_PLATFORM is set; iPhone and every other platform fall
		// through to "others", so the ipad and iphone tags never match.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (GameConstants.AMAZON_PLATFORM) {
				return PLATFORM_AMAZON;
			} else {
				return PLATFORM_ANDROID;
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		return PLATFORM_OTHERS;		
	}
	
	public static bool MatchCurrentPlatform(string[] platforms)
	{
		// A list that contains "all" matches any platform.
		if (Utils.ArrayUtils.Contains(platforms, PLATFORM_ALL))
		{
			return true;
		}
		
		return Utils.ArrayUtils.Contains(platforms, currentPlatform);
	}
}
