/*
 * Builds the same TreeTrunkSection as the trunk description, but with rotation and lean reversed.
 */
namespace TrackSections
{
	public class TreeTubeSectionDescription : GameObjectSectionDescription
	{

		public TreeTubeSectionDescription () : base ()
		{
		}
	
		public override TrackSection CreateTrackSection ()
		{
			return new TreeTrunkSection (this, names, true);
		}
	}
}
