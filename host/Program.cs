// Plays the engine player's part, as Unity would on the device: creates the first scene's start
// object (GameStarter), or the plugin test scene named as the first argument (KakaoScene, TstoreScene),
// steps the frame loop, and gives the input typed on standard input:
//   click NAME [N] a touch on the (N-th) active object of that name, else a press of the on-screen button so labelled
//   labels NAME [N] prints the texts of the labels under that active object
//   fill N TEXT    types TEXT into the N-th text field of the on-screen test screen
//   wait SECONDS   let the game run that long
// It prints what the game logs, names each scene or popup that comes up, what the immediate-mode GUI draws, and stops after the
// seconds given as its argument (default 30), or earlier once the input has ended and the game has
// been quiet for a while, waiting for a touch.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using Utils;

public static class Host
{
	// The root scenes the game switches to, each with the one start component it holds at its root and the parts that
	// its objects carry; the track and art prefabs that the game loads, with theirs.
	static readonly (string path, Type root, Action<GameObject> parts)[] s_Scenes = {
		("Scenes/LoginScene", typeof(LoginMenu), scene => Camera3D(scene)),
		("Scenes/MainMenuScene", typeof(MainMenuScene), MainMenuParts),
		("Scenes/PlayerSelectionScene", typeof(PlayerSelectionScene), PlayerSelectionParts),
		("Scenes/MainGame", typeof(MainGame), MainGameParts),
		("Tracks/straight_start", null, scene => TrackPiece(scene)),
		("Tracks/straight_mid", null, scene => TrackPiece(scene, 4f, 16f)),
		("Tracks/straight_end", null, scene => TrackPiece(scene)),
		("Tracks/jump_gap", null, scene => TrackPiece(scene)),
		("Tracks/powerup_straight", null, scene => TrackPiece(scene)),
		("PickupPrefabs/token_pickup", typeof(TokenPickup), null),
		("PickupPrefabs/fish_pickup1", typeof(FishPickup), null), ("PickupPrefabs/fish_pickup2", typeof(FishPickup), null),
		("PickupPrefabs/fish_pickup3", typeof(FishPickup), null), ("PickupPrefabs/fish_pickup4", typeof(FishPickup), null),
		("PickupPrefabs/fish_pickup5", typeof(FishPickup), null), ("PickupPrefabs/fish_pickup6", typeof(FishPickup), null),
		("Powerup/ExtraLifeAnimation", typeof(SelfEndingArt), null),
		("Popup/DailyRewardPopup", typeof(DailyRewardMenu), null),
		("IU", typeof(Texture2D), null),
	};

	// The plugin test scenes and the first commit's sample scenes: the start component and the objects beside it.
	static readonly Dictionary<string, Type[]> s_TestScenes = new Dictionary<string, Type[]> {
		["KakaoScene"] = new[] { typeof(KakaoScene), typeof(KakaoEventListener) },
		["TstoreScene"] = new[] { typeof(TstoreScene), typeof(TstoreEventListener) },
		["MoveSample"] = new[] { typeof(MoveSample) },
		["RotateSample"] = new[] { typeof(RotateSample) },
		["ScaleSample"] = new[] { typeof(ScaleSample) },
		["SampleInfo"] = new[] { typeof(SampleInfo) },
		["Console"] = new[] { typeof(Console) },
	};

	const float QUIET_SECONDS = 3f;
	static float s_LastActivity;

	static int Main(string[] args)
	{
		string testScene = args.Length > 0 && s_TestScenes.ContainsKey(args[0]) ? args[0] : null;
		if (testScene != null) args = args[1..];
		float seconds;
		if (args.Length > 1 || (args.Length == 1 && !float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)))
		{
			System.Console.WriteLine("usage: Host [" + string.Join("|", s_TestScenes.Keys) + "] [SECONDS]");
			return 2;
		}
		seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 30f;
		bool typed = !System.Console.IsInputRedirected;
		BlockingCollection<string> input = new BlockingCollection<string>();
		new Thread(() => { string line; while ((line = System.Console.ReadLine()) != null) input.Add(line); input.CompleteAdding(); }) { IsBackground = true }.Start();

		Start(testScene);

		Action<string> log = Debug.output;
		Debug.output = line => { s_LastActivity = Time.realtimeSinceStartup; log(line); };
		float waitUntil = 0f;
		while (Time.realtimeSinceStartup < seconds && !Engine.quitRequested)
		{
			string command;
			if (Time.realtimeSinceStartup >= waitUntil && input.TryTake(out command)) waitUntil = Run(command.Trim());
			Engine.Step();
			ReportShown();
			ReportDrawn();
			if (typed) Thread.Sleep((int)(Engine.frameTime * 1000));
			else if (input.IsCompleted && Time.realtimeSinceStartup >= waitUntil && Time.realtimeSinceStartup - s_LastActivity > QUIET_SECONDS) break;
		}
		// The player leaves the game: it goes to the background, then quits.
		Engine.Pause(true);
		Application.Quit();
		return Engine.exceptions.Count == 0 ? 0 : 1;
	}

	/// <summary>The engine player's start: each root scene's start component, then the first scene's start object
	/// (or the given plugin test scene's objects). The tests start the game through this too.</summary>
	public static void Start(string testScene)
	{
		foreach (var scene in s_Scenes) Resources.SetPlaceholderComponent(scene.path, scene.root, scene.parts);
		// The game's popups are made and named by the game when it shows them, never parts of another prefab.
		foreach (Type type in typeof(PopupBase).Assembly.GetTypes()) if (typeof(PopupBase).IsAssignableFrom(type)) Placeholders.namedWhenShown.Add(type.Name);
		if (testScene == null)
		{
			GameObject first = new GameObject("GameStarter");
			first.AddComponent<CrittercismInit>();
			first.AddComponent<main>();
			first.AddComponent<GameStarter>();
		}
		else foreach (Type component in s_TestScenes[testScene]) new GameObject(component.Name).AddComponent(component);
	}

	// An object of the scene, with the scripts it carries.
	static GameObject Part(GameObject parent, string name, params Type[] scripts)
	{
		GameObject go = GameObject.CreatePlaceholder(name);
		go.transform.SetParent(parent.transform, false);
		foreach (Type script in scripts) go.AddComponent(script);
		return go;
	}

	// Each root scene has its own camera, which goes with it.
	static GameObject Camera3D(GameObject scene) { GameObject camera = Part(scene, "Main Camera", typeof(Camera)); camera.tag = "MainCamera"; return camera; }

	static void MainMenuParts(GameObject scene)
	{
		Camera3D(scene);
		// The start button shows the intro, hidden until then; the intro's animation is not playing here.
		GameObject intro = Part(scene, "StartGameIntro", typeof(StartGameIntroScene));
		intro.SetActive(false);
		Part(scene, "PlayButton", typeof(UIButtonActivate)).GetComponent<UIButtonActivate>().target = intro;
		Part(scene, "ShowWhatsNewMenu", typeof(ShowWhatsNewMenu)).GetComponent<ShowWhatsNewMenu>().whatsNewMenu.gameObject.SetActive(false);
		NewUserPromotion promotion = Part(scene, "NewUserPromotion", typeof(NewUserPromotion)).GetComponent<NewUserPromotion>();
		promotion.newUserPromotionMenu.gameObject.SetActive(false);
		ShowChallengeMenuButton challenge = Part(scene, "ShowChallengeMenuButton", typeof(ShowChallengeMenuButton)).GetComponent<ShowChallengeMenuButton>();
		RewardEntries(challenge.challengeMenu);
		challenge.nextChallengeMenu.gameObject.SetActive(false);
	}

	static void PlayerSelectionParts(GameObject scene)
	{
		Camera3D(scene);
		PlayerSelectionScene selection = scene.GetComponent<PlayerSelectionScene>();
		// The game hides the left-hand arrow at the last penguin and the right-hand one at the first: left steps on, right back.
		foreach (GameObject arrow in new[] { selection.selectLeftBtnObj, selection.selectLeftInCostumBtnObj }) arrow.AddComponent<SelectRightButton>();
		foreach (GameObject arrow in new[] { selection.selectRightBtnObj, selection.selectRightInCostumBtnObj }) arrow.AddComponent<SelectLeftButton>();
		selection.playMenu.playButton.AddComponent<StartButton>();
		CustomizationMenu clothing = selection.m_customizationMenu;
		clothing.m_buyBtn.transform.SetParent(clothing.m_buyBtnEntry, false);
		Part(scene, "BackButton", typeof(BackToMainMenu));
		GameObject upgrades = Part(scene, "UpgradesMenu", typeof(UpgradesMenu));
		GameObject cashMenu = Part(scene, "CashMenu", typeof(MenuBase));
		cashMenu.SetActive(false);
		upgrades.GetComponent<UpgradesMenu>().cashMenu = cashMenu.GetComponent<MenuBase>();
		foreach (Upgrades.Descriptions.UpgradeDescription upgrade in DescriptionDatabase.descriptions.Values.OfType<Upgrades.Descriptions.UpgradeDescription>())
		{
			GameObject entry = Part(upgrades, "UpgradeEntry", typeof(UpgradeEntry));
			entry.GetComponent<UpgradeEntry>().upgradeDescriptionId = upgrade.id;
			Part(entry, "BuyUpgradeButton", typeof(BuyUpgradeButton));
		}
		selection.powerupShopPanel.powerupShopButtons = PowerupGenerator.GetInShopPowerupDescriptions()
			.Select(powerup => Part(selection.powerupShopPanel.gameObject, "PowerupShopButton", typeof(PowerupShopButton))).ToArray();
	}

	static void MainGameParts(GameObject scene)
	{
		// The game's camera carries its camera behaviours, off until the game turns one on.
		GameObject camera = Camera3D(scene);
		foreach (Type behaviour in new[] { typeof(StartCinematicCam), typeof(MonsterChaseCamera), typeof(DrowningCam), typeof(DeathCam), typeof(RocketCamera) })
			((Behaviour)camera.AddComponent(behaviour)).enabled = false;
		MainGame game = scene.GetComponent<MainGame>();
		// The sea below the track; the extra-life offer's description.
		game.water.position = new Vector3(0, -1000, 0);
		game.extraLifePopupMenu.inGameExtraLifeDescriptionId = "1014";
		game.playerController.gameObject.tag = "Player";
		Part(game.extraLifePopupMenu.gameObject, "ExtraLifeBuyButton", typeof(ExtraLifePopupMenuBuyButton));
		Part(game.extraLifePopupMenu.gameObject, "ExtraLifeCancelButton", typeof(ExtraLifePopupMenuCancelButton));
		game.resumeCountDownPanel.AddComponent<ResumeCountDown>();
		game.resumeCountDownPanel.SetActive(false);
		// Shown over every panel, as the game hides the HUD when the extra-life offer opens and at game over.
		Part(scene, "AchievementNotification", typeof(AchievementNotification));
		RewardEntries(game.challengeMenu);
		Part(game.gameOverPanel, "BackButton", typeof(BackToPlayerSelectionButton));
		foreach (Type label in new[] { typeof(HighscoreLabel), typeof(GameSessionCoinsLabel), typeof(fishCountLabel), typeof(tokenCountLabel) }) Part(game.hudPanel, label.Name, label);
		foreach (Type label in new[] { typeof(AllTimeHighscoreLabel), typeof(GameOverBonusScoreLabel) }) Part(game.gameOverPanel, label.Name, label);
		game.penguinUnlockedFeedPostMenu.gameObject.SetActive(false);
		game.tutorialPanel.gameObject.SetActive(false);
		game.gameOverPanel.SetActive(false);
	}

	// The challenge menu, hidden until opened, has a row for each reward of the week's challenge; its OK button closes it.
	static void RewardEntries(ChallengeMenu menu)
	{
		menu.gameObject.SetActive(false);
		UIButtonActivate ok = menu.okButton.AddComponent<UIButtonActivate>();
		ok.target = menu.gameObject;
		ok.state = false;
		menu.challengeRewardEntries = WeeklyChallengeDatabase.GetDefaultChallenge().rewards
			.Select(reward => Part(menu.gameObject, "ChallengeRewardEntry", typeof(ChallengeRewardEntry)).GetComponent<ChallengeRewardEntry>()).ToArray();
	}

	// A track piece: its start and end waypoints (only the start's next set, as in the editor), 20 long, and the pickup waypoints along it where fish are laid.
	static void TrackPiece(GameObject prefab, params float[] fish)
	{
		TrackWaypoint start = Part(prefab, "start", typeof(TrackWaypoint)).GetComponent<TrackWaypoint>();
		TrackWaypoint end = Part(prefab, "end", typeof(TrackWaypoint)).GetComponent<TrackWaypoint>();
		end.transform.localPosition = new Vector3(0, 0, 20);
		start.nextWaypoint = end;
		start.prevWaypoint = end.prevWaypoint = end.nextWaypoint = null;
		foreach (float z in fish) Part(prefab, "fish", typeof(PickupWaypoint)).transform.localPosition = new Vector3(0, 1, z);
	}

	/// <summary>Art that plays once and is gone, as its clip would end it.</summary>
	public class SelfEndingArt : MonoBehaviour
	{
		public float length = 1.5f;
		void Start() { Destroy(gameObject, length); }
	}

	static readonly HashSet<GameObject> s_Shown = new HashSet<GameObject>();

	// Scenes and popups are instantiated from resources (Scenes/..., Popup/...); each new one is named once, by the
	// name it has after its first frame (the shops rename theirs).
	static void ReportShown()
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			string name = go.name.Replace("(Clone)", "");
			if (go.isInstantiated && (name.Contains("Scene") || name.Contains("Popup")) && s_Shown.Add(go))
				Debug.output("[host] shown: " + name);
		}
	}

	static string s_Drawn = string.Empty;

	// What the immediate-mode GUI draws, each time it changes.
	static void ReportDrawn()
	{
		string drawn = string.Join(" ", GUI.shown);
		if (drawn != s_Drawn) Debug.output("[host] drawn: " + drawn);
		s_Drawn = drawn;
	}

	// The N-th (from 1) active object of that name (or that name made by Instantiate), or of that path.
	static GameObject FindActive(string name, int n)
	{
		GameObject first = n == 1 ? GameObject.Find(name) : null;
		if (first != null) return first;
		return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(go => go.name == name || go.name == name + "(Clone)").Skip(n - 1).FirstOrDefault();
	}

	/// <summary>Runs one line of input; answers the time until which the host waits.</summary>
	public static float Run(string command)
	{
		s_LastActivity = Time.realtimeSinceStartup;
		string[] words = command.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words[0] == "wait") return Time.realtimeSinceStartup + float.Parse(words[1], CultureInfo.InvariantCulture);
		int n = 1;
		string name = words.Length == 2 ? words[1] : null;
		int space = name == null ? -1 : name.LastIndexOf(' ');
		if (space > 0 && int.TryParse(name.Substring(space + 1), out n) && n > 0) name = name.Substring(0, space);
		else n = 1;
		if (words.Length == 2 && words[0] == "click")
		{
			GameObject target = FindActive(name, n);
			// NGUI's raycast does not hit an object whose collider is off.
			bool hit = target != null && target.GetComponents<Collider>().All(c => c.enabled);
			if (hit) UICamera.Click(target);
			System.Console.WriteLine(hit || (target == null && GUI.Click(words[1])) ? "[host] click " + words[1] : target != null ? "[host] not touchable: " + words[1] : "[host] nothing active named " + words[1]);
		}
		else if (words.Length == 2 && words[0] == "labels")
		{
			GameObject target = FindActive(name, n);
			if (target == null) System.Console.WriteLine("[host] nothing active named " + words[1]);
			else System.Console.WriteLine("[host] labels " + words[1] + ": " + string.Join(" | ", target.GetComponentsInChildren<UILabel>().Select(l => l.text).Where(t => !string.IsNullOrEmpty(t))));
		}
		else if (words.Length == 2 && words[0] == "fill" && words[1].Contains(' '))
		{
			string[] field = words[1].Split(new[] { ' ' }, 2);
			GUI.Fill(int.Parse(field[0]), field[1]);
		}
		else if (words.Length > 0) System.Console.WriteLine("[host] unknown command: " + command);
		return 0f;
	}
}
