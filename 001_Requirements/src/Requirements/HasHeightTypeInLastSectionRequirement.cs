/*
 * Holds when the last placed section's endHeightType equals the given type. With no section placed
 * yet, any height type passes.
 */
namespace Requirements {
	public class HasHeightTypeInLastSectionRequirement : Requirement {
		int heightType;

		public HasHeightTypeInLastSectionRequirement(int heightType) {
			this.heightType = heightType;
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			var trackSectionDescription = levelContext.GetLastTrackSectionDescription();
			if (trackSectionDescription == null)
				return true;
			return trackSectionDescription.endHeightType == heightType;
		}
	}
}
