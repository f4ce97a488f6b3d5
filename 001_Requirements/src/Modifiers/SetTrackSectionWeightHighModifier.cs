/*
 * Ignores the incoming value and returns the WEIGHT_HIGH track section weight constant.
 */
using TrackSections;

namespace Modifiers
{
	public class SetTrackSectionWeightHighModifier : ValueModifier
	{
		public override float Apply(float value, LevelContext levelContext)
		{
			return TrackSectionWeightConstants.WEIGHT_HIGH;
		}
	}
}
