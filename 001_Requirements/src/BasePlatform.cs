/*
 * Provides the default platform-services layer: a factory plus virtual hooks for language lookup,
 * review prompts, screenshots, web pages, directory deletion, native loading animations, alerts
 * and notification badges. Most hooks do nothing or return a neutral value, so each platform
 * subclass overrides only what it supports. Screenshot capture goes through GetScreenshotPath and
 * UseFileNameInCaptureScreenshot, so a subclass that overrides either one changes where the
 * capture is written.
 */
using UnityEngine;
using System;
using System.IO;

public abstract class BasePlatform
{
	protected BasePlatform() {
		
	}
	
	/// <summary>
	/// Always builds an AndroidPlatform, whatever the runtime.
	/// </summary>
	public static BasePlatform CreatePlatform()
	{
		return new AndroidPlatform();
	}
		
	public virtual string GetCurrentLanguage()
	{
		SystemLanguage lang = Application.systemLanguage;
		// An unrecognized system language yields null instead of the text "Unknown", so callers
		// must handle null; otherwise the enum name is returned, for example "English".
		if (lang == SystemLanguage.Unknown)
		{
			return null;
		}
		else
		{
			return lang.ToString();
		}
	}
	
	public virtual void AskForReview(int launchCount, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string  message, string iTunesAppId, string appPackageName) {
		/* Only supported on IOS and Android */			
	}
	
	// Open the review page for user to review the app, in AppStore or Amazon GMP
	// iTuneAppId is identifier of app on IOS
	// package name is identifier of app on Android
	public virtual void OpenAskForReviewPage(string iTuneAppId, string appPackageName) {
	}
	
		// Only supported on IOS and Android
	public virtual void CaptureScreenshotToPhotoAlbum()
	{
	}
	
	public virtual string GetScreenshotPath(string fileName)
	{
		return Application.persistentDataPath + "/" + fileName;
	}
	
	public virtual void CaptureScreenshot(string fileName)
	{
		// Any file already at the target path is deleted first, so an earlier capture does not
		// remain there.
		String path = GetScreenshotPath(fileName);
		if (File.Exists(path))
		{
			File.Delete(path);
		}
		// The subclass decides whether the capture call gets the bare file name or the full
		// persistent-data path; the base returns false, so the full path is used.
		if (UseFileNameInCaptureScreenshot())
		{
			Application.CaptureScreenshot(fileName);
		}
		else
		{
			Application.CaptureScreenshot(path);
		}
	}
	
	protected virtual bool UseFileNameInCaptureScreenshot()
	{
		return false;
	}
	
	public virtual void CopyImageToPhotoAlbum(string path, string title)
	{
	}	
	
	public virtual void ShowWebPage(string url)
	{
		Application.OpenURL(url);
	}
	
	public virtual void DeleteDirectory(string path, bool recreate) 
	{
		// Deletion is recursive and removes the contents too; with recreate true the result is an
		// empty directory, whether or not it existed before.
		if (Directory.Exists(path))
		{
	        Directory.Delete(path, true);
    	}
		if (recreate)
		{
			Directory.CreateDirectory(path);
		}
	}
	
	public virtual bool SupportNativeLoadingAnimation()
	{
		return false;
	}
	
	/// <summary>
	/// Reports blocking even though the base class shows no native animation.
	/// </summary>
	public virtual bool IsNativeLoadingAnimationBlocking()
	{
		return true;
	}
	
	public virtual void ShowNativeLoadingAnimation(string message)
	{
	}
	
	public virtual void HideNativeLoadingAnimation()
	{
	}
	
	public virtual void showNativeAlert(string title, string message, string[] buttons)
	{
		DebugUtils.Log("BasePlatform.showNativeAlert not supported: title=" + title + " message=" + message);
	}
	
	public virtual bool SupportScreenshotResizing()
	{
		return false;
	}

	public virtual void ResizeScreenshot(string filePath, int width, int height, float scale)
	{
	}

	public virtual void RegisterNotifications()
	{

	}

	public virtual void UnregisterNotifications()
	{

	}

	public virtual int GetBadgeCount()
	{
		// With no badge support the count is zero.
		return 0;
	}

	public virtual void SetBadgeCount(int count)
	{

	}
}
