/*
 * Holds once the level's totalTrackLength reaches the XML distance attribute. The comparison is
 * inclusive, so an equal length passes.
 */
using System.Xml;

namespace Requirements {
	public class AtLeastDistanceByBoostRequirement : Requirement {
		private float distance;

        public AtLeastDistanceByBoostRequirement() : base() {

        }

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			this.distance = ParseFloatXmlAttribute(element, "distance");
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			return levelContext.totalTrackLength >= distance;
		}
	}
}
