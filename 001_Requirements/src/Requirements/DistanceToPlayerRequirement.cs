/*
 * Holds when the player is within a horizontal distance of a transform. Height is zeroed and
 * squared lengths are compared, so distance 10 with offset (6, 5, 8) gives 100 and passes.
 */
using UnityEngine;

namespace Requirements {
	public class DistanceToPlayerRequirement : Requirement {

		float distanceSqr;

        Transform transform;

		public DistanceToPlayerRequirement(float distance, Transform transform) {
			this.distanceSqr = distance * distance;
			this.transform = transform;
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			var distance = levelContext.GetPlayerController().cachedTransform.position - transform.position;
			distance.y = 0;
			
			return distance.sqrMagnitude <= distanceSqr;
		}

		
	}
}
