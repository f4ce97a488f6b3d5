/*
 * Reads the name of the child groups to thin out from a groupName child element, and the minimum
 * and maximum number to keep from attributes; both counts default to 0 when absent.
 */
using System;
using System.Xml;

namespace TrackSections
{
	public class RandomGroupSectionDescription : GameObjectSectionDescription
	{
		public String groupName;
		public int minGroupsToShow;
		public int maxGroupsToShow;

		public RandomGroupSectionDescription ()
		{
		}

		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
			groupName = ParseStringFromChildXmlElement(element,"groupName",null);
			minGroupsToShow = ParseIntXmlAttribute(element,"minGroupsToShow",0);		
			maxGroupsToShow = ParseIntXmlAttribute(element,"maxGroupsToShow",0);		
		}

		public override TrackSection CreateTrackSection ()
		{
			return new RandomGroupSection (this, names);
		}
	}
}
