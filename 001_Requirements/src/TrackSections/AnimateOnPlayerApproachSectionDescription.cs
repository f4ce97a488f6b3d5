/*
 * Adds the XML playerDistance attribute to an animated section description, and creates
 * AnimateOnPlayerApproachSection instances from itself and its object names.
 */
using System.Xml;

namespace TrackSections {
	public class AnimateOnPlayerApproachSectionDescription : AnimatedSectionDescription {
		public float distanceToPlayer;

		public AnimateOnPlayerApproachSectionDescription() : base() {

		}

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			this.distanceToPlayer = ParseFloatXmlAttribute(element, "playerDistance");
		}
		
		public override TrackSection CreateTrackSection() {
			return new AnimateOnPlayerApproachSection(this, names);
		}
	}
}
