/*
 * Holds when the last placed track section has an end edge, and also when no section has been
 * placed yet.
 */
using TrackSections;

namespace Requirements {
	public class HasEndEdgeInLastSectionRequirement : Requirement {

        public HasEndEdgeInLastSectionRequirement() : base() {

        }

		public override bool IsSatisfied(LevelContext levelContext) {
			TrackSectionDescription trackSectionDescription = levelContext.GetLastTrackSectionDescription();
			if (trackSectionDescription == null)
				return true;
			return trackSectionDescription.hasEndEdge;
		}
	}
}
