/*
 * Plays whole runs through the host against a fresh game server, from the main menu through player
 * selection into a running game. It then checks the tutorial, trial penguins, pickups, powerups,
 * the landing section, the extra life, pausing and game over. StartRun sets
 * ConfigData.ShowTutorial to firstRun and can preselect the penguin through the last character id.
 * Tests step frames with RunUntil and RunSeconds and require that the engine recorded no
 * exceptions.
 */
using System.Linq;
using UnityEngine;
using Utils;
using Xunit;

namespace Game.Tests
{
	public class RunTests : GameTest
	{
		// The player's start: the main menu's start button, then the player selection's, for the penguin the
		// selection opens on. A returning player (past the tutorial) unless firstRun.
		internal static MainGame StartRun(int penguinId = 0, bool firstRun = false)
		{
			StartToMainMenu();
			DataManager.Inst.ConfigData.ShowTutorial = firstRun;
			// Passing 0 keeps whatever last character the login data already holds.
			if (penguinId != 0) DataManager.Inst.PlayerData.login_data.last_character_id = penguinId;
			Host.Run("click PlayButton");
			Engine.RunUntil(() => Object.FindObjectOfType<PlayerSelectionScene>() != null, 10f);
			// The extra second lets the selection screen settle before its own play button is
			// clicked.
			Engine.RunSeconds(1f);
			Host.Run("click playButton");
			// Waits for the game instance first, because IsGamePlaying can only be asked once
			// MainGame.instance is set.
			Engine.RunUntil(() => MainGame.instance != null, 20f);
			Engine.RunUntil(() => MainGame.instance.IsGamePlaying(), 20f);
			return MainGame.instance;
		}

		[Fact]
		public void FirstRunLaysTrackFromTheDataShowsTheTutorialAndCompletesIt()
		{
			MainGame game = StartRun(0, true);
			// A first run lays sections 200 and 210 from the shipped data, and the tutorial's jump
			// text is up once the second one is current.
			Assert.Equal(200, game.activeTrackSections[0].trackSectionDescription.id);
			Assert.Equal(210, game.activeTrackSections[1].trackSectionDescription.id);
			Assert.True(Engine.RunUntil(() => game.currentTrackSection == game.activeTrackSections[1], 10f));
			Assert.Equal("점프!", game.tutorialPanel.textLabel.text);
			Assert.True(game.tutorialPanel.gameObject.activeSelf);

			// Finishing the tutorial clears ShowTutorial and leaves 4 hearts. The score is at
			// least the distance travelled, and fish or token pickups have been spawned.
			Assert.True(Engine.RunUntil(() => !game.IsInTutorial(), 15f));
			Assert.False(DataManager.Inst.ConfigData.ShowTutorial);
			Assert.Equal(4, DataManager.Inst.PlayerData.user_data.heart);
			Assert.True(game.levelContext.distanceTravelled > 10f);
			Assert.True(game.ingameScore >= game.levelContext.distanceTravelled);
			Assert.NotEmpty(Object.FindObjectsOfType<GameObject>().Where(go => go.name.StartsWith("fish_pickup") || go.name.StartsWith("token_pickup")));
			Assert.Empty(Engine.exceptions);
		}
	
		[Fact]
		public void TrialPenguinRunsWithoutBeingOwnedAndSpendsATrial()
		{
			// Yellow is preselected without being owned: the run is marked isTrial 1, leaves 2
			// trials and grants no ownership.
			MainGame game = StartRun((int)PenguinDatabase.PenguinType.YellowPenguin);

			Assert.True(game.IsGamePlaying());
			Assert.Equal(1, MainController.instance.localPlayer.isTrial);
			Assert.False(game.tutorialPanel.gameObject.activeSelf);
			Assert.Equal(2, DataManager.Inst.PlayerData.login_data.m_trialCharacters.count);
			Assert.False(MainController.instance.localPlayer.OwnsItem((int)PenguinDatabase.PenguinType.YellowPenguin));
		}

		[Fact]
		public void PickupMessageAddsTheFishOfThePickup()
		{
			MainGame game = StartRun();
			// A placeholder FishPickup worth 3 is sent straight to the player's OnPickup handler,
			// with no collision involved.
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
			// Upgrade 3004 at level 1 sets how long powerup 1003, the fish magnet, lasts. Checks
			// at 8 and 18 seconds bound that duration.
			MainController.instance.localPlayer.GetUpgrade(3004).level = 1;
			PowerupPickup pickup = GameObject.CreatePlaceholder("powerup").AddComponent<PowerupPickup>();
			pickup.powerupDescriptionId = 1003;

			// The water is moved far below so the penguin cannot fall into it while the powerup
			// runs.
			game.water.position = new Vector3(0, -100000, 0);

			game.playerController.gameObject.SendMessage("OnPowerupPickup", pickup);
			Engine.RunSeconds(8f);
			Assert.True(game.playerController.HasActivePowerup<FishMagnetPowerup>());
			Engine.RunSeconds(10f);
			Assert.False(game.playerController.HasActivePowerup<FishMagnetPowerup>());
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void TheRocketsLandingSectionIsLaidPieceAfterPieceToWhereTheCurrentSectionEnded()
		{
			MainGame game = StartRun();
			// The landing pieces replace section 0. Each must start where the previous one ends,
			// and the last must end where the current section ended.
			Vector3 end = game.currentTrackSection.endPoint.position;

			game.ReplaceCurrentTrackSectionWithLandingTrackSection();

			TrackObject[] pieces = game.activeTrackSections[0].trackObjects;
			Assert.True(pieces.Length > 1);
			for (int i = 0; i + 1 < pieces.Length; i++)
				Assert.Equal(pieces[i].GetEndWaypointPosition(), pieces[i + 1].GetStartWaypointPosition());
			Assert.Equal(end, pieces[pieces.Length - 1].GetEndWaypointPosition());
		}

		[Fact]
		public void ExtraLifeBoughtFromTheServerRestartsTheRun()
		{
			MainGame game = StartRun();
			// Left alone, the penguin falls within 60 seconds and the extra-life popup opens.
			// Buying the extra life costs one snow.
			Assert.True(Engine.RunUntil(() => game.extraLifePopupMenu.gameObject.activeSelf, 60f));
			float fellAt = game.levelContext.distanceTravelled;

			Host.Run("click ExtraLifeBuyButton");
			// The extra-life animation's art ends itself.
			Engine.RunUntil(() => GameObject.Find("ExtraLifeAnimation(Clone)") != null, 10f);
			// Waits for the animation to appear and then to go, plus half a second for the revive
			// to settle.
			Engine.RunUntil(() => GameObject.Find("ExtraLifeAnimation(Clone)") == null, 10f);
			Engine.RunSeconds(0.5f);

			Assert.False(game.playerController.IsDead());
			Assert.Equal(1, game.extraLifeUsed);
			Assert.Equal(SNOW - 1, DataManager.Inst.PlayerData.user_data.coin);
			// The revived run carries on from where the penguin fell.
			Assert.True(game.levelContext.distanceTravelled >= fellAt);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void PauseMenuResumesThroughTheCountdown()
		{
			MainGame game = StartRun();

			// Pausing takes effect within two frames. Resuming shows the countdown panel and hides
			// the pause menu, and play returns within five seconds.
			Host.Run("click pauseButton");
			Engine.RunFrames(2);
			Assert.False(game.IsGamePlaying());
			Host.Run("click resumeButton");
			Engine.RunFrames(2);

			Assert.True(game.resumeCountDownPanel.activeSelf);
			Assert.False(game.pauseMenu.gameObject.activeSelf);
			Assert.True(Engine.RunUntil(() => game.IsGamePlaying(), 5f));
		}

		[Fact]
		public void GameOverPostsTheResultAndReportsTheScore()
		{
			MainGame game = StartRun();
			int gameOvers = 0;
			// Counts GameOverEvent dispatches, so a second report of the same game over would fail
			// the check for exactly 1.
			MainController.instance.AddGameEventListener<GameEvents.GameOverEvent>(gameOver => gameOvers++);
			AchievementNotification notification = game.GetComponentsInChildren<AchievementNotification>(true).Single();
			// Two runs were completed before: this one completes the three-run achievement.
			Achievements.CompletedRunAchievement threeRuns = MainController.instance.achievementManager.achievements.OfType<Achievements.CompletedRunAchievement>().Single();
			// Progress is set to 2 so that this run makes it 3.
			threeRuns.achievementValue = 2f;
			// Two tokens are picked up, as the engine would report the player's touch.
			for (int i = 0; i < 2; i++)
				((GameObject)Object.Instantiate(Resources.Load("PickupPrefabs/token_pickup"))).SendMessage("OnTriggerEnter", game.playerController.collider);

			// The player has nothing to stand on here and falls into the sea; the extra life is declined.
			Assert.True(Engine.RunUntil(() => game.extraLifePopupMenu.gameObject.activeSelf, 60f));
			// Declining the extra life ends the run, and the event must arrive within 20 seconds.
			Host.Run("click ExtraLifeCancelButton");
			Engine.RunUntil(() => gameOvers > 0, 20f);

			Assert.Equal(1, gameOvers);
			Assert.True(game.totalScore > 0);
			// The final score is kept both as the local player's high score and in the user data's
			// highscore_tour.
			Assert.Equal(game.totalScore, MainController.instance.localPlayer.highScore);
			Assert.Equal(game.totalScore, DataManager.Inst.PlayerData.user_data.highscore_tour);
			// The completed achievement is shown and reaches the save; the new best opens the brag popup.
			Assert.Equal(3f, threeRuns.achievementValue);
			Assert.Equal("세 판", notification.nameLabel.text);
			Assert.True(notification.gameObject.activeInHierarchy);
			Assert.Contains(DataManager.Inst.ConfigData.LocalSavedAchievementsKey, saved => saved.StartsWith("5,100"));
			Assert.Equal(EndScoreState.ES_SCOREUP, game.curEndScoreState);
			// The run's tokens reach the week's challenge, shown in its menu.
			Assert.Equal(2, game.tokens);
			Assert.True(game.challengeMenu.gameObject.activeSelf);
			// Two seconds let the run's two tokens reach the active weekly challenge.
			Engine.RunSeconds(2f);
			Assert.Equal(2, WeeklyChallengeDatabase.GetActiveWeeklyChallenge(MainController.instance.localPlayer).tokens);
			Assert.NotNull(GameObject.Find("BragPopup(Clone)"));
			Assert.Empty(Engine.exceptions);
		}
	}
}
