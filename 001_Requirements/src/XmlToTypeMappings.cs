/*
 * Translates XML element names into runtime objects. The static constructor fills one name-to-Type
 * dictionary once, covering description groups, achievement descriptions, track sections,
 * requirements, value modifiers and several other description kinds. CreateInstanceFromXmlName
 * then looks a name up and builds a fresh instance through its parameterless constructor. A new
 * XML element kind needs one entry here, keyed exactly as the name appears in the XML.
 */
using System;
using System.Collections.Generic;
using Achievements.Descriptions;
using Modifiers;
using Requirements;
using TrackSections;

public class XmlToTypeMappings
{
	/// <summary>
	/// Keys use the default case-sensitive string comparer, so "Group" would not match "group". The
	/// dictionary is public and mutable, so entries added later at run time are also resolved by
	/// CreateInstanceFromXmlName.
	/// </summary>
	public static Dictionary<string, Type> mappings;
	
	/// <summary>
	/// Runs once, before the first use of mappings or CreateInstanceFromXmlName. Dictionary.Add
	/// throws on a repeated key, and an exception here makes the class unusable through a
	/// TypeInitializationException, so each new key must be unique.
	/// </summary>
	static XmlToTypeMappings()
	{
		mappings = new Dictionary<string, Type>();
		
		// Two names share one type: both "group" and "trackSections" produce a DescriptionGroup.
		mappings.Add("group", typeof(DescriptionGroup));
		mappings.Add("trackSections", typeof(DescriptionGroup));
		
		#region Achievement Descriptions
		mappings.Add("scoreAchievement", typeof(ScoreAchievementDescription));
		mappings.Add("pickuplessAchievement", typeof(PickuplessAchievementDescription));
		mappings.Add("accumulatedScoreAchievement", typeof(AccumulatedScoreAchievementDescription));
		mappings.Add("penguinsSavedAchievement", typeof(PenguinsSavedAchievementDescription));
		mappings.Add("completedRunAchievement", typeof(CompletedRunAchievementDescription));
		mappings.Add("unlockPenguinAchievement", typeof(UnlockPenguinAchievementDescription));
		mappings.Add("usePowerupAchievement", typeof(UsePowerupAchievementDescription));
		mappings.Add("useRocketBoosterPowerupAchievement", typeof(UseRocketBoosterPowerupAchievementDescription));
		mappings.Add("fullyUpgradeAchievement", typeof(FullyUpgradeAchievementDescription));
		mappings.Add("collectFishAchievement", typeof(CollectFishAchievementDescription));
		mappings.Add("collideInkOctopusAchievement", typeof(CollideInkOctopusAchievementDescription));
		// The key and the type name differ here: the XML uses "passFriendHighscoreAchievement",
		// while the object built is an OvertakeFriendScoreAchievementDescription.
		mappings.Add("passFriendHighscoreAchievement", typeof(OvertakeFriendScoreAchievementDescription));
		
		#endregion
		
		#region Track Section Descriptions
		
		mappings.Add("gameObjectSection", typeof(GameObjectSectionDescription));
		mappings.Add("straightSection", typeof(StraightSectionDescription));
		mappings.Add("treeTrunkSection", typeof(TreeTrunkSectionDescription));
		mappings.Add("treeTubeSection", typeof(TreeTubeSectionDescription));
		mappings.Add("fallingPillarSection", typeof(FallingPillarSectionDescription));
		mappings.Add("randomAnimateOnPlayerApproachSection", typeof(RandomAnimateOnPlayerApproachSectionDescription));
		mappings.Add("animateOnPlayerApproachSection", typeof(AnimateOnPlayerApproachSectionDescription));
		mappings.Add("randomGroupSection", typeof(RandomGroupSectionDescription));
		mappings.Add("curveSection", typeof(CurveSectionDescription));
		mappings.Add("fallingIciclesSection", typeof(FallingIciclesSectionDescription));

		#endregion
		
		#region Requirements
		mappings.Add("lessThanNSectionSinceStartRequirement", typeof(LessThanNSectionSinceStartRequirement));
		mappings.Add("levelHeightRequirement", typeof(LevelHeightRequirement));
		mappings.Add("notLastSectionWithTagRequirement", typeof(NotLastSectionWithTagRequirement));
		mappings.Add("doesNotHavePowerupRequirement", typeof(DoesNotHavePowerupRequirement));
		mappings.Add("hasPowerupRequirement", typeof(HasPowerupRequirement));
		mappings.Add("rocketPowerupLandingSpotRequirement", typeof(RocketPowerupLandingSpotRequirement));
		mappings.Add("atLeastDistanceFromLastPowerupRequirement", typeof(AtLeastDistanceFromLastPowerupRequirement));
		mappings.Add("atLeastDistanceRequirement", typeof(AtLeastDistanceRequirement));
		mappings.Add("atMostDistanceRequirement", typeof(AtMostDistanceRequirement));
		mappings.Add("ownsItemInInventoryRequirement", typeof(OwnsItemInInventoryRequirement));
		mappings.Add("notOwnsItemInInventoryRequirement", typeof(NotOwnsItemInInventoryRequirement));
		mappings.Add("noActiveTrackWithTagRequirement", typeof(NoActiveTrackWithTagRequirement));
		mappings.Add("atLeastDistanceFromLastModeEndRequirement", typeof(AtLeastDistanceFromLastModeEndRequirement));
		mappings.Add("atLeastDistanceFromLastModeStartRequirement", typeof(AtLeastDistanceFromLastModeStartRequirement));
		
		#endregion
		
		#region Value Modifier
		
		mappings.Add("set", typeof(SetModifier));
		mappings.Add("setTrackSectionWeightMax", typeof(SetTrackSectionWeightMaxModifier));
		mappings.Add("setTrackSectionWeightHigh", typeof(SetTrackSectionWeightHighModifier));
		mappings.Add("setTrackSectionWeightVeryHigh", typeof(SetTrackSectionWeightVeryHighModifier));
		mappings.Add("addTrackSectionCountSinceLastEndEdge", typeof(AddTrackSectionCountSinceLastEndEdge));
		mappings.Add("lessIciclePowerupModifier", typeof(LessIciclePowerupModifier));
		mappings.Add("addDistanceSinceLastModeStart", typeof(AddDistanceSinceLastModeStart));
		mappings.Add("addDistanceSinceLastModeEnd", typeof(AddDistanceSinceLastModeEnd));
		
		#endregion
		
		mappings.Add("dailyreward", typeof(DailyRewardDescription));

        mappings.Add("tutorial", typeof(TutorialDescription));
        mappings.Add("localization", typeof(LocalizationDescription));
        mappings.Add("upgrade", typeof(Upgrades.Descriptions.UpgradeDescription));
        mappings.Add("mysterybox", typeof(MysteryBoxDescription));
        mappings.Add("clothingItem", typeof(ClothingItemDescription));
        mappings.Add("weeklyChallenge", typeof(WeeklyChallengeDescription));
        mappings.Add("promotion", typeof(PromotionDescription));
			// These boost-distance requirements sit outside the Requirements region; lookup
			// ignores placement, only the key matters.
			mappings.Add("atLeastDistanceByBoostRequirement", typeof(AtLeastDistanceByBoostRequirement));
		mappings.Add("atLeastDistanceFromLastModeEndByBoostRequirement", typeof(AtLeastDistanceFromLastModeEndByBoostRequirement));
		mappings.Add("atLeastDistanceFromLastModeStartByBoostRequirement", typeof(AtLeastDistanceFromLastModeStartByBoostRequirement));

    }
	
	/// <summary>
	/// Returns a new object on each call, typed as object, so callers cast it to the description,
	/// requirement or modifier type they expect.
	/// </summary>
	public static object CreateInstanceFromXmlName(string xmlName)
	{
		// An unknown name yields null rather than an exception, so a misspelled "straigthSection"
		// produces null and the caller must check for it.
		if(!mappings.ContainsKey(xmlName))
		{
			return null;
		}
		
		// Activator.CreateInstance needs a public parameterless constructor; a mapped type without
		// one fails here with MissingMethodException, not when it is registered.
		return Activator.CreateInstance(mappings[xmlName]);
	}
}
