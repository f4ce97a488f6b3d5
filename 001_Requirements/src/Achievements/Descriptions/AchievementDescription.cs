/*
 * Maps each kind of achievement to a description type that reads its settings from XML and builds
 * the matching Achievement object. AchievementDescription.InitializeFromXml calls the Description
 * base first and then fills the fields every achievement shares. Subclasses with extra settings
 * override it, call that method, and then read their own elements. CreateAchievement is the
 * factory step: each subclass passes itself and the manager to one Achievement type's constructor,
 * so that achievement reads thresholds such as completeValue from the same description.
 * AreRequirementsSatisfied returns true for every type here.
 */
using System.Xml;
using Achievements;

namespace Achievements.Descriptions
{
    /// <summary>
    /// Accumulated score achievement description.
    /// </summary>
    public class AccumulatedScoreAchievementDescription : AchievementDescription
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Achievements.Descriptions.AccumulatedScoreAchievementDescription"/> class.
        /// </summary>
        public AccumulatedScoreAchievementDescription()
        {
        }

        /// <summary>
        /// Creates the achievement.
        /// </summary>
        /// <returns>The achievement.</returns>
        /// <param name="achievementManager">Achievement manager.</param>
        public override Achievement CreateAchievement(AchievementManager achievementManager)
        {
            return new AccumulatedScoreAchievement(this, achievementManager);
        }
    }

    /// <summary>
    /// Achievement description.
    /// </summary>
    public abstract class AchievementDescription : Description
    {
        /// <summary>
        /// These fields keep their default values until InitializeFromXml has run on this instance.
        /// </summary>
        public string title;
        public string achievedDescription;
        public string unachievedDescription;
        public bool hidden;
        public int points;
        public int rewardType;
        public string iconName;
        public string iconNameIncompleted;
        /// <summary>
        /// This is the threshold the achievements compare against. ScoreAchievement checks a run's
        /// final score against it, and PickuplessAchievement checks the distance covered between
        /// fish pickups.
        /// </summary>
        public int completeValue;
        /// <summary>
        /// Each concrete description returns one new Achievement, built with this description and
        /// the given manager.
        /// </summary>
        public abstract Achievement CreateAchievement(AchievementManager achievementManager);

        public AchievementDescription()
        { }

        public override void InitializeFromXml(XmlElement element)
        {
            // The base call runs first so the fields shared by all descriptions are set before the
            // achievement-specific ones.
            base.InitializeFromXml(element);

            // Title, both descriptions, hidden, points and rewardType are read from child
            // elements. iconName, iconNameIncompleted and completeValue are read from attributes
            // of the element itself, so the XML must put each value in the matching form.
            this.title = ParseStringFromChildXmlElement(element, "title");
            this.achievedDescription = ParseStringFromChildXmlElement(element, "achievedDescription");
            this.unachievedDescription = ParseStringFromChildXmlElement(element, "unachievedDescription");
            // The fallbacks passed here are false for hidden and 0 for points.
            this.hidden = ParseBoolFromChildXmlElement(element, "hidden", false);
            this.points = ParseIntFromChildXmlElement(element, "points", 0);
            this.iconName = ParseStringXmlAttribute(element, "iconName");
            this.iconNameIncompleted = ParseStringXmlAttribute(element, "iconNameIncompleted");
            // The fallback of 1 means an entry without completeValue completes on the first
            // counted unit. For example, a ScoreAchievement completes with any final score of 1 or
            // more.
            this.completeValue = ParseIntXmlAttribute(element, "completeValue", 1);
            // rewardType falls back to 1, not 0 like points.
            this.rewardType = ParseIntFromChildXmlElement(element, "rewardType", 1);
        }

        /// <summary>
        /// This lets a description gate its achievement. It returns true here and is virtual so a
        /// subclass can add conditions.
        /// </summary>
        public virtual bool AreRequirementsSatisfied()
        {
            return true;
        }
    }

    /// <summary>
    /// Collect fish achievement description.
    /// </summary>
    public class CollectFishAchievementDescription : AchievementDescription
    {
        public CollectFishAchievementDescription() { }

        public override Achievement CreateAchievement(AchievementManager achievementManager)
        {
            return new CollectFishAchievement(this, achievementManager);
        }
    }

    /// <summary>
    /// Collide ink octopus achievement description.
    /// </summary>
    public class CollideInkOctopusAchievementDescription : AchievementDescription
    {
        public CollideInkOctopusAchievementDescription()
        {
        }

        public override Achievement CreateAchievement(AchievementManager achievementManager)
        {
            return new CollideInkOctopusAchievement(this, achievementManager);
        }
    }

    /// <summary>
    /// Completed run achievement description.
    /// </summary>
    public class CompletedRunAchievementDescription : AchievementDescription
    {
        public CompletedRunAchievementDescription()
        {
        }

        public override Achievement CreateAchievement(AchievementManager achievementManager)
        {
            return new CompletedRunAchievement(this, achievementManager);
        }
    }

    /// <summary>
    /// Fully upgrade achievement description.
    /// </summary>
    public class FullyUpgradeAchievementDescription : AchievementDescription
    {
        public int upgradeDescriptionId;

        public FullyUpgradeAchievementDescription()
        {
        }

        public override void InitializeFromXml(XmlElement element)
        {
            base.InitializeFromXml(element);

            // The shared fields are read first, then the upgrade id from the upgradeDescriptionId
            // child element, with 0 passed as the fallback.
            upgradeDescriptionId = ParseIntFromChildXmlElement(element, "upgradeDescriptionId", 0);
        }

        public override Achievement CreateAchievement(AchievementManager achievementManager)
        {
            return new FullyUpgradeAchievement(this, achievementManager);
        }
    }

    /// <summary>
    /// Height achievement description.
    /// </summary>
    public class HeightAchievementDescription : AchievementDescription
    {
        public HeightAchievementDescription() { }

        public override Achievement CreateAchievement(AchievementManager achievementManager)
        {
            return new HeightAchievement(this, achievementManager);
        }
    }

    /// <summary>
    /// Overtake friend score achievement description.
    /// </summary>
    public class OvertakeFriendScoreAchievementDescription : AchievementDescription
    {
        public OvertakeFriendScoreAchievementDescription()
        {
        }

        public override Achievement CreateAchievement(AchievementManager achievementManager)
        {
            return new OvertakeFriendScoreAchievement(this, achievementManager);
        }
    }

    /// <summary>
    /// Penguins saved achievement description.
    /// </summary>
    public class PenguinsSavedAchievementDescription : AchievementDescription
    {
        public PenguinsSavedAchievementDescription()
        {
        }

        public override Achievement CreateAchievement(AchievementManager achievementManager)
        {
            return new PenguinsSavedAchievement(this, achievementManager);
        }
    }

    /// <summary>
    /// Pickupless achievement description.
    /// </summary>
    public class PickuplessAchievementDescription : AchievementDescription
    {
        public PickuplessAchievementDescription()
        { }

        public override Achievement CreateAchievement(AchievementManager achievementManager)
        {
            return new PickuplessAchievement(this, achievementManager);
        }
    }

    /// <summary>
    /// Score achievement description.
    /// </summary>
    public class ScoreAchievementDescription : AchievementDescription
    {
        public ScoreAchievementDescription() { }

        public override Achievement CreateAchievement(AchievementManager achievementManager)
        {
            return new ScoreAchievement(this, achievementManager);
        }
    }

    /// <summary>
    /// Unlock penguin achievement description.
    /// </summary>
    public class UnlockPenguinAchievementDescription : AchievementDescription
    {
        public UnlockPenguinAchievementDescription()
        {
        }

        public override Achievement CreateAchievement(AchievementManager achievementManager)
        {
            return new UnlockPenguinAchievement(this, achievementManager);
        }
    }

    /// <summary>
    /// Use powerup achievement description.
    /// </summary>
    public class UsePowerupAchievementDescription : AchievementDescription
    {
        /// <summary>
        /// UserPowerupAchievement matches a used powerup by this id first. If the id differs, it
        /// matches by the type name below.
        /// </summary>
        public int powerupDescriptionId;
        public string powerupDescriptionType;

        public UsePowerupAchievementDescription()
        {
        }

        public override void InitializeFromXml(XmlElement element)
        {
            base.InitializeFromXml(element);

            powerupDescriptionId = ParseIntFromChildXmlElement(element, "powerupDescriptionId", 0);
            // The type name is read as a plain string and later resolved with System.Type.GetType.
            // Types outside the calling assembly or mscorlib therefore need an assembly-qualified
            // name.
            powerupDescriptionType = ParseStringFromChildXmlElement(element, "powerupDescriptionType");
        }

        public override Achievement CreateAchievement(AchievementManager achievementManager)
        {
            // The type built is UserPowerupAchievement, the class that reads powerupDescriptionId
            // and powerupDescriptionType.
            return new UserPowerupAchievement(this, achievementManager);
        }
    }

    /// <summary>
    /// Use rocket booster powerup achievement description.
    /// </summary>
    public class UseRocketBoosterPowerupAchievementDescription : AchievementDescription
    {
        public UseRocketBoosterPowerupAchievementDescription()
        {
        }

        public override Achievement CreateAchievement(AchievementManager achievementManager)
        {
            return new UseRocketBoosterPowerupAchievement(this, achievementManager);
        }
    }
}
