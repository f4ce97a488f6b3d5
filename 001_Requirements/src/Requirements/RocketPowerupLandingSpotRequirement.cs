/*
 * Holds only while a rocket powerup is active and the track length is within 40 units of its end
 * distance, so end 1000 accepts 960 to 1040.
 */
using UnityEngine;

namespace Requirements {
    public class RocketPowerupLandingSpotRequirement : Requirement {

        public RocketPowerupLandingSpotRequirement() : base() {

        }

        private float margin = 40f;

        public override bool IsSatisfied(LevelContext levelContext) {

            var rocketPowerup = levelContext.GetPlayerController().GetActivePowerup<RocketPowerup>();
            if (rocketPowerup != null) {
                return Mathf.Abs(rocketPowerup.GetEndDistance() - levelContext.totalTrackLength) <= margin;
            }

            return false;
        }
    }
}
