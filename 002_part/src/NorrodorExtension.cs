/*
 * Hides platform differences behind NorrodorExtensionPlatform, whose virtual members default to
 * "not supported": Can* methods return false, getters return null and actions do nothing. Each
 * Can* method reports whether its matching call does anything, and each subclass overrides the
 * pairs its platform offers. The Android subclass forwards to static GCM members, the iOS subclass
 * calls native functions linked into the app, and the simulator subclass keeps every default.
 * CreateNorrodorExtension supplies the instance and always returns the Android one.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class NorrodorExtensionAndroid : NorrodorExtensionPlatform
{
	public NorrodorExtensionAndroid() : base()
	{
		Debug.Log("new NorrodorExtensionAndroid");
	}

	public override bool CanShowWebView()
	{
		return true;
	}
	
	/// <summary>
	/// showIndicator is accepted to match the shared signature but is not passed to GCM.
	/// </summary>
	public override void ShowWebView(int xpos, int ypos, int width, int height, string urlPath, int showIndicator)
	{
	    Debug.Log("ShowWebView called");
		GCM.ShowWebView(xpos, ypos, width, height, urlPath);
	}
	
	public override void ShowWebViewWithHTML(int xpos, int ypos, int width, int height, string htmlBody, int showIndicator)
	{
	    Debug.Log("ShowWebViewWithHTML called");
		GCM.ShowWebViewWithHTML(xpos, ypos, width, height, htmlBody);
	}
	
	public override void HideWebView()
	{
	    Debug.Log("ShowWebView called");
		GCM.HideWebView();
	}
	
	public override bool CanGetDeviceModel()
	{
		return true;
	}
	
	public override string GetDeviceModel()
	{
	    Debug.Log("GetDeviceModel called");
		return GCM.GetDeviceModel();
	}
	
	public override bool CanGetOSVersion()
	{
		return true;
	}
	
	public override string GetOSVersion()
	{
	    Debug.Log("GetOSVersion called");
		return GCM.GetOSVersion();
	}
	
	public override bool CanGetDeviceID()
	{
		return true;
	}
	
	public override string GetDeviceID()
	{
	    Debug.Log("GetDeviceID called");
		return GCM.GetDeviceID();
	}
	
	/// <summary>
	/// Left false, and NativeCopyValue is not overridden, so on Android copying stays the base
	/// no-op.
	/// </summary>
	public override bool CanNativeCopyValue()
	{
		return false;
	}
	
	public override bool CanShowMailView() {
		return true;
	}
	
	public override void ShowMailView(string subject, string recipient, string body) {
	    Debug.Log("ShowMailView called");
		GCM.ShowMailView(subject, recipient, body);
	}
}

public abstract class NorrodorExtensionPlatform
{
    /// <summary>
    /// Protected, so only subclasses can create instances.
    /// </summary>
    protected NorrodorExtensionPlatform()
	{
	}
	
	/// <summary>
	/// Returns a new NorrodorExtensionAndroid on every call, whatever platform is running. The
	/// simulator and iOS classes are never chosen here.
	/// </summary>
	public static NorrodorExtensionPlatform CreateNorrodorExtension()
    {
		return new NorrodorExtensionAndroid();
	}
	
	public virtual bool CanShowWebView()
	{
		return false;
	}
	
	public virtual void ShowWebView(int xpos, int ypos, int width, int height, string urlPath, int showIndicator)
	{
	}
	
	public virtual void ShowWebViewWithHTML(int xpos, int ypos, int width, int height, string htmlBody, int showIndicator)
	{
	}
	
	public virtual void HideWebView()
	{
	}
	
	public virtual bool CanGetDeviceModel()
	{
		return false;
	}
	
	/// <summary>
	/// Null here means the value is not available. Call the getters only after the matching Can*
	/// method returns true.
	/// </summary>
	public virtual string GetDeviceModel()
	{
		return null;
	}
	
	public virtual bool CanGetOSVersion()
	{
		return false;
	}
	
	public virtual string GetOSVersion()
	{
		return null;
	}
	
	public virtual bool CanGetDeviceID()
	{
		return false;
	}
	
	public virtual string GetDeviceID()
	{
		return null;
	}
	
	public virtual bool CanNativeCopyValue()
	{
		return false;
	}
	
	public virtual void NativeCopyValue(string value)
	{
	}
	
	public virtual bool CanShowMailView()
	{
		return false;
	}
	
	public virtual void ShowMailView(string subject, string recipient, string body)
	{
	}
}


/// <summary>
/// Overrides nothing, so every Can* check returns false, every getter returns null and every action
/// does nothing.
/// </summary>
public class NorrodorExtensionSimulator : NorrodorExtensionPlatform
{
	public NorrodorExtensionSimulator() : base()
	{
		Debug.Log("new NorrodorExtensionSimulator");
	}
}

public class NorrodorExtensioniOS : NorrodorExtensionPlatform
{
	/// <summary>
	/// "__Internal" binds these declarations to functions compiled into the iOS app binary itself
	/// rather than to a separate library.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _ShowWebView(int xpos, int ypos, int width, int height, string urlPath, int showIndicator);
	
	[DllImport("__Internal")]
	private static extern void _ShowWebViewWithHTML(int xpos, int ypos, int width, int height, string htmlBody, int showIndicator);
	
	[DllImport("__Internal")]
	private static extern void _HideWebView();
	
	[DllImport("__Internal")]
	private static extern string _GetDeviceModel();
	
	[DllImport("__Internal")]
	private static extern string _GetOSVersion();
	
	[DllImport("__Internal")]
	private static extern string _GetDeviceID();
	
	[DllImport("__Internal")]
	private static extern void _NativeCopyValue(string value);
	
	[DllImport("__Internal")]
	private static extern void _ShowMailView(string subject, string recipient, string body);

	public NorrodorExtensioniOS() : base()
	{
		Debug.Log("new NorrodorExtensioniOS");
	}
	
	public override bool CanShowWebView()
	{
		return true;
	}
	
	public override void ShowWebView(int xpos, int ypos, int width, int height, string urlPath, int showIndicator)
	{
		// Returns early outside the iOS player, so in any other runtime this is a no-op and never
		// calls the native function.
		if (Application.platform != RuntimePlatform.IPhonePlayer)
			return;
			
		_ShowWebView(xpos, ypos, width, height, urlPath, showIndicator);
	}
	
	public override void ShowWebViewWithHTML(int xpos, int ypos, int width, int height, string htmlBody, int showIndicator)
	{
		if (Application.platform != RuntimePlatform.IPhonePlayer)
			return;
			
		_ShowWebViewWithHTML(xpos, ypos, width, height, htmlBody, showIndicator);
	}
	
	public override void HideWebView()
	{
		if (Application.platform != RuntimePlatform.IPhonePlayer)
			return;
			
		_HideWebView();
	}
	
	public override bool CanGetDeviceModel()
	{
		return true;
	}
	
	/// <summary>
	/// Unlike the three web view methods, the getters, the copy call and the mail call have no
	/// platform check, so they always call the native function.
	/// </summary>
	public override string GetDeviceModel()
	{
		return _GetDeviceModel();
	}
	
	public override bool CanGetOSVersion()
	{
		return true;
	}
	
	public override string GetOSVersion()
	{
		return _GetOSVersion();
	}
	
	public override bool CanGetDeviceID()
	{
		return true;
	}
	
	public override string GetDeviceID()
	{
		return _GetDeviceID();
	}
	
	public override bool CanNativeCopyValue()
	{
		return true;
	}
	
	public override void NativeCopyValue(string value)
	{
		_NativeCopyValue(value);
	}
	
	public override bool CanShowMailView()
	{
		return true;
	}
	
	public override void ShowMailView(string subject, string recipient, string body)
	{
		_ShowMailView(subject, recipient, body);
	}
}
