using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class UnlockPenguinAchievement : Achievement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Achievements.UnlockPenguinAchievement"/> class.
        /// </summary>
        public UnlockPenguinAchievement(AchievementDescription description, AchievementManager manager)
            : base(description, manager)
        { }

        /// <summary>
        /// Gets the unlock penguin achievement description.
        /// </summary>
        /// <value>The unlock penguin achievement description.</value>
        public UnlockPenguinAchievementDescription unlockPenguinAchievementDescription
        {
            get
            {
                return this.description as UnlockPenguinAchievementDescription;
            }
        }

        /// <summary>
        /// Registers the listeners.
        /// </summary>
        /// <param name="gameEventDispatcher">Game event dispatcher.</param>
        public override void RegisterListeners(GameEvents.EventDispatcher gameEventDispatcher)
        {
            base.RegisterListeners(gameEventDispatcher);

            gameEventDispatcher.AddEventListener<GameEvents.UnlockPenguinEvent>(OnUnlockPenguin);
        }

        /// <summary>
        /// Removes the listeners.
        /// </summary>
        public override void RemoveListeners()
        {
            base.RemoveListeners();
            gameEventDispatcher.RemoveEventListener<GameEvents.UnlockPenguinEvent>(OnUnlockPenguin);
        }

        /// <summary>
        /// Handles the unlock penguin event.
        /// </summary>
        /// <param name="gameEvent">Game event.</param>
        public void OnUnlockPenguin(UnlockPenguinEvent gameEvent)
        {
            int unlockedPenguins = PenguinDatabase.CountUnlockedLockedPenguins(MainController.instance.localPlayer);

            TryReportProgress(unlockedPenguins);
        }
    }
}
