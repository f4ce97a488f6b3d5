/*
 * Holds unless the last placed section carries the given tag, and an empty history always passes.
 * The tag comes from the constructor or the XML tag attribute, null when absent.
 */
using System.Xml;
using TrackSections;

namespace Requirements {
	public class NotLastSectionWithTagRequirement : Requirement {
        string tag;

		public NotLastSectionWithTagRequirement(string tag) {
			this.tag = tag;
		}
        public NotLastSectionWithTagRequirement() : base() {

        }
        public override void InitializeFromXml(XmlElement element) {
			this.tag = ParseStringXmlAttribute(element, "tag", null);
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			var trackSectionDescription = levelContext.GetLastTrackSectionDescription();
			return (trackSectionDescription == null || !trackSectionDescription.HasTag(tag));
		}
	}
}
