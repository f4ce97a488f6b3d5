/*
 * Holds while the track section history is shorter than nSection, set by the constructor or the
 * XML sections attribute. With sections set to 3, histories of 0, 1 and 2 pass.
 */
using System.Xml;
using TrackSections;

namespace Requirements {
	public class LessThanNSectionSinceStartRequirement : Requirement {
		int nSection;
        
		public LessThanNSectionSinceStartRequirement(int nSection) {
			this.nSection = nSection;
		}

        public LessThanNSectionSinceStartRequirement() : base() {

		}

		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
            this.nSection = ParseIntXmlAttribute(element, "sections");
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			return levelContext.GetTrackSectionHistoryLength() < nSection;
		}
	}
}
