/*
 * Holds when DistanceFromLastPowerup reaches the XML distance attribute, inclusive. Only a
 * parameterless constructor exists, so the threshold comes from XML alone.
 */
using System.Xml;

namespace Requirements {
	public class AtLeastDistanceFromLastPowerupRequirement : Requirement {
		private float distance;
        public AtLeastDistanceFromLastPowerupRequirement() : base() {

        }

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			this.distance = ParseFloatXmlAttribute(element, "distance");
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			return levelContext.DistanceFromLastPowerup() >= distance;
		}
	}
}
