using Achievements.Descriptions;
using GameEvents;
using UnityEngine;

namespace Achievements
{
    /// <summary>
    /// Completed run achievement which tracks the number of runs
    /// the user has completed.
    /// </summary>
    public class CompletedRunAchievement : Achievement
    {

        public CompletedRunAchievement(AchievementDescription description, AchievementManager manager)
            : base(description, manager)
        {
            
        }

        public CompletedRunAchievementDescription completedRunAchievementDescription {

            get {
                return description as CompletedRunAchievementDescription;
            }
        }

        #region Accessors

        public override void RegisterListeners(EventDispatcher gameEventDispatcher)
        {
            base.RegisterListeners(gameEventDispatcher);

            gameEventDispatcher.AddEventListener<GameOverEvent>(OnGameOver);
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();

            gameEventDispatcher.RemoveEventListener<GameOverEvent>(OnGameOver);
        }

        /// <summary>
        /// Handles a GameOverEvent by adding one completed run
        /// to the progress of this achievement.
        /// </summary>
        public void OnGameOver(GameOverEvent gameOverEvent) {
            TryReportProgress(achievementValue + 1);
        }

        #endregion
    }
}
