/*
 * Completes an achievement when the player uses a given powerup. A UsePowerupEvent matches when
 * its powerup description id equals the configured id. Failing that, it matches when the
 * configured type name resolves to a type that the event's powerup description is an instance of,
 * so derived description types match too.
 */
using UnityEngine;

using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class UserPowerupAchievement : Achievement
    {
        public UserPowerupAchievement(AchievementDescription description, AchievementManager manager)
            : base(description, manager)
        {
        }

        public UsePowerupAchievementDescription usePowerupAchievementDescription
        {
            get
            {
                return this.description as UsePowerupAchievementDescription;
            }
        }

        public override void RegisterListeners(GameEvents.EventDispatcher gameEventDispatcher)
        {
			base.RegisterListeners(gameEventDispatcher);

            gameEventDispatcher.AddEventListener<GameEvents.UsePowerupEvent>(OnUsePowerup);
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();

            // Removal is skipped when there is no dispatcher or no UsePowerupEvent listener is
            // left. A second call, or a call before registration, then never reaches
            // RemoveEventListener.
            if (gameEventDispatcher != null && gameEventDispatcher.HasEventListeners<GameEvents.UsePowerupEvent>())
            {
                gameEventDispatcher.RemoveEventListener<GameEvents.UsePowerupEvent>(OnUsePowerup);
            }
        }

        public void OnUsePowerup(UsePowerupEvent usePowerupEvent)
        {
            if (usePowerupEvent == null)
            {
                return;
            }

            // The id is checked first. With the id left at 0, only a powerup whose id is 0 matches
            // this way.
            if (usePowerupEvent.powerupDescription.id == usePowerupAchievementDescription.powerupDescriptionId)
            {
                ReportComplete();
            }
            else if (usePowerupAchievementDescription.powerupDescriptionType != null)
            {
                // Type.GetType returns null for a name it cannot resolve, and the null check below
                // then skips the match instead of throwing.
                System.Type type = System.Type.GetType(usePowerupAchievementDescription.powerupDescriptionType);

                // IsAssignableFrom on the runtime type accepts that type and any subclass. A base
                // powerup description type name therefore matches every derived kind.
                if (type != null && type.IsAssignableFrom(usePowerupEvent.powerupDescription.GetType()))
                {
                    ReportComplete();
                }
            }
        }
    }
}
