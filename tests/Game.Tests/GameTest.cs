using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// A test against the game server stand-in (a fresh one per test, reached through the proxy setting as
	/// the host does) with the game's singletons cleared, started the way the host starts it.
	/// </summary>
	public abstract class GameTest : EngineTest
	{
		// A new player's fish and snow on the server, with the first day's login reward.
		protected const int FISH = 5000 + 100, SNOW = 30 + 1;

		Process m_Server;

		/// <summary>settings: the server stand-in's settings.json for this test, or null for the one beside it.</summary>
		protected GameTest(string settings = null)
		{
			int port = FreePort();
			if (settings != null) File.WriteAllText(Path.Combine(dataPath, "settings.json"), settings);
			m_Server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\" http://127.0.0.1:" + port) { RedirectStandardOutput = true, UseShellExecute = false, WorkingDirectory = dataPath });
			m_Server.BeginOutputReadLine();
			for (int i = 0; i < 100 && !Accepts(port); i++) System.Threading.Thread.Sleep(100);
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
			// Each test's player is signed in to the messenger (an earlier test may have unregistered).
			typeof(Stubs.Kakao.KakaoPlugin).GetField("m_LoggedIn", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Stubs.Kakao.KakaoPlugin.instance(), true);
			ClearGame();
		}

		protected static void ClearGame()
		{
			foreach (Type type in new[] { typeof(Global), typeof(DataManager) })
				type.GetField("s_Inst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			MainController.instance = null;
			MainGame.instance = null;
			DescriptionDatabase.descriptions.Clear();
			WeeklyChallengeDatabase._weeklyChallengeDescriptions = null;
		}

		public override void Dispose()
		{
			m_Server.Kill();
			m_Server.WaitForExit();
			base.Dispose();
		}

		/// <summary>A request of a friend's client to the game's API, as that friend (user_id), after its login; answers its text.</summary>
		protected static string FriendRequest(string friendId, string api, params (string key, string value)[] fields)
		{
			WWW answer = null;
			foreach (string request in new[] { "login", api })
			{
				WWWForm form = new WWWForm();
				form.AddField("user_id", friendId);
				if (request == api) foreach (var field in fields) form.AddField(field.key, field.value);
				answer = new WWW("http://api.game-server.example/api/" + request, form);
				Engine.RunUntil(() => answer.isDone, 15f);
			}
			return answer.text;
		}

		/// <summary>Steps frames while the wall clock goes on too (the game's timers count real seconds), until done or the seconds have passed.</summary>
		protected static void RunOnTheClock(float seconds, Func<bool> done = null)
		{
			for (float waited = 0f; waited < seconds && (done == null || !done()); waited += 0.25f)
			{
				System.Threading.Thread.Sleep(250);
				Engine.RunSeconds(0.5f);
			}
		}

		/// <summary>The host's start, for a player who has agreed to the terms before.</summary>
		protected static void StartGame()
		{
			DataManager.Inst.ConfigData.ShowProvision = false;
			Host.Start(null);
		}

		/// <summary>Starts the game and runs it until the main menu is up after the server login.</summary>
		protected static MainMenuScene StartToMainMenu()
		{
			StartGame();
			Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<MainMenuScene>() != null, 30f);
			Engine.RunSeconds(1f);
			return UnityEngine.Object.FindObjectOfType<MainMenuScene>();
		}

		static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		static bool Accepts(int port)
		{
			try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; }
		}
	}
}
