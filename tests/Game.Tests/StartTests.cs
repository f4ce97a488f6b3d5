/*
 * Tests of starting and stopping the game: reaching the main menu, the terms popup, quitting and
 * pausing. Two of them capture Debug.output lines to check what the analytics calls log, then put
 * the original output back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests : GameTest
	{
		[Fact]
		public void StartReachesTheMainMenuWithThePlayersDataAndTheDailyReward()
		{
			System.Collections.Generic.List<string> logged = new System.Collections.Generic.List<string>();
			System.Action<string> log = Debug.output;
			// The collector also forwards each line to the previous output, so the log still shows
			// during the start.
			Debug.output = line => { logged.Add(line); log(line); };
			MainMenuScene mainMenu = StartToMainMenu();
			Debug.output = log;

			Assert.NotNull(mainMenu);
			Assert.Equal("10000000000000004", DataManager.Inst.PlayerData.ID);
			Assert.Equal(FISH, DataManager.Inst.PlayerData.user_data.gold);
			Assert.Equal(5, DataManager.Inst.PlayerData.user_data.heart);
			// A new player owns the red penguin.
			Assert.True(MainController.instance.localPlayer.OwnsItem((int)PenguinDatabase.PenguinType.RedPenguin));
			// The daily reward popup shows the server's amounts for the day; the screens reach the analytics.
			Assert.Contains("x 1", GameObject.Find("DailyRewardPopup(Clone)").GetComponentsInChildren<UILabel>().Select(label => label.text));
			// The server cycles the days that the popup lists.
			Assert.Equal(DescriptionDatabase.FindDescriptions<DailyRewardDescription>().Count, DataManager.Inst.PlayerData.setup_data.daily_reward_gold_amount.Length);
			Assert.Contains("[Localytics] tagScreen Daily Bonus Screen", logged);
			// A new player is handed the promotion that the promotion server lists.
			Assert.True(Prefs.GetBool("NewUserPromotionClaimed"));
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void TheTermsAreAgreedOnlyWhenBothBoxesAreTouched()
		{
			Host.Start(null);
			Assert.True(Engine.RunUntil(() => GameObject.Find("ProvisionPopup(Clone)") != null, 10f));
			Engine.RunSeconds(1f);

			// A box touched twice is checked once: its collider is off after the first touch.
			Host.Run("click BtnTerms");
			Host.Run("click BtnTerms");
			Engine.RunSeconds(1f);
			Assert.NotNull(GameObject.Find("ProvisionPopup(Clone)"));

			// The second box completes the agreement, and the game goes on to the main menu.
			Host.Run("click BtnPrivacy");
			Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<MainMenuScene>() != null, 30f));
		}

		[Fact]
		public void QuittingEndsTheAnalyticsSession()
		{
			StartToMainMenu();
			System.Collections.Generic.List<string> logged = new System.Collections.Generic.List<string>();
			System.Action<string> log = Debug.output;
			Debug.output = logged.Add;

			// The output is restored in finally, then checked for the end-of-session line written
			// during Quit.
			try { Application.Quit(); } finally { Debug.output = log; }

			Assert.Contains("[Flurry] onEndSession", logged);
		}

		[Fact]
		public void PausingSavesTheIntroAndTheWeeksChallengeForTheNextStart()
		{
			StartToMainMenu();
			// Seven tokens are added to this week's challenge before pausing.
			WeeklyChallengeDatabase.UpdateWeeklyChallenge(MainController.instance.localPlayer).AddToken(7);
			Host.Run("click PlayButton");
			Engine.RunSeconds(1f);

			// After the pause, the intro flag is deleted in memory and the prefs are reloaded from
			// storage, so both checks read what the pause saved.
			Engine.Pause(true);
			Prefs.DeleteKey("IntroPlayed");
			Prefs.Load(new LocalDataStorage());
			// The player data is set again from the reloaded prefs before the challenge is read.
			MainController.instance.SetUserData();

			Assert.True(Prefs.GetBool("IntroPlayed"));
			Assert.Equal(7, WeeklyChallengeDatabase.GetActiveWeeklyChallenge(MainController.instance.localPlayer).tokens);
		}
	}
}
