/*
 * Holds when the last placed section's endWidthType equals the given type. An empty section
 * history passes for any width.
 */
namespace Requirements {
	public class HasWidthTypeInLastSectionRequirement : Requirement {
		int widthType;

		public HasWidthTypeInLastSectionRequirement(int widthType) {
			this.widthType = widthType;
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			var trackSectionDescription = levelContext.GetLastTrackSectionDescription();
			if (trackSectionDescription == null)
				return true;
			return trackSectionDescription.endWidthType == widthType;
		}
	}
}
