using Achievements.Descriptions;
using UnityEngine;
using GameEvents;

namespace Achievements
{
    /// <summary>
    /// Achievement to track the progress of the player passing friend highscores.
    /// </summary>
    public class OvertakeFriendScoreAchievement : Achievement
    {

        /// <summary>
        /// Constructor for a player passing friend highscores achievement.
        /// </summary>
        public OvertakeFriendScoreAchievement(AchievementDescription description, AchievementManager manager)
            : base(description, manager)
        {
        }

        public override void RegisterListeners(EventDispatcher gameEventDispatcher)
        {
            base.RegisterListeners(gameEventDispatcher);

            gameEventDispatcher.AddEventListener<OvertakeFriendScoreEvent>(OnOvertakeFriendScore);
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();

            gameEventDispatcher.RemoveEventListener<OvertakeFriendScoreEvent>(OnOvertakeFriendScore);
        }

        public void OnOvertakeFriendScore(OvertakeFriendScoreEvent overtakeFriendScoreEvent) {
            TryReportProgress(achievementValue + MainGame.instance.overtakeFriendCount);
        }
    }
}
