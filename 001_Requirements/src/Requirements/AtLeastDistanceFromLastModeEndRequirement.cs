/*
 * Requires DistanceFromLastModeEnd on the level context to reach a minimum, inclusive. The minimum
 * comes from the constructor, or from the XML distance attribute, which replaces it.
 */
using System.Xml;

namespace Requirements {
	public class AtLeastDistanceFromLastModeEndRequirement : Requirement {
		private float distance;

		public AtLeastDistanceFromLastModeEndRequirement(float distance) {
			this.distance = distance;
		}
        public AtLeastDistanceFromLastModeEndRequirement() : base() {

        }

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			this.distance = ParseFloatXmlAttribute(element, "distance");
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			return levelContext.DistanceFromLastModeEnd() >= distance;
		}
	}
}
