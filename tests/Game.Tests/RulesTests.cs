/*
 * Tests the track-building rules and several data helpers without the server. They cover the level
 * context's history of placed sections, requirement groups read from XML, a shop window that
 * crosses the year end, upgrade completion, picking the next friend to beat, weighted random
 * picks, filling player data from server JSON, and replacing the root scene. Sections are placed
 * through a small TrackSection subclass with a fixed path length, so every distance in the history
 * is exact.
 */
using System.Collections.Generic;
using System.Xml;
using TrackSections;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class RulesTests : EngineTest
	{
		// A placed section of a given path length, without track art.
		class PlacedSection : TrackSection
		{
			/// <summary>
			/// The path length reported to the level context, which lets distance totals be checked
			/// to the unit.
			/// </summary>
			readonly float m_Length;
			/// <summary>
			/// An empty object array keeps the section without art; CreateTrackObjects returns that
			/// same array.
			/// </summary>
			public PlacedSection(TrackSectionDescription description, float length) : base(description) { m_Length = length; trackObjects = new TrackObject[0]; }
			public override TrackObject[] CreateTrackObjects() { return trackObjects; }
			public override float GetPathLength() { return m_Length; }
		}

		/// <summary>
		/// Builds a straight-section description by parsing the attributes and optional child
		/// elements as XML, as the game reads its data files.
		/// </summary>
		static TrackSectionDescription Description(string attributes, string children = "")
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<straightSection " + attributes + ">" + children + "</straightSection>");
			StraightSectionDescription description = new StraightSectionDescription();
			description.InitializeFromXml(doc.DocumentElement);
			return description;
		}

		[Fact]
		public void LevelContextCountsDistancesAndSectionsSinceModesEdgesAndRepeats()
		{
			TrackSectionDescription modeStart = Description("id='1' mode='Sliding' modeStart='true'");
			TrackSectionDescription plain = Description("id='2' mode='Sliding'");
			TrackSectionDescription modeEnd = Description("id='3' mode='Sliding' modeEnd='true' endEdge='true'");
			LevelContext context = new LevelContext(null, 0f);
			Modifiers.AddTrackSectionCountSinceLastEndEdge sinceEdge = new Modifiers.AddTrackSectionCountSinceLastEndEdge();

			// History in order: plain 40, mode start 50, plain 30, so the total is 120. The last
			// mode start counts its own length, giving 50 + 30 = 80. With no mode end placed, the
			// distance from the last mode end is the whole 120.
			context.AddTrackSectionDescriptionToHistory(new PlacedSection(plain, 40f));
			context.AddTrackSectionDescriptionToHistory(new PlacedSection(modeStart, 50f));
			context.AddTrackSectionDescriptionToHistory(new PlacedSection(plain, 30f));

			Assert.Equal(120f, context.totalTrackLength);
			Assert.Equal(80f, context.DistanceFromLastModeStart());
			Assert.Equal(120f, context.DistanceFromLastModeEnd());
			// Counts the sections placed after the last use of a description: 0 for plain since it
			// is last, 1 after the mode start, and the whole history, 3, for a description never
			// placed.
			Assert.Equal(0, context.GetTrackSectionCountSinceTrackSectionDescription(plain));
			Assert.Equal(1, context.GetTrackSectionCountSinceTrackSectionDescription(modeStart));
			Assert.Equal(3, context.GetTrackSectionCountSinceTrackSectionDescription(modeEnd));
			// The last section placed is in Sliding mode, so the mode-match requirement holds.
			Assert.True(new Requirements.MatchLastTrackSectionModeRequirement(TrackSectionMode.Sliding).IsSatisfied(context));

			// Adding mode end 10 and then plain 20 gives 20 from the last mode end. Unlike the
			// mode start above, the mode end's own length is not counted.
			context.AddTrackSectionDescriptionToHistory(new PlacedSection(modeEnd, 10f));
			context.AddTrackSectionDescriptionToHistory(new PlacedSection(plain, 20f));

			Assert.Equal(20f, context.DistanceFromLastModeEnd());
			// One section follows the end edge, so the modifier turns the input 0 into 1.
			Assert.Equal(1f, sinceEdge.Apply(0f, context));
			Assert.Same(plain, context.GetLastTrackSectionDescription());
			Assert.Equal(5, context.GetTrackSectionHistoryLength());
		}

		[Fact]
		public void RequirementGroupsReadTheirTypeAndASlidingSectionLoadsWithoutItsBoostRequirements()
		{
			XmlDocument doc = new XmlDocument();
			// With type='or' the group holds if any child holds. At distance 0 the at-most-10
			// child holds even though the at-least-1000 child does not.
			doc.LoadXml("<requirements type='or'><atMostDistanceRequirement distance='10'/><atLeastDistanceRequirement distance='1000'/></requirements>");
			Requirements.RequirementGroup group = new Requirements.RequirementGroup();
			group.InitializeFromXml(doc.DocumentElement);

			Assert.True(group.IsSatisfied(new LevelContext(null, 0f)));
			// A mode's first section whose requirements have none of the distances that the boost drops.
			TrackSectionDescription modeStart = Description("id='5' mode='Sliding' modeStart='true'", "<requirements><atMostDistanceRequirement distance='10'/></requirements>");
			Assert.Equal(5, modeStart.id);
		}

		// A penguin sold from the 20th of December for 30 days.
		class WinterPenguin : PenguinDescription
		{
			public WinterPenguin() : base(9999) { shopAvailableMonth = 12; shopAvailableDay = 20; shopAvailableDurationDays = 30; }
		}

		[Fact]
		public void AShopWindowOverTheNewYearIsOpenInJanuaryAndAnUpgradeIsFullOnlyAtItsLastLevel()
		{
			WinterPenguin penguin = new WinterPenguin();
			System.DateTime january = new System.DateTime(2027, 1, 5);

			// Asked inside a window that began the year before, GetShopAvailableDate returns that
			// earlier start. Asked mid-year, outside any window, it returns the start still to
			// come that same year.
			Assert.Equal(new System.DateTime(2026, 12, 20), penguin.GetShopAvailableDate(january));
			Assert.Equal(new System.DateTime(2027, 12, 20), penguin.GetShopAvailableDate(new System.DateTime(2027, 6, 1)));

			// Only the number of levels matters here: with three levels, level 1 is not full and
			// level 2, the last index, is.
			Upgrades.Upgrade upgrade = new Upgrades.Upgrade(new Upgrades.Descriptions.UpgradeDescription { levels = new Upgrades.Descriptions.UpgradeLevelDescription[3] });
			upgrade.level = 1;
			Assert.False(upgrade.IsFullyUpgraded());
			upgrade.level = 2;
			Assert.True(upgrade.IsFullyUpgraded());
		}

		[Fact]
		public void TheFriendToBeatIsTheNextOneAboveThePlayerAfterAnOvertake()
		{
			// GetNextValidGameUser picks the app friend ranked just above the player. At week rank
			// 3 that is the rank-2 friend; once the player moves to 2 and that friend drops to 3,
			// it is the rank-1 friend.
			PlayerData player = new PlayerData();
			FriendData first = new FriendData { ScoreRank = 1 }, second = new FriendData { ScoreRank = 2 };
			player.AppFriendList.Add(first);
			player.AppFriendList.Add(second);
			player.RankWeek = 3;
			Assert.Same(second, player.GetNextValidGameUser());

			// The player overtakes the second friend.
			second.ScoreRank = 3;
			player.RankWeek = 2;

			Assert.Same(first, player.GetNextValidGameUser());
		}

		[Fact]
		public void WeightedChoiceTakesAWeightAtTheMaximumAndNeverAZeroWeight()
		{
			// A fixed seed makes every pick below repeatable.
			Random.InitState(7);
			// A weight equal to the given maximum can still be chosen. With all weights zero the
			// pick is index 0, and over 200 draws only the nonzero-weight indices 1 and 3 come up.
			Assert.Equal(2, Utils.RandomUtils.PickRandomWeightEntry(new float[] { 5f, 5f, 1073741824f }, 1073741824f));
			Assert.Equal(0, Utils.RandomUtils.PickRandomWeightEntry(new float[] { 0f, 0f }, 1073741824f));
			HashSet<int> picked = new HashSet<int>();
			for (int i = 0; i < 200; i++) picked.Add(Utils.RandomUtils.PickRandomWeightEntry(new float[] { 0f, 3f, 0f, 1f }, 1073741824f));
			Assert.Equal(new HashSet<int> { 1, 3 }, picked);
		}

		[Fact]
		public void ServerJsonFillsThePlayerDataByName()
		{
			// One JSON holds user, setup and item sections, and each DoJsonDeserializeFromSubject
			// call reads one of them by its DATA_TYPE into PlayerData. This includes
			// message_count_interval into m_message_count_interval and the jump_height array into
			// a float array.
			Dictionary<string, object> json = JsonUtil.JsonDeserialize(
				"{\"user\":{\"gold\":1200,\"heart\":3},\"setup\":{\"walkSpeed\":12.5,\"message_count_interval\":90,\"jump_height\":[2.5,3]}," +
				"\"item\":{\"myUpgrades\":[{\"upgrade_id\":308,\"level\":2}],\"myCharacters\":[{\"character_id\":2003,\"opened\":1}]}}");

			DataManager.Inst.DoJsonDeserializeFromSubject(DATA_TYPE.USER, json);
			DataManager.Inst.DoJsonDeserializeFromSubject(DATA_TYPE.SETUP, json);
			DataManager.Inst.DoJsonDeserializeFromSubject(DATA_TYPE.ITEM, json);

			PlayerData data = DataManager.Inst.PlayerData;
			Assert.Equal(1200, data.user_data.gold);
			Assert.Equal(3, data.user_data.heart);
			Assert.Equal(12.5f, data.setup_data.walkSpeed);
			Assert.Equal(90, data.setup_data.m_message_count_interval);
			Assert.Equal(new[] { 2.5f, 3f }, data.setup_data.jump_height);
			Assert.Equal(308, data.user_item.myUpgrades[0].upgrade_id);
			Assert.Equal(2003, data.user_item.myCharacters[0].character_id);
		}

		[Fact]
		public void SettingARootSceneReplacesTheCurrentOne()
		{
			// Placeholders make each scene path load as an object carrying the given component, so
			// no scene art is needed.
			Resources.SetPlaceholderComponent("Scenes/LoginScene", typeof(LoginMenu));
			Resources.SetPlaceholderComponent("Scenes/MainMenuScene", typeof(MainMenuScene));
			MainController controller = new GameObject("MainController").AddComponent<MainController>();

			controller.SetRootScene("Scenes/LoginScene");
			LoginMenu login = Object.FindObjectOfType<LoginMenu>();
			// The lowercase first letter still reaches the main menu placeholder. The old root
			// goes away within the frame run next.
			controller.SetRootScene("scenes/MainMenuScene");
			Engine.RunFrames(1);

			// The managed reference is still usable, while Unity's == comparison reports the
			// destroyed component as null.
			Assert.NotNull(login.gameObject.name);
			Assert.True(login == null);
			Assert.NotNull(Object.FindObjectOfType<MainMenuScene>());
		}
	}
}
