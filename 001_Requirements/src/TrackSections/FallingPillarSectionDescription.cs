/*
 * Description that builds a FallingPillarSection from itself and its inherited object names.
 */
namespace TrackSections
{
	public class FallingPillarSectionDescription : AnimateOnPlayerApproachSectionDescription
	{
		public FallingPillarSectionDescription ()
		{
		}

		public override TrackSection CreateTrackSection ()
		{
			return new FallingPillarSection (this, names);
		}

	}
}
