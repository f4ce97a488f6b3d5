/*
 * Holds when DistanceFromLastStartEdge is at least distance. The only constructor takes the
 * distance, and InitializeFromXml replaces it with the XML distance attribute.
 */
using System.Xml;

namespace Requirements {
	public class AtLeastDistanceFromLastStartEdgeRequirement : Requirement {
		private float distance;

		public AtLeastDistanceFromLastStartEdgeRequirement(float distance) {
			this.distance = distance;
		}
		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			this.distance = ParseFloatXmlAttribute(element, "distance");
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			return levelContext.DistanceFromLastStartEdge() >= distance;
		}
	}
}
