/*
 * Holds when the current mode equals the given one. No placed section, or a last section that ends
 * its mode, counts as Normal; otherwise the last section's mode must match.
 */
using TrackSections;

namespace Requirements {
	public class MatchLastTrackSectionModeRequirement : Requirement {
		TrackSectionMode mode;

		public MatchLastTrackSectionModeRequirement(TrackSectionMode mode) {
			this.mode = mode;
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			var lastTrackSectionDescription = levelContext.GetLastTrackSectionDescription();
			if (lastTrackSectionDescription == null)
				return mode == TrackSectionMode.Normal;
			else if (lastTrackSectionDescription.modeEnd)
				return mode == TrackSectionMode.Normal;
			else
				return lastTrackSectionDescription.trackSectionMode == mode;
		}
	}
}
