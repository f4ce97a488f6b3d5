/*
 * Ignores the incoming value and returns the WEIGHT_MAX track section weight constant.
 */
using TrackSections;

namespace Modifiers
{
	public class SetTrackSectionWeightMaxModifier : ValueModifier
	{
		public override float Apply(float value, LevelContext levelContext)
		{
			return TrackSectionWeightConstants.WEIGHT_MAX;
		}
	}
}
