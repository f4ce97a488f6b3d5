using System.Linq;
using UnityEngine;
using Utils;
using Xunit;

namespace Game.Tests
{
	public class RunTests : GameTest
	{
		// The track art is not in the repo: each track prefab the data names gets a start and an end waypoint.
		internal static void MakeTrackPrefabs()
		{
			foreach (string path in new[] { "Tracks/straight_start", "Tracks/straight_mid", "Tracks/straight_end", "Tracks/jump_gap", "Tracks/powerup_straight" })
			{
				GameObject prefab = (GameObject)Resources.Load(path);
				if (prefab.GetComponentsInChildren<TrackWaypoint>().Length > 0) continue;
				TrackWaypoint start = new GameObject("start").AddComponent<TrackWaypoint>();
				TrackWaypoint end = new GameObject("end").AddComponent<TrackWaypoint>();
				start.transform.parent = prefab.transform;
				end.transform.parent = prefab.transform;
				end.transform.localPosition = new Vector3(0, 0, 20);
				start.nextWaypoint = end;
				// Fish along the straight piece: the track object's own pickup waypoints.
				if (path != "Tracks/straight_mid") continue;
				foreach (float z in new[] { 4f, 16f })
				{
					PickupWaypoint fish = new GameObject("fish").AddComponent<PickupWaypoint>();
					fish.transform.parent = prefab.transform;
					fish.transform.localPosition = new Vector3(0, 1, z);
				}
			}
		}

		// The player selection's start button, as the scene holds it, pressed for the player's penguin.
		// A returning player (past the tutorial, where a fall only restarts the tutorial) unless firstRun.
		internal static MainGame StartRun(int penguinId = 0, bool firstRun = false)
		{
			StartToMainMenu();
			DataManager.Inst.ConfigData.ShowTutorial = firstRun;
			MakeTrackPrefabs();
			MainController.instance.SetRootScene("Scenes/PlayerSelectionScene");
			Engine.RunSeconds(1f);
			PlayerSelectionScene selection = Object.FindObjectOfType<PlayerSelectionScene>();
			StartButton startButton = GameObject.CreatePlaceholder("StartButton").AddComponent<StartButton>();
			startButton.transform.parent = selection.transform;
			startButton.playerSelectionScene = selection;
			if (penguinId != 0) MainController.instance.localPlayer.lastSelectedPenguin = DescriptionDatabase.FindDescription<PenguinDescription>(penguinId);
			startButton.SetNormal(MainController.instance.localPlayer.lastSelectedPenguin);
			UICamera.Click(startButton.gameObject);
			Engine.RunUntil(() => MainGame.instance != null, 20f);
			// Scene values: the sea below the track, the extra-life menu's description id.
			MainGame.instance.water.position = new Vector3(0, -100, 0);
			MainGame.instance.extraLifePopupMenu.inGameExtraLifeDescriptionId = "1014";
			Engine.RunUntil(() => MainGame.instance.IsGamePlaying(), 20f);
			return MainGame.instance;
		}

		[Fact]
		public void RunLaysTrackFromTheDataAndTheScoreRisesWithDistance()
		{
			MainGame game = StartRun(0, true);
			Engine.RunSeconds(5f);

			Assert.Empty(Engine.exceptions);
			Assert.Equal(4, DataManager.Inst.PlayerData.user_data.heart);
			Assert.Equal(200, game.activeTrackSections[0].trackSectionDescription.id);
			Assert.True(game.activeTrackSections.Count >= 2);
			Assert.True(game.levelContext.distanceTravelled > 10f);
			Assert.True(game.ingameScore >= game.levelContext.distanceTravelled);
			Assert.NotEmpty(Object.FindObjectsOfType<GameObject>().Where(go => go.name.StartsWith("fish_pickup") || go.name.StartsWith("token_pickup")));
			Assert.Empty(Engine.exceptions);
		}
	
		[Fact]
		public void TrialPenguinRunsWithoutBeingOwnedAndSpendsATrial()
		{
			MainGame game = StartRun((int)PenguinDatabase.PenguinType.YellowPenguin);

			Assert.True(game.IsGamePlaying());
			Assert.Equal(1, MainController.instance.localPlayer.isTrial);
			Assert.Equal(2, DataManager.Inst.PlayerData.login_data.m_trialCharacters.count);
			Assert.False(MainController.instance.localPlayer.OwnsItem((int)PenguinDatabase.PenguinType.YellowPenguin));
		}

		[Fact]
		public void PickupMessageAddsTheFishOfThePickup()
		{
			MainGame game = StartRun();
			FishPickup pickup = GameObject.CreatePlaceholder("fish").AddComponent<FishPickup>();
			pickup.coins = 3;
			int fishBefore = game.fishCount;

			game.playerController.gameObject.SendMessage("OnPickup", pickup);

			Assert.Equal(fishBefore + 3, game.fishCount);
		}

		[Fact]
		public void PowerupPickupRunsThePowerupForItsUpgradedDuration()
		{
			MainGame game = StartRun();
			MainController.instance.localPlayer.GetUpgrade(3004).level = 1;
			PowerupPickup pickup = GameObject.CreatePlaceholder("powerup").AddComponent<PowerupPickup>();
			pickup.powerupDescriptionId = 1003;

			game.water.position = new Vector3(0, -100000, 0);

			game.playerController.gameObject.SendMessage("OnPowerupPickup", pickup);
			Engine.RunSeconds(8f);
			Assert.True(game.playerController.HasActivePowerup<FishMagnetPowerup>());
			Engine.RunSeconds(10f);
			Assert.False(game.playerController.HasActivePowerup<FishMagnetPowerup>());
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void ExtraLifeBoughtFromTheServerRestartsTheRun()
		{
			MainGame game = StartRun();
			Assert.True(Engine.RunUntil(() => game.extraLifePopupMenu.gameObject.activeSelf, 30f));
			GameObject buyButton = GameObject.CreatePlaceholder("BuyButton");
			buyButton.transform.parent = game.extraLifePopupMenu.transform;
			ExtraLifePopupMenuBuyButton buy = buyButton.AddComponent<ExtraLifePopupMenuBuyButton>();

			UICamera.Click(buy.gameObject);
			// The extra-life animation's art ends itself; here the test ends it.
			Engine.RunUntil(() => GameObject.Find("ExtraLifeAnimation(Clone)") != null, 10f);
			Object.Destroy(GameObject.Find("ExtraLifeAnimation(Clone)"));
			Engine.RunSeconds(0.5f);

			Assert.False(game.playerController.IsDead());
			Assert.Equal(1, game.extraLifeUsed);
			Assert.Equal(30 - 1, DataManager.Inst.PlayerData.user_data.coin);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void GameOverPostsTheResultAndReportsTheScore()
		{
			MainGame game = StartRun();
			int gameOvers = 0;
			MainController.instance.AddGameEventListener<GameEvents.GameOverEvent>(gameOver => gameOvers++);

			// The player has nothing to stand on here and falls into the sea; the extra life is declined.
			Assert.True(Engine.RunUntil(() => game.extraLifePopupMenu.gameObject.activeSelf, 30f));
			ExtraLifePopupMenuCancelButton cancel = GameObject.CreatePlaceholder("CancelButton").AddComponent<ExtraLifePopupMenuCancelButton>();
			cancel.transform.parent = game.extraLifePopupMenu.transform;
			UICamera.Click(cancel.gameObject);
			Engine.RunUntil(() => gameOvers > 0, 20f);

			Assert.Equal(1, gameOvers);
			Assert.True(game.totalScore > 0);
			Assert.Equal(game.totalScore, MainController.instance.localPlayer.highScore);
			Assert.Equal(game.totalScore, DataManager.Inst.PlayerData.user_data.highscore_tour);
			Assert.Equal(1f, MainController.instance.achievementManager.achievements.OfType<Achievements.CompletedRunAchievement>().Single().achievementValue);
			Assert.Empty(Engine.exceptions);
		}
	}
}
