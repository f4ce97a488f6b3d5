/*
 * Holds when the level context's DistanceFromLastModeEnd is at least distance, inclusive. The
 * threshold is set by the constructor, or by the XML distance attribute, which overwrites it.
 */
using System.Xml;

namespace Requirements {
	public class AtLeastDistanceFromLastModeEndByBoostRequirement : Requirement {
		private float distance;

		public AtLeastDistanceFromLastModeEndByBoostRequirement(float distance) {
			this.distance = distance;
		}
        public AtLeastDistanceFromLastModeEndByBoostRequirement() : base() {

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
