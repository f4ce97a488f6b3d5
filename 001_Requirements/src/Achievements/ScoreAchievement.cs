/*
 * Completes an achievement when a run's final score reaches the description's completeValue. Only
 * GameOverEvent is handled, so nothing is reported during a run. Registering and removing call the
 * base class first and then add or remove this single handler.
 */
using UnityEngine;

using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class ScoreAchievement : Achievement
    {
        public ScoreAchievement(AchievementDescription description, AchievementManager manager)
            : base(description, manager)
        {
        }

        public ScoreAchievementDescription scoreAchievementDescription
        {
            get
            {
                return this.description as ScoreAchievementDescription;
            }
        }

        public override void RegisterListeners(GameEvents.EventDispatcher gameEventDispatcher)
        {
			base.RegisterListeners(gameEventDispatcher);

            gameEventDispatcher.AddEventListener<GameEvents.GameOverEvent>(OnGameOver);
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();

            gameEventDispatcher.RemoveEventListener<GameEvents.GameOverEvent>(OnGameOver);
        }

        public void OnGameOver(GameOverEvent gameOverEvent)
        {
            // The comparison is inclusive: with completeValue 10000, a final score of exactly
            // 10000 reports completion. Every qualifying run calls ReportComplete again.
            if (gameOverEvent.finalScore >= this.description.completeValue)
            {
                ReportComplete();
            }
        }
    }
}
