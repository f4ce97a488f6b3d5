/*
 * Adds the penguinsSaved count from each game-over event to the stored achievement value and
 * passes the sum on. It subscribes to game over on registration and unsubscribes on removal.
 */
namespace Achievements {
	public class PenguinsSavedAchievement : Achievement {

		public PenguinsSavedAchievement( Descriptions.AchievementDescription description , AchievementManager manager ) : base( description , manager ) {

		}

		public Descriptions.PenguinsSavedAchievementDescription penguinsSavedAchievementDescription {
			get {
				return ( description as Descriptions.PenguinsSavedAchievementDescription );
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
			// For example, a stored value of 7 and 2 penguins saved this run pass 9.
			TryReportProgress( achievementValue + gameOverEvent.penguinsSaved );
		}

	}
}
