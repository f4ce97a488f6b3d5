/*
 * Ignores the incoming value and returns the WEIGHT_VERY_HIGH track section weight constant.
 */
using TrackSections;

namespace Modifiers
{
	public class SetTrackSectionWeightVeryHighModifier : ValueModifier
	{
		public override float Apply(float value, LevelContext levelContext)
		{
			return TrackSectionWeightConstants.WEIGHT_VERY_HIGH;
		}
	}
}
