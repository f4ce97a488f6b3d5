// Plays the engine player's part, as Unity would on the device: creates the first scene's start
// object (GameStarter), or the plugin test scene named as the first argument (KakaoScene, TstoreScene),
// steps the frame loop, and gives the input typed on standard input:
//   click NAME     a touch on the active object of that name, else a press of the on-screen button so labelled
//   fill N TEXT    types TEXT into the N-th text field of the on-screen test screen
//   wait SECONDS   let the game run that long
// It prints what the game logs, names each scene or popup that comes up, and stops after the
// seconds given as its argument (default 30), or earlier once the input has ended and the game has
// been quiet for a while, waiting for a touch.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Host
{
	// The root scenes the game switches to, each with the one start component it holds at its root.
	static readonly (string path, Type root)[] s_Scenes = {
		("Scenes/LoginScene", typeof(LoginMenu)),
		("Scenes/MainMenuScene", typeof(MainMenuScene)),
		("Scenes/PlayerSelectionScene", typeof(PlayerSelectionScene)),
		("Scenes/MainGame", typeof(MainGame)),
	};

	// The plugin test scenes: the start component and the listener object the plugin answers.
	static readonly Dictionary<string, Type[]> s_TestScenes = new Dictionary<string, Type[]> {
		["KakaoScene"] = new[] { typeof(KakaoScene), typeof(KakaoEventListener) },
		["TstoreScene"] = new[] { typeof(TstoreScene), typeof(TstoreEventListener) },
	};

	const float QUIET_SECONDS = 3f;
	static float s_LastActivity;

	static int Main(string[] args)
	{
		Type[] testScene = args.Length > 0 && s_TestScenes.ContainsKey(args[0]) ? s_TestScenes[args[0]] : null;
		if (testScene != null) args = args[1..];
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 30f;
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
			if (typed) Thread.Sleep((int)(Engine.frameTime * 1000));
			else if (input.IsCompleted && Time.realtimeSinceStartup >= waitUntil && Time.realtimeSinceStartup - s_LastActivity > QUIET_SECONDS) break;
		}
		return Engine.exceptions.Count == 0 ? 0 : 1;
	}

	/// <summary>The engine player's start: each root scene's start component, then the first scene's start object
	/// (or the given plugin test scene's objects). The tests start the game through this too.</summary>
	public static void Start(Type[] testScene)
	{
		foreach (var scene in s_Scenes) Resources.SetPlaceholderComponent(scene.path, scene.root);
		if (testScene == null) new GameObject("GameStarter").AddComponent<GameStarter>();
		else foreach (Type component in testScene) new GameObject(component.Name).AddComponent(component);
	}

	static readonly HashSet<GameObject> s_Shown = new HashSet<GameObject>();

	// Scenes and popups are instantiated from resources (Scenes/..., Popup/...); each new one is named once.
	static void ReportShown()
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			string name = go.name.Replace("(Clone)", "");
			if (go.name.EndsWith("(Clone)") && (name.Contains("Scene") || name.Contains("Popup")) && s_Shown.Add(go))
				Debug.output("[host] shown: " + name);
		}
	}

	static float Run(string command)
	{
		s_LastActivity = Time.realtimeSinceStartup;
		string[] words = command.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words[0] == "wait") return Time.realtimeSinceStartup + float.Parse(words[1], CultureInfo.InvariantCulture);
		if (words.Length == 2 && words[0] == "click")
		{
			GameObject target = GameObject.Find(words[1]);
			if (target != null) UICamera.Click(target);
			System.Console.WriteLine(target != null || GUI.Click(words[1]) ? "[host] click " + words[1] : "[host] nothing active named " + words[1]);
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
