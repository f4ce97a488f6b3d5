/*
 * Owns the single scene root and app-wide state. Awake publishes the static instance, loads stored
 * prefs and starts analytics. After login, LatedAwake and LatedStart set up the promotion manager,
 * register for push and switch the root to the main menu. SetUserData restores the weekly
 * challenge from prefs onto a new local player, and SaveGame writes it back with the achievements
 * before flushing prefs, both on pause and on quit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Achievements;
using GameEvents;

/// <summary>
///  씬 전환과 게임 전체 상태(로컬 플레이어, 업적, 게임 이벤트)를 맡는다.
///  씬은 Resources 의 루트 오브젝트 하나이고, SetRootScene 이 지금 씬을 지우고 새 씬을 만든다.
/// </summary>
public class MainController : MonoBehaviour
{
	private const string MAIN_MENU_SCENE_PATH = "Scenes/MainMenuScene";
	private const string LOCALYTICS_APP_KEY = "YOUR_LOCALYTICS_APP_KEY";
	// 이번 주 도전의 진행도 (설명 id 와 WeeklyChallenge 의 저장 데이터)
	private const string WEEKLY_CHALLENGE_ID_KEY = "WeeklyChallengeId";
	private const string WEEKLY_CHALLENGE_KEY = "WeeklyChallenge";

	// 게임 정의 XML (Resources 아래)
	private static readonly string[] XML_RES_PATHS = new string[] {
		"Xml/Localization", "Xml/TrackSections", "Xml/Achievements", "Xml/Upgrades", "Xml/Items",
	};

	/// <summary>
	/// Set in Awake, so it is null until this component has woken.
	/// </summary>
	public static MainController instance;

	public LocalPlayer localPlayer;
	public bool isGuestLogin;
	public bool isOpenInvitePopup;
	public AchievementManager achievementManager;
	public NewUserPromotionManager newUserPromotionManager;
	public EventDispatcher gameEventDispatcher = new EventDispatcher();
	/// <summary>
	/// Holds Time.fixedDeltaTime as it was at Awake.
	/// </summary>
	public float defaultFixedDeltaTime;

	// 기기에 남기는 값들(Prefs)은 압축해서 저장한다
	private DataStorage m_DataStorage = new LocalDataStorage { useDataCompression = true };
	private GameObject m_RootScene;
	private GameObject m_AudioListenerObj;
	private BasePlatform m_Platform;

	void Awake()
	{
		instance = this;
		// Prefs are loaded first so that later setup can read stored values.
		Prefs.Load(m_DataStorage);
		defaultFixedDeltaTime = Time.fixedDeltaTime;
		m_Platform = BasePlatform.CreatePlatform();
		m_AudioListenerObj = new GameObject("AudioListener");
		m_AudioListenerObj.AddComponent<AudioListener>();
		m_AudioListenerObj.transform.parent = transform;
		AnalyticManager.analytic = new LocalyticAnalytic();
		AnalyticManager.analytic.StartSession(LOCALYTICS_APP_KEY);
	}

	// 앱이 뒤로 가거나 끝날 때 저장한다
	void OnApplicationPause(bool pause)
	{
		if (pause) {
			SaveGame();
		}
	}

	void OnApplicationQuit()
	{
		SaveGame();
		AnalyticManager.analytic.EndSession();
	}

	#region Scenes

	/// <summary>
	/// Destroy is deferred to the end of the frame, so the old and new roots exist together for the
	/// rest of that frame.
	/// </summary>
	public void SetRootScene(string scenePath)
	{
		if (m_RootScene != null) {
			Destroy(m_RootScene);
		}
		m_RootScene = Instantiate(Resources.Load(scenePath)) as GameObject;
	}

	/// <summary>
	/// Needs a root set by SetRootScene. Objects created here are destroyed along with that root
	/// when the scene changes.
	/// </summary>
	public GameObject InstantiateGameObjectUnderRootScene(string resourcePath)
	{
		GameObject go = Instantiate(Resources.Load(resourcePath)) as GameObject;
		go.transform.parent = m_RootScene.transform;
		return go;
	}

	public void AttachToUIRootScene(Transform uiTransform)
	{
		uiTransform.parent = m_RootScene.transform;
	}

	public void SetGlobaAudioListenerFollowTarget(Transform target)
	{
		m_AudioListenerObj.transform.parent = target;
		m_AudioListenerObj.transform.localPosition = Vector3.zero;
	}

	#endregion

	/// <summary>
	/// Each XML is loaded into the description database in array order, and a missing resource is
	/// skipped without error.
	/// </summary>
	public void LoadAllXmls()
	{
		foreach (string xmlResPath in XML_RES_PATHS) {
			TextAsset xml = Resources.Load(xmlResPath, typeof(TextAsset)) as TextAsset;
			if (xml != null) {
				DescriptionDatabase.LoadXml(xml.text);
			}
		}
	}

	/// <summary>
	/// Replaces the local player with an empty one. It then restores the weekly challenge only when
	/// the stored id names a WeeklyChallengeDescription.
	/// </summary>
	public void SetUserData()
	{
		localPlayer = new LocalPlayer();
		WeeklyChallengeDescription challengeDescription = DescriptionDatabase.FindDescription(Prefs.GetInt(WEEKLY_CHALLENGE_ID_KEY)) as WeeklyChallengeDescription;
		if (challengeDescription != null) {
			WeeklyChallenge weeklyChallenge = challengeDescription.CreateWeeklyChallenge();
			// The saved challenge is base64 text decoded to bytes and read with a BinaryReader,
			// matching the writer in SaveGame.
			using (BinaryReader reader = new BinaryReader(new MemoryStream(Convert.FromBase64String(Prefs.GetString(WEEKLY_CHALLENGE_KEY))))) {
				weeklyChallenge.ReadSaveData(reader);
			}
			localPlayer.AddItem(weeklyChallenge);
		}
	}

	// 켜면 업적을 데이터에서 새로 만들고 저장된 진행도를 읽어 게임 이벤트를 듣게 한다 (끄면 버려서 더 저장하지 않는다)
	public void SetAchievementData(bool enable)
	{
		// Listeners are removed before the manager is dropped, so the old manager stops receiving
		// game events.
		if (achievementManager != null) {
			achievementManager.RemoveAllAchievementListeners();
			achievementManager = null;
		}
		if (enable) {
			achievementManager = AchievementManager.CreateDefaultAchievementManager();
			achievementManager.ReadSaveData();
			achievementManager.RegisterAchievementListeners(gameEventDispatcher);
		}
	}

	/// <summary>
	/// Writes achievement progress first, then stores the active weekly challenge's id and its
	/// base64-encoded bytes. A single Flush commits all prefs.
	/// </summary>
	public void SaveGame()
	{
		if (achievementManager != null) {
			achievementManager.WriteSaveData();
		}
		WeeklyChallenge weeklyChallenge = localPlayer == null ? null : WeeklyChallengeDatabase.GetActiveWeeklyChallenge(localPlayer);
		if (weeklyChallenge != null) {
			using (MemoryStream stream = new MemoryStream())
			using (BinaryWriter writer = new BinaryWriter(stream)) {
				weeklyChallenge.WriteSaveData(writer);
				// The writer is flushed before ToArray so that any buffered bytes are included.
				writer.Flush();
				Prefs.SetValue(WEEKLY_CHALLENGE_ID_KEY, weeklyChallenge.description.id);
				Prefs.SetValue(WEEKLY_CHALLENGE_KEY, Convert.ToBase64String(stream.ToArray()));
			}
		}
		Prefs.Flush(m_DataStorage);
	}

	#region Game events

	public void AddGameEventListener<T>(GameEventCallbackDelegate<T> callback) where T : GameEvent
	{
		gameEventDispatcher.AddEventListener<T>(callback);
	}

	public void RemoveGameEventListener<T>(GameEventCallbackDelegate<T> callback) where T : GameEvent
	{
		gameEventDispatcher.RemoveEventListener<T>(callback);
	}

	#endregion

	// 로그인이 끝난 뒤 (LoginMenu.EndNetworkLoading)
	public void LatedAwake()
	{
		newUserPromotionManager = new NewUserPromotionManager();
		newUserPromotionManager.Init();
	}

	public void LatedStart()
	{
		// Guest logins skip push registration.
		if (!isGuestLogin) {
			RegisterDeviceToken();
		}
		SetRootScene(MAIN_MENU_SCENE_PATH);
	}

	#region Push

	// 등록된 토큰은 플랫폼 콜백이 서버에 보낸다 (RegisterDevice)
	public void RegisterDeviceToken()
	{
		// The config flag makes registration run once. UnregisterDeviceToken only clears the flag,
		// so the next call registers again.
		if (!DataManager.Inst.ConfigData.IsRegisterDeviceToken) {
			m_Platform.RegisterNotifications();
			DataManager.Inst.ConfigData.IsRegisterDeviceToken = true;
		}
	}

	public void UnregisterDeviceToken()
	{
		DataManager.Inst.ConfigData.IsRegisterDeviceToken = false;
	}

	public void UnregisterNotificationEvents()
	{
		m_Platform.UnregisterNotifications();
	}

	#endregion
}
