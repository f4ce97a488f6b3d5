/*
 * Counts ink splatters taken during one run and, at game over, adds that count to the stored
 * achievement value and passes the sum on. The per-run counter is zeroed on registration and at
 * each game start, and each splatter event adds one to it.
 */
namespace Achievements {
	public class CollideInkOctopusAchievement : Achievement {

		/// <summary>
		/// Game over does not clear this count, so a run that starts without a game start event
		/// would add to the previous run's count.
		/// </summary>
		public int accumulatedAmount;

		public CollideInkOctopusAchievement( Descriptions.AchievementDescription description , AchievementManager manager ) : base( description , manager ) {
		}

		public Descriptions.CollideInkOctopusAchievementDescription collideInkOctopusAchievementDescription {
			get {
				return ( description as Descriptions.CollideInkOctopusAchievementDescription );
			}
		}

		public override void RegisterListeners( GameEvents.EventDispatcher gameEventDispatcher ) {
			base.RegisterListeners( gameEventDispatcher );
			gameEventDispatcher.AddEventListener<GameEvents.GameStartEvent>( OnGameStart );
			gameEventDispatcher.AddEventListener<GameEvents.ScreenSplatterEvent>( OnPlayerCollision );
			gameEventDispatcher.AddEventListener<GameEvents.GameOverEvent>( OnGameOver );

			accumulatedAmount = 0;
		}

		public override void RemoveListeners() {
			base.RemoveListeners();
			gameEventDispatcher.RemoveEventListener<GameEvents.GameStartEvent>( OnGameStart );
			gameEventDispatcher.RemoveEventListener<GameEvents.ScreenSplatterEvent>( OnPlayerCollision );
			gameEventDispatcher.RemoveEventListener<GameEvents.GameOverEvent>( OnGameOver );
		}

		public void OnGameStart( GameEvents.GameStartEvent gameStartEvent ) {
			accumulatedAmount = 0;
		}

		public void OnPlayerCollision( GameEvents.ScreenSplatterEvent screenSplatterEvent ) {
			accumulatedAmount++;
		}

		public void OnGameOver( GameEvents.GameOverEvent gameOverEvent ) {
			// For example, a stored value of 10 and three splatters this run pass 13.
			TryReportProgress( achievementValue + accumulatedAmount );
		}

	}
}
