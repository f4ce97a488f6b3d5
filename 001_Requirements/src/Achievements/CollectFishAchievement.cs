/*
 * Adds the coinsCollected count from each game-over event to the stored achievement value and
 * passes the sum on. It subscribes to game over on registration and unsubscribes on removal.
 */
namespace Achievements {
	public class CollectFishAchievement : Achievement {

		public CollectFishAchievement( Descriptions.AchievementDescription description , AchievementManager manager ) : base( description , manager ) {

		}

		public Descriptions.CollectFishAchievementDescription collectFishAchievementDescription {
			get {
				return ( description as Descriptions.CollectFishAchievementDescription );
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
			// For example, a stored value of 40 and 12 collected this run pass 52.
			TryReportProgress( achievementValue + gameOverEvent.coinsCollected );
		}

	}
}
