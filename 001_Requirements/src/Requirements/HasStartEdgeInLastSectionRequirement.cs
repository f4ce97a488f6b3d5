/*
 * Holds when the last placed section has a start edge. Unlike the end-edge check, an empty history
 * fails.
 */
namespace Requirements {
	public class HasStartEdgeInLastSectionRequirement : Requirement {

        public HasStartEdgeInLastSectionRequirement() : base() {

        }

		public override bool IsSatisfied(LevelContext levelContext) {
			TrackSections.TrackSectionDescription trackSectionDescription = levelContext.GetLastTrackSectionDescription();
			if (trackSectionDescription == null)
				return false;
			return trackSectionDescription.hasStartEdge;
		}
	}
}
