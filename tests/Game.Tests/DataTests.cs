/*
 * Checks that the game's shipped XML data loads into the description and upgrade databases. It
 * also checks that requirement groups, level-height requirements and upgrade descriptions built
 * from small XML snippets read their attributes and defaults as expected. Tests that need shipped
 * data clear the static description database and then build a fresh MainController, so no
 * registration from an earlier test carries over.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Requirements;
using UnityEngine;
using Upgrades;
using Upgrades.Descriptions;
using Xunit;

namespace Game.Tests
{
	public class DataTests : EngineTest
	{
		/// <summary>
		/// Clears the description database first because its descriptions live in a static
		/// collection shared across tests. LoadAllXmls on the new controller then fills the
		/// databases the tests query.
		/// </summary>
		static MainController LoadShippedData()
		{
			DescriptionDatabase.descriptions.Clear();
			MainController controller = new GameObject("MainController").AddComponent<MainController>();
			controller.LoadAllXmls();
			return controller;
		}

		/// <summary>
		/// Parses a snippet and returns its root element, the form every InitializeFromXml call
		/// here takes.
		/// </summary>
		static XmlElement Xml(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc.DocumentElement;
		}

		[Fact]
		public void LoadingTheShippedDataRegistersEachKind()
		{
			List<string> log = new List<string>();
			// Debug.output is swapped for the list's Add so that every line logged during loading
			// is captured. The finally restores the previous sink even if loading throws, so later
			// tests keep their output.
			System.Action<string> output = Debug.output;
			Debug.output = log.Add;
			try { LoadShippedData(); } finally { Debug.output = output; }

			// Checks that fail while the data loads appear as "Assert failed" lines in the log, so
			// none may be present.
			Assert.DoesNotContain(log, line => line.Contains("Assert failed"));
			Assert.IsType<TrackSections.StraightSectionDescription>(DescriptionDatabase.FindDescription(200));
			Assert.IsType<TrackSections.StraightSectionDescription>(DescriptionDatabase.FindDescription(201));
			// Counts distinct concrete achievement types, not achievements, so twelve means each
			// achievement kind in the data was parsed into its own class.
			Assert.Equal(12, DescriptionDatabase.FindDescriptions<Achievements.Descriptions.AchievementDescription>().Select(a => a.GetType()).Distinct().Count());
			Assert.Equal(3, UpgradeDatabase.FindUpgradeDescription(308).levels.Length);
			Assert.NotEmpty(DescriptionDatabase.FindDescriptions<WeeklyChallengeDescription>());
			Assert.NotEmpty(DescriptionDatabase.FindDescriptions<MysteryBoxDescription>());
			Assert.NotEmpty(DescriptionDatabase.FindDescriptions<ClothingItemDescription>());
			Assert.NotEmpty(DescriptionDatabase.FindDescriptions<DailyRewardDescription>());
			Assert.NotEmpty(DescriptionDatabase.FindDescriptions<TutorialDescription>());
			Assert.Equal("다시 해 보세요!", Utils.LocalizationUtils.Get("TutorialTryAgain"));
		}

		[Fact]
		public void UpgradeLevelsCarryTheirCostAndTheLatestComponentCounts()
		{
			LoadShippedData();
			Upgrade lifeline = new Upgrade(UpgradeDatabase.FindUpgradeDescription(308));

			// Before any level is set, no level description is current and no distance component
			// has appeared yet, while the next level is already the first one on sale at 500.
			Assert.Null(lifeline.GetUpgradeLevelDescription());
			Assert.Null(lifeline.GetLatestAppearingUpgradeComponent<DistanceUpgradeComponent>());
			Assert.Equal(500, lifeline.GetNextUpgradeLevelDescription().cost);

			lifeline.level = 1;
			Assert.Equal(600f, lifeline.GetLatestAppearingUpgradeComponent<DistanceUpgradeComponent>().distance);
			Assert.Equal(2000, lifeline.GetNextUpgradeLevelDescription().cost);

			// The shop upgrade has two components on one level; a level without one falls back to earlier levels.
			Upgrade shop = new Upgrade(UpgradeDatabase.FindUpgradeDescription(310)) { level = 0 };
			Assert.Equal(2, shop.GetLatestAppearingUpgradeComponent<Upgrades.Descriptions.MultiPowerupUpgradeComponent>().powerupCount);
			Assert.Equal(10f, shop.GetLatestAppearingUpgradeComponent<Upgrades.Descriptions.DiscountUpgradeComponent>().percentage);
		}

		[Fact]
		public void RequirementGroupFromXmlHoldsOnlyWhenEveryChildHolds()
		{
			RequirementGroup group = new RequirementGroup();
			// Both children must hold, so the range is closed at 100 and open at 200. Traced: 100
			// passes both, 99 fails the at-least check, and 200 fails the at-most check.
			group.InitializeFromXml(Xml("<requirements><atLeastDistanceRequirement distance='100'/><atMostDistanceRequirement distance='200'/></requirements>"));
			LevelContext context = new LevelContext(null, 0f);

			context.totalTrackLength = 100f;
			Assert.True(group.IsSatisfied(context));
			context.totalTrackLength = 99f;
			Assert.False(group.IsSatisfied(context));
			context.totalTrackLength = 200f;
			Assert.False(group.IsSatisfied(context));

			// These are the vacuous cases. A default group with no children holds, while an Or
			// group with a null child list holds for nothing.
			Assert.True(new RequirementGroup().IsSatisfied(context));
			Assert.False(new RequirementGroup(null, RequirementGroupType.Or).IsSatisfied(context));
		}

		[Fact]
		public void MissingAttributesTakeTheirDefaults()
		{
			// An empty element leaves the height range at its defaults, which must still admit an
			// end point 5000 units below zero.
			LevelHeightRequirement openRange = new LevelHeightRequirement();
			openRange.InitializeFromXml(Xml("<levelHeightRequirement/>"));
			LevelContext context = new LevelContext(null, 0f);
			context.lastTrackSectionEndPoint = new DirectionalPoint3(new Vector3(0, -5000, 0), Quaternion.identity);
			Assert.True(openRange.IsSatisfied(context));

			UpgradeDescription upgrade = new UpgradeDescription();
			// The first level has an empty duration element and no cost, and the second has a cost
			// that is not a number. Both costs fall back to 0. The empty element still yields a
			// duration component reading 0, but a level with no child element has no component at
			// all.
			upgrade.InitializeFromXml(Xml("<upgrade id='9'><level><duration/></level><level cost='x'/></upgrade>"));
			Assert.Equal(0, upgrade.levels[0].cost);
			Assert.Equal(0, upgrade.levels[1].cost);
			Assert.Equal(0f, upgrade.levels[0].GetUpgradeComponent<DurationUpgradeComponent>().duration);
			Assert.Null(upgrade.levels[1].GetUpgradeComponent<DurationUpgradeComponent>());
		}
	}
}
