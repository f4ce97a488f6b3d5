/*
 * Builds a TreeTrunkSection from the object names, with rotation and lean not reversed.
 */
using Requirements;
using Modifiers;

namespace TrackSections
{
	public class TreeTrunkSectionDescription : GameObjectSectionDescription
	{
		public TreeTrunkSectionDescription ()
		{
		}
	
		public override TrackSection CreateTrackSection ()
		{
			return new TreeTrunkSection (this, names, false);
		}
	}
}
