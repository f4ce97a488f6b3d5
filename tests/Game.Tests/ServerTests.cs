using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The server stand-in with a week of three seconds and a notice.</summary>
	public class ServerWeekTests : GameTest
	{
		/// <summary>
		/// A three-second week, and a notice popup that every start has to get past.
		/// </summary>
		public ServerWeekTests() : base("""{ "week_seconds": 3, "notice": { "type": 1, "message": "점검 안내", "btn_action": 0, "btn_title": "확인" }, "review_after_plays": 5, "market_id": "test" }""") { }

		/// <summary>
		/// Starts the game with the terms popup off, checks that the notice shows its message,
		/// dismisses it and waits for the main menu. Used for both the first and the second start
		/// in a test.
		/// </summary>
		static MainMenuScene PastTheNotice()
		{
			DataManager.Inst.ConfigData.ShowProvision = false;
			Host.Start(null);
			// Assert.True on RunUntil fails the test if the notice has not appeared within 30
			// seconds.
			Assert.True(Engine.RunUntil(() => GameObject.Find("NoticePopup(Clone)") != null, 30f));
			Engine.RunSeconds(1f);
			Assert.Contains("점검 안내", GameObject.Find("NoticePopup(Clone)").GetComponentsInChildren<UILabel>().Select(label => label.text));
			Host.Run("click BtnYes");
			Engine.RunUntil(() => Object.FindObjectOfType<MainMenuScene>() != null, 30f);
			Engine.RunSeconds(1f);
			return Object.FindObjectOfType<MainMenuScene>();
		}

		[Fact]
		public void TheFirstLoginAfterTheWeekShowsTheLastWeeksRanks()
		{
			Assert.NotNull(PastTheNotice());
			// Within a three-second week, the remaining tournament time reads between 1 and 3.
			Assert.InRange(DataManager.Inst.PlayerData.login_data.tour_remain_time, 1, 3);
			bool ended = false;
			// A score of 1234 is posted for this week, so the player has a rank in it.
			Global.Inst.NetworkMgr.EndPlaying(DataManager.Inst.PlayerData.ID, new Dictionary<string, object> { ["total_score"] = 1234, ["fish_count"] = 0, ["token"] = 0 }, cbData => ended = true);
			Engine.RunUntil(() => ended, 15f);

			// Sleeping 3.5 seconds of real time passes the 3-second week on the server. The engine
			// and game are then reset for a new login.
			Thread.Sleep(3500);
			Engine.Reset();
			ClearGame();
			PastTheNotice();

			Assert.NotNull(GameObject.Find("LastRankPopup(Clone)"));
			// The player is ranked 1 for last week.
			Assert.Equal(1, DataManager.Inst.PlayerData.RankLast);
			// The player's own row has this week's score, none yet.
			Assert.Equal(0, DataManager.Inst.PlayerData.user_data.highscore_tour);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void TheWeeksEndTellsTheScoreListeners()
		{
			PastTheNotice();
			int resets = 0;
			// Counts every call of the reset delegate.
			Global.Inst.ScoreResetMgr.AddScoreResetDelegate(() => resets++);

			// Six seconds cover two three-second weeks, so at least one week's end passes.
			RunOnTheClock(6f);

			Assert.True(resets > 0);
		}
	}

	/// <summary>The server stand-in asking for a review after the first play.</summary>
	public class ServerReviewTests : GameTest
	{
		public ServerReviewTests() : base("""{ "week_seconds": 604800, "notice": { "message": "" }, "review_after_plays": 1, "market_id": "test" }""") { }

		[Fact]
		public void AReviewAskedAfterAPlayIsRewarded()
		{
			// A run is started and then lost by waiting for the extra-life popup and cancelling
			// it.
			MainGame game = RunTests.StartRun();
			Assert.True(Engine.RunUntil(() => game.extraLifePopupMenu.gameObject.activeSelf, 60f));
			Host.Run("click ExtraLifeCancelButton");
			Assert.True(Engine.RunUntil(() => game.gameOverPanel.activeSelf, 20f));
			Host.Run("click BackButton");
			Engine.RunUntil(() => Object.FindObjectOfType<MainMenuScene>() != null, 10f);
			Engine.RunSeconds(1f);

			// The confirm popup asking for a review comes up on the return to the main menu after
			// the one play.
			Assert.Contains(GameObject.Find("ConfirmPopup(Clone)").GetComponentsInChildren<UILabel>(), label => label.text.Contains("리뷰"));
			Host.Run("click BtnYes");
			Engine.RunSeconds(2f);

			// The review page sends the game to the background; back in it, the thanks are shown.
			Assert.Equal(SNOW + 5, DataManager.Inst.PlayerData.user_data.coin);
			Assert.Contains(GameObject.Find("AlertPopup(Clone)").GetComponentsInChildren<UILabel>(), label => label.text == DataManager.Inst.PlayerData.ReviewRewardText);
			Assert.NotEmpty(DataManager.Inst.PlayerData.ReviewRewardText);
		}
	}

	public class ServerTests : GameTest
	{
		/// <summary>
		/// Turns a callback request into a value. The callback fills a nullable, and the engine
		/// runs until it is set or 15 seconds pass. If no answer came, .Value throws
		/// InvalidOperationException and the test fails.
		/// </summary>
		static T Answer<T>(System.Action<System.Action<T>> request) where T : struct
		{
			T? answer = null;
			request(cbData => answer = cbData);
			Engine.RunUntil(() => answer != null, 15f);
			return answer.Value;
		}

		[Fact]
		public void AServerRefusalIsAnsweredOnce()
		{
			StartToMainMenu();
			int unregisterAnswers = 0, reviewAnswers = 0;

			// Both calls are expected to be refused. The counters catch a callback that fires
			// twice.
			Global.Inst.NetworkMgr.Unregister("10000000000000999", cbData => unregisterAnswers++);
			Global.Inst.NetworkMgr.DidReview("10000000000000999", cbData => reviewAnswers++);
			// Three seconds give a second callback time to arrive.
			Engine.RunSeconds(3f);

			Assert.Equal(1, unregisterAnswers);
			Assert.Equal(1, reviewAnswers);
		}

		[Fact]
		public void TwoMessengerMessagesSentTogetherAreEachAnswered()
		{
			StartToMainMenu();
			FriendData friend = DataManager.Inst.PlayerData.AppFriendList[0];
			int first = 0, second = 0;

			// Both sends start before either is answered, so each callback has to be kept apart.
			KakaoUtil.SendKakaoMessage(messageType.SEND_GIFT, friend, (success, code) => first++);
			KakaoUtil.SendKakaoMessage(messageType.SEND_GIFT, friend, (success, code) => second++);
			Engine.RunSeconds(1f);

			Assert.Equal(1, first);
			Assert.Equal(1, second);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void AHeartGrownUpToTheLimitTellsItsListener()
		{
			StartToMainMenu();
			int grown = 0;
			Global.Inst.HeartGenMgr.AddHeartGenDelegate(() => grown++);
			// One heart short of five, with one second left, so the next heart comes almost at
			// once.
			DataManager.Inst.PlayerData.user_data.heart = 4;
			DataManager.Inst.PlayerData.user_data.heart_remain_time = 1;

			// Runs for up to 5 seconds and stops early once hearts reach 5.
			RunOnTheClock(5f, () => DataManager.Inst.PlayerData.user_data.heart >= 5);

			Assert.Equal(5, DataManager.Inst.PlayerData.user_data.heart);
			// The listener fires exactly once, for the heart that reaches the limit.
			Assert.Equal(1, grown);
		}

		[Fact]
		public void MissionRewardIsPaidOnce()
		{
			StartToMainMenu();

			// Mission 5 is claimed twice with a 10-fish reward. Only the first claim pays, so gold
			// rises by 10 once.
			MissionRewardCBData first = Answer<MissionRewardCBData>(done => Global.Inst.NetworkMgr.MissionReward(DataManager.Inst.PlayerData.ID, 5, (int)ShopPaymentType.Fish, 10, cbData => done(cbData)));
			MissionRewardCBData again = Answer<MissionRewardCBData>(done => Global.Inst.NetworkMgr.MissionReward(DataManager.Inst.PlayerData.ID, 5, (int)ShopPaymentType.Fish, 10, cbData => done(cbData)));

			Assert.Equal(0, first.Result.Code);
			Assert.Equal(MissionRewardCBData.ALREADY_CLAIMED_MISSION, again.Result.Code);
			Assert.Equal(FISH + 10, DataManager.Inst.PlayerData.user_data.gold);
		}

		[Fact]
		public void AFriendWhoBlocksMessagesIsListedSoAndRefusesHearts()
		{
			StartToMainMenu();
			const string friendId = "10000000000000002";
			// The friend's client turns its messages off.
			FriendRequest(friendId, "block_message", ("block", "1"));

			// The friend list is fetched again so the friend's block reaches the player's data.
			Answer<FriendListCBData>(done => Global.Inst.NetworkMgr.FriendList(DataManager.Inst.PlayerData, 0, cbData => done(cbData)));
			SendGiftCBData sent = Answer<SendGiftCBData>(done => Global.Inst.NetworkMgr.SendGiftMessage(DataManager.Inst.PlayerData.ID, friendId, messageType.SEND_GIFT, cbData => done(cbData)));

			Assert.True(DataManager.Inst.PlayerData.AppFriendDict[friendId].MsgBlocked);
			Assert.Equal(SendGiftCBData.BLOCKED_USER, sent.Result.Code);
		}

		[Fact]
		public void HeartSlotBoughtRaisesTheHeartLimit()
		{
			StartToMainMenu();

			BuyHeart_slotCBData bought = Answer<BuyHeart_slotCBData>(done => Global.Inst.NetworkMgr.BuyHeart_slot(DataManager.Inst.PlayerData.ID, (int)ShopPaymentType.Snow, 10, cbData => done(cbData)));

			Assert.Equal(0, bought.Result.Code);
			// heart_paid counts the bought slot, paid for with 10 snow.
			Assert.Equal(1, DataManager.Inst.PlayerData.login_data.heart_paid);
			Assert.Equal(SNOW - 10, DataManager.Inst.PlayerData.user_data.coin);
		}

		[Fact]
		public void MysteryBoxWithAnUnknownPriceIsRefused()
		{
			StartToMainMenu();

			// The box is requested with price type None and a price of 0.
			BuyMysteryCBData answer = Answer<BuyMysteryCBData>(done => Global.Inst.NetworkMgr.BuyMystery(DataManager.Inst.PlayerData.ID, 8000, (int)ShopPaymentType.None, 0, cbData => done(cbData)));

			Assert.NotEqual(0, answer.Result.Code);
			Assert.Equal(FISH, DataManager.Inst.PlayerData.user_data.gold);
			// The shop info does list a box priced in tokens, so it is the None price that is
			// refused.
			Assert.Contains(DataManager.Inst.PlayerData.shop_info.sItemMysteryBox, box => box.price_type == (int)ShopPaymentType.Token && box.price > 0);
		}

		[Fact]
		public void AnUnregisteredPlayerLeavesTheRanksAndIsToldWhenToSignUpAgain()
		{
			StartToMainMenu();
			string me = DataManager.Inst.PlayerData.ID;

			// The settings popup's unregister, confirmed; the game unregisters its device after it.
			Host.Run("click SettingsButton");
			Engine.RunSeconds(1f);
			Host.Run("click Unregist");
			Engine.RunSeconds(0.5f);
			Host.Run("click BtnYes");
			Engine.RunSeconds(3f);
			// Logging in again with the same id after unregistering.
			LoginCBData login = Answer<LoginCBData>(done => Global.Inst.NetworkMgr.Login(me, "LOCALTESTER4", "token", cbData => done(cbData)));

			// The player's quoted id is no longer in the rank list a friend receives.
			Assert.DoesNotContain("\"" + me + "\"", FriendRequest("10000000000000002", "top_rank_list"));
			Assert.Equal((int)MsgCode.UNREGISTER, login.Result.Code);
			// The time left until signing up again is between 1 second and 24 hours.
			Assert.InRange(login.RemainTime, 1, 24 * 3600);

			// The alert's OK quits; the quit's save writes no progress back for the unregistered player.
			Host.Run("click BtnYes");
			Assert.False(PlayerPrefs.HasKey("LocalSavedAchievementsKey_" + me));
		}
	}
}
