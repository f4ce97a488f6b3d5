/*
 * An animated section that plays when the player comes near. Its requirement is a
 * DistanceToPlayerRequirement built from the description's distanceToPlayer and the animated
 * object's transform. The description cast throws if the section was built from another
 * description type.
 */
using UnityEngine;

namespace TrackSections {
	public class AnimateOnPlayerApproachSection : AnimatedSection {
		public AnimateOnPlayerApproachSection(TrackSectionDescription trackSectionDescription, string[] gameObjectNames) 
			: base(trackSectionDescription, gameObjectNames) {

		}

		public AnimateOnPlayerApproachSectionDescription animateOnPlayerApproachSectionDescription {
			get {
				return (AnimateOnPlayerApproachSectionDescription)trackSectionDescription;
			}
		}

		public override Requirements.Requirement GetRequirementToAnimate() {			
			return new Requirements.DistanceToPlayerRequirement(animateOnPlayerApproachSectionDescription.distanceToPlayer, animateGameObject.transform);
		}
	}
}
