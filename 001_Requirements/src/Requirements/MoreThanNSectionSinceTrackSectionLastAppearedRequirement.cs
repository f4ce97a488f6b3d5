/*
 * Holds when at least nSection sections have been placed since a given track section description
 * last appeared, as counted by the level context. The description is passed in directly, or
 * resolved from the XML trackSectionDescriptionId, with nSection from the sections attribute.
 */
using System.Xml;
using TrackSections;

namespace Requirements {
	public class MoreThanNSectionSinceTrackSectionLastAppearedRequirement : Requirement {
		int nSection;
		int trackSectionDescriptionId;
		TrackSectionDescription _trackSectionDescription;

		public TrackSectionDescription trackSectionDescription {
			get {
				// The as cast yields null when the id names a non-track-section description. A
				// null result is looked up again on the next read.
				if (_trackSectionDescription == null) {
					_trackSectionDescription = DescriptionDatabase.FindDescription(trackSectionDescriptionId) as TrackSectionDescription;
				}
				return _trackSectionDescription;
			}
		}

		public MoreThanNSectionSinceTrackSectionLastAppearedRequirement(int nSection, TrackSectionDescription trackSectionDescription) {
			this.nSection = nSection;
			this._trackSectionDescription = trackSectionDescription;
		}

        public MoreThanNSectionSinceTrackSectionLastAppearedRequirement() : base() {
			
		}

		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
		    this.nSection = ParseIntXmlAttribute(element, "sections");
			this.trackSectionDescriptionId = ParseIntXmlAttribute(element, "trackSectionDescriptionId");
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			return levelContext.GetTrackSectionCountSinceTrackSectionDescription(trackSectionDescription) >= nSection;
		}
	}
}
