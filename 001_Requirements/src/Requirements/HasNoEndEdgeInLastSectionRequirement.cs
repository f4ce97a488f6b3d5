/*
 * Negates HasEndEdgeInLastSectionRequirement, so it fails when no section has been placed yet.
 */
using TrackSections;

namespace Requirements {
	public class HasNoEndEdgeInLastSectionRequirement : HasEndEdgeInLastSectionRequirement {

        public HasNoEndEdgeInLastSectionRequirement() : base() {

        }

		public override bool IsSatisfied(LevelContext levelContext) {

			return !base.IsSatisfied(levelContext);
		}
	}
}
