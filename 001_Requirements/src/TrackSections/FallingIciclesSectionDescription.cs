/*
 * Reads a falling-icicles section from XML. The trigger distance comes from the playerDistance
 * attribute (default 0), the fall count from iciclesToFall (default 1), and the animation name
 * from a child element (default null).
 */
using System.Xml;

namespace TrackSections
{
	public class FallingIciclesSectionDescription : GameObjectSectionDescription
	{
		public float distanceToPlayer;
		public int iciclesToFall;
		public string animationName;

		public FallingIciclesSectionDescription ()
		{
		}

		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
			distanceToPlayer = ParseFloatXmlAttribute (element, "playerDistance", 0);		
			iciclesToFall = ParseIntXmlAttribute (element, "iciclesToFall", 1);
			animationName = ParseStringFromChildXmlElement (element, "animationName", null);
		}

		public override TrackSection CreateTrackSection ()
		{
			return new FallingIciclesSection (this, names);
		}
	}
}
