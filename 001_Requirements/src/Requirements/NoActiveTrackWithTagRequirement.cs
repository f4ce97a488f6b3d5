/*
 * Holds when the main game object reports no active track section carrying matchTag. The tag comes
 * from the XML matchTag attribute and is null when that attribute is absent.
 */
using System.Xml;
using TrackSections;

namespace Requirements {
	public class NoActiveTrackWithTagRequirement : Requirement {
		string matchTag;

        public NoActiveTrackWithTagRequirement() : base() {

		}

		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
            this.matchTag = ParseStringXmlAttribute(element, "matchTag", null);
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			return !levelContext.main.HasActiveTrackSectionWithTag(matchTag);
		}
	}
}
