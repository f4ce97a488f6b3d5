/*
 * Completes the achievement from a dispatched power-up event; the handler is attached after the
 * base listeners and detached after them, by the same method.
 */
using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
	public class UseRocketBoosterPowerupAchievement : Achievement
	{
        public UseRocketBoosterPowerupAchievement(AchievementDescription description, AchievementManager manager)
            : base(description, manager)
        {
        }

        /// <summary>
        /// The as cast yields null, not an exception, when the description is another type.
        /// </summary>
        public UseRocketBoosterPowerupAchievementDescription useRocketBoosterPowerupAchievementDescription
        {
            get { return this.description as UseRocketBoosterPowerupAchievementDescription; }
        }

        public override void RegisterListeners(EventDispatcher gameEventDispatcher)
        {
            base.RegisterListeners(gameEventDispatcher);

            gameEventDispatcher.AddEventListener<UsePowerupEvent>(OnUsePowerup);
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();

            gameEventDispatcher.RemoveEventListener<UsePowerupEvent>(OnUsePowerup);
        }

        public void OnUsePowerup(UsePowerupEvent usePowerupEvent)
        {
            // Checking the runtime type with IsAssignableFrom means subclasses of
            // RocketBoosterPowerupDescription also count; every other power-up is ignored.
            if (typeof (Powerups.RocketBoosterPowerupDescription)
                .IsAssignableFrom(usePowerupEvent.powerupDescription.GetType()))
            {
                ReportComplete();
            }
        }
	}
}
