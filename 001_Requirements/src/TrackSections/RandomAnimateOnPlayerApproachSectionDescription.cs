/*
 * Adds a list of animation names, read from repeated animationName child elements after the base
 * fields, and creates a RandomAnimateOnPlayerApproachSection from them with the inherited object
 * names.
 */
using System;
using System.Xml;

namespace TrackSections
{
	public class RandomAnimateOnPlayerApproachSectionDescription : AnimateOnPlayerApproachSectionDescription
	{
		public String[] animationNames;

		public RandomAnimateOnPlayerApproachSectionDescription ()
		{
		}

		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
			animationNames = ParseStringsFromChildXmlElement (element, "animationName");
		}

		public override TrackSection CreateTrackSection ()
		{
			return new RandomAnimateOnPlayerApproachSection (this, names);
		}
	}
}
