/*
 * Checks DistanceFromLastModeStart against an inclusive minimum, so a threshold of 100 passes at
 * exactly 100. The minimum comes from the constructor or the XML distance attribute.
 */
using System.Xml;

namespace Requirements {
	public class AtLeastDistanceFromLastModeStartRequirement : Requirement {
		private float distance;

		public AtLeastDistanceFromLastModeStartRequirement(float distance) {
			this.distance = distance;
		}

        public AtLeastDistanceFromLastModeStartRequirement() : base() {

        }

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			this.distance = ParseFloatXmlAttribute(element, "distance");
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			return levelContext.DistanceFromLastModeStart() >= distance;
		}
	}
}
