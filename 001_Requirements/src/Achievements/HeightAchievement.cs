/*
 * Subscribes to game over on registration and unsubscribes on removal, calling the base methods
 * first as the other trackers do.
 */
namespace Achievements {
	public class HeightAchievement : Achievement {

		public HeightAchievement( Descriptions.AchievementDescription description , AchievementManager manager ) : base( description , manager ) {

		}

		public Descriptions.HeightAchievementDescription heightAchievementDescription {
			get {
				return ( description as Descriptions.HeightAchievementDescription );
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

		/// <summary>
		/// The body is empty, so neither the event nor the stored value is read and no progress
		/// call is made.
		/// </summary>
		public void OnGameOver( GameEvents.GameOverEvent gameOverEvent ) {
		}

	}
}
