/*
 * Lazily created app-wide singleton that sets up managers at start-up. Start computes the UI scale
 * against a 720×1280 base and creates a persistent Global object. That object holds the popup,
 * network, heart, score-reset and loading components, a GUI parent and the native plugin
 * listeners. Start then shows the splash, which leads to LoginSceneStart. It also wraps platform
 * calls and the encoding helpers used for server values.
 */
using System;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
///  앱 전체에서 하나. GameStarter 가 Start 를 부르면 매니저들을 만들고 스플래시를 띄운다.
///  스플래시가 끝나면 LoginSceneStart 로 로그인 씬을 연다.
/// </summary>
public class Global
{
	private const string SPLASH_RES_PATH = "UI/SplashScene";
	private const string LOGIN_SCENE_PATH = "Scenes/LoginScene";
	private const float UI_BASE_WIDTH = 720f;
	private const float UI_BASE_HEIGHT = 1280f;

	private static Global s_Inst;

	public static Global Inst {
		get {
			if (s_Inst == null) {
				s_Inst = new Global();
			}
			return s_Inst;
		}
	}

	public PopupManager PopupMgr;
	public INetworkManager NetworkMgr;
	public LoadingUI LoadingUI;
	public HeartGenManager HeartGenMgr;
	public ScoreResetTimeManager ScoreResetMgr;
	public GameObject GUIParentObj;
	public bool isShowLogo;
	public bool IsShowOfferCon;
	public bool isCheckEndOfferCon;
	public float WidthScale = 1f;
	public float HeightScale = 1f;

	// 서버에 보내는 OS 번호: 1 안드로이드, 2 아이폰
	public int ostype {
		get { return IsIPhone() ? 2 : 1; }
	}

	public void Start()
	{
		// For example, a 1080×1920 screen gives WidthScale 1.5 and HeightScale 1.5.
		WidthScale = Screen.width / UI_BASE_WIDTH;
		HeightScale = Screen.height / UI_BASE_HEIGHT;

		GameObject globalObj = new GameObject("Global");
		// Keeps the managers, and every object parented below, alive across scene loads.
		Object.DontDestroyOnLoad(globalObj);
		PopupMgr = globalObj.AddComponent<PopupManager>();
		NetworkMgr = new GameObject("NetworkManager").AddComponent<WWWNetworkManager>();
		((WWWNetworkManager)NetworkMgr).transform.parent = globalObj.transform;
		HeartGenMgr = globalObj.AddComponent<HeartGenManager>();
		ScoreResetMgr = globalObj.AddComponent<ScoreResetTimeManager>();
		LoadingUI = globalObj.AddComponent<LoadingUI>();

		GUIParentObj = new GameObject("GUIParent");
		GUIParentObj.transform.parent = globalObj.transform;

		// 플러그인이 UnitySendMessage 로 부르는 이름
		new GameObject("KakaoEventListener").AddComponent<KakaoEventListener>().transform.parent = globalObj.transform;
		new GameObject("TstoreEventListener").AddComponent<TstoreEventListener>().transform.parent = globalObj.transform;

		// Requires the splash prefab at this Resources path; if it is missing, Instantiate fails
		// before the login menu is scheduled.
		GameObject splash = Object.Instantiate(Resources.Load(SPLASH_RES_PATH)) as GameObject;
		splash.GetComponent<SplashScene>().DelayLoadLoginMenu();
	}

	public void LoginSceneStart()
	{
		// MainController is created once and kept across scenes, so later calls only switch the
		// root scene.
		if (MainController.instance == null) {
			GameObject mainControllerObj = new GameObject("MainController");
			Object.DontDestroyOnLoad(mainControllerObj);
			mainControllerObj.AddComponent<MainController>();
		}
		MainController.instance.SetRootScene(LOGIN_SCENE_PATH);
	}

	#region Platform

	public bool IsAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	public bool IsIPhone()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}

	public string GetDeviceID()
	{
		return GCM.GetDeviceID();
	}

	public string GetDeviceModel()
	{
		return GCM.GetDeviceModel();
	}

	public string GetOSVersion()
	{
		return GCM.GetOSVersion();
	}

	public void GoURL(string url)
	{
		Application.OpenURL(url);
	}

	public void ShowWebView(int x, int y, int width, int height, string url, bool closeButton)
	{
		GCM.ShowWebView(x, y, width, height, url);
	}

	public void ShowWebViewWithHTML(int x, int y, int width, int height, string html, bool closeButton)
	{
		GCM.ShowWebViewWithHTML(x, y, width, height, html);
	}

	public void HideWebView()
	{
		GCM.HideWebView();
	}

	public void ShowMailView(string subject, string recipient, string body)
	{
		GCM.ShowMailView(subject, recipient, body);
	}

	#endregion

	#region Encoding

	// 서버 프로토콜의 값 감추기: UTF-8 바이트를 key(요청 시각) 바이트와 XOR 한 뒤 Base64
	public string Encode(string data, string key)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(data ?? string.Empty);
		// A null or empty key falls back to "0", which keeps the modulo below from dividing by
		// zero.
		byte[] keyBytes = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(key) ? "0" : key);
		for (int i = 0; i < bytes.Length; i++) {
			// The key repeats. With a 3-byte key, data index 3 uses key index 0, since 3 % 3 = 0.
			// XOR is its own inverse, so the same key reverses it.
			bytes[i] ^= keyBytes[i % keyBytes.Length];
		}
		return Convert.ToBase64String(bytes);
	}

	public static string Base64Encoding(string text, Encoding encoding)
	{
		return Convert.ToBase64String(encoding.GetBytes(text));
	}

	public static string Base64Decoding(string base64, Encoding encoding)
	{
		// FromBase64String throws FormatException when the input is not valid Base64.
		return encoding.GetString(Convert.FromBase64String(base64));
	}

	public int ConvertToGameServerUnixTimestamp(DateTime time)
	{
		// Unix seconds. Local times are converted to UTC first, and the result must fit in int, at
		// most 2147483647 seconds.
		return (int)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}

	#endregion
}
