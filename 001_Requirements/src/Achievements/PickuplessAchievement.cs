/*
 * Completes an achievement when the player covers completeValue units of distance without
 * collecting a fish. lastPickupDistance marks the distance of the last fish, or of the start of
 * the run. Each CollectFishEvent checks the gap since that mark and then moves the mark forward.
 * GameStartEvent and listener registration both reset the mark. GameOverEvent reports completion
 * if a gap was already reached, or if the final stretch, measured with finalScore, reaches it.
 */
using UnityEngine;

using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class PickuplessAchievement : Achievement
    {
        public PickuplessAchievement(AchievementDescription description, AchievementManager manager)
                : base(description, manager) { }

        /// <summary>
        /// This holds the distance at the last pickup or at the last reset, and is subtracted from
        /// each event's distance.
        /// </summary>
        public float lastPickupDistance;
        /// <summary>
        /// This flag latches once any gap reaches completeValue. After that, fish events are
        /// ignored until Reset runs.
        /// </summary>
        public bool completed;

        public PickuplessAchievementDescription pickuplessAchievementDescription
        {
            get
            {
                return this.description as PickuplessAchievementDescription;
            }
        }

        public override void RegisterListeners(GameEvents.EventDispatcher gameEventDispatcher)
        {
            base.RegisterListeners(gameEventDispatcher);

            gameEventDispatcher.AddEventListener<GameEvents.CollectFishEvent>(OnCollectFish);
            gameEventDispatcher.AddEventListener<GameEvents.GameStartEvent>(OnGameStart);
            gameEventDispatcher.AddEventListener<GameEvents.GameOverEvent>(OnGameOver);

            // Resetting on registration makes a run already in progress measure its gap from
            // MainGame's current distance.
            Reset();
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();

            gameEventDispatcher.RemoveEventListener<GameEvents.GameStartEvent>(OnGameStart);
            gameEventDispatcher.RemoveEventListener<GameEvents.GameOverEvent>(OnGameOver);
            gameEventDispatcher.RemoveEventListener<GameEvents.CollectFishEvent>(OnCollectFish);
        }

        public void OnCollectFish(CollectFishEvent collectFishEvent)
        {
            if (!this.completed)
            {
                // Example: with completeValue 500, mark 1200 and a fish at 1800, the gap is 600,
                // which is at least 500, so the run counts even if more fish follow.
                if (collectFishEvent.distance - this.lastPickupDistance >= this.description.completeValue)
                {
                    this.completed = true;
                }

                // The mark moves on every pickup, whether or not the gap was met, so each gap is
                // measured only from the previous fish.
                this.lastPickupDistance = collectFishEvent.distance;
            }
        }

        public void OnGameOver(GameOverEvent gameOverEvent)
        {
            // The stretch after the final pickup is checked with finalScore in place of a
            // distance. With mark 300 and completeValue 500, a final score of 800 completes the
            // achievement.
            if (this.completed || gameOverEvent.finalScore - this.lastPickupDistance >= this.description.completeValue)
            {
                ReportComplete();
            }
        }

        public void OnGameStart(GameStartEvent gameStartEvent)
        {
            Reset();
        }

        private void Reset()
        {
            completed = false;

            // Without a running MainGame, the mark starts at 0.
            if (MainGame.instance != null)
            {
                this.lastPickupDistance = MainGame.instance.distance;
            }
            else
            {
                this.lastPickupDistance = 0.0f;
            }
        }
    }
}
