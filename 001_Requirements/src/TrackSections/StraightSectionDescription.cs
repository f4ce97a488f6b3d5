/*
 * Reads the start, middle and end prefab names from child elements and reports all three as the
 * section's prefab names, including any that were absent. The section treats an absent start or
 * end name as the middle name.
 */
using System;
using System.Xml;

namespace TrackSections
{
	public class StraightSectionDescription : TrackSectionDescription
	{
		public String startGameObjectName;
		public String midGameObjectName;
		public String endGameObjectName;
	
		public StraightSectionDescription ()
		{
		}

		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
			startGameObjectName = ParseStringFromChildXmlElement (element, "startGameObjectName");
			midGameObjectName = ParseStringFromChildXmlElement (element, "midGameObjectName");
			endGameObjectName = ParseStringFromChildXmlElement (element, "endGameObjectName");
		}
	
		public override TrackSection CreateTrackSection ()
		{
			return new StraightSection (this);
		}

		public override string[] GetGameObjectPrefabNames ()
		{
			return new String[] {startGameObjectName,midGameObjectName,endGameObjectName};
		}
	}
}
