/*
 * Adds each finished run's final score to the stored achievement value and passes the total to
 * TryReportProgress. It subscribes to game over on registration and unsubscribes on removal, so
 * RegisterListeners must run before RemoveListeners.
 */
namespace Achievements {
	public class AccumulatedScoreAchievement : Achievement {

		public AccumulatedScoreAchievement( Descriptions.AchievementDescription description , AchievementManager manager ) : base( description , manager ) {

		}

		public Descriptions.AccumulatedScoreAchievementDescription accumulatedScoreAchievementDescription {
			get {
				return ( description as Descriptions.AccumulatedScoreAchievementDescription );
			}
		}

		public override void RegisterListeners( GameEvents.EventDispatcher gameEventDispatcher ) {
			base.RegisterListeners( gameEventDispatcher );
			gameEventDispatcher.AddEventListener<GameEvents.GameOverEvent>( OnGameOver );
		}

		public override void RemoveListeners() {
			base.RemoveListeners();
			gameEventDispatcher.RemoveEventListener<GameEvents.GameOverEvent>( OnGameOver );
		}

		public void OnGameOver( GameEvents.GameOverEvent gameOverEvent ) {
			// For example, a stored value of 1200 and a final score of 350 pass 1550.
			TryReportProgress( achievementValue + gameOverEvent.finalScore );
		}

	}
}
