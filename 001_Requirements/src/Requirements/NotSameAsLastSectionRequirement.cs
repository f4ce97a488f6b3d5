/*
 * Keeps one track section from appearing twice in a row: it holds when nothing has been placed yet
 * or the last placed description differs from the stored one.
 */
using TrackSections;

namespace Requirements {
	public class NotSameAsLastSectionRequirement : Requirement {

        TrackSectionDescription trackSectionDescription;

        public NotSameAsLastSectionRequirement(TrackSectionDescription trackSectionDescription) {
			this.trackSectionDescription = trackSectionDescription;
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			TrackSectionDescription lastTrackSectionDescription = levelContext.GetLastTrackSectionDescription();
			return lastTrackSectionDescription == null || lastTrackSectionDescription != trackSectionDescription;
		}
	}
}
