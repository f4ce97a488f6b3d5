/*
 * Holds when DistanceFromLastModeStart on the level context is at least distance. The threshold is
 * passed to the constructor or read from the XML distance attribute, which overrides any
 * constructor value.
 */
using System.Xml;

namespace Requirements {
	public class AtLeastDistanceFromLastModeStartByBoostRequirement : Requirement {
		private float distance;

		public AtLeastDistanceFromLastModeStartByBoostRequirement(float distance) {
			this.distance = distance;
		}
        public AtLeastDistanceFromLastModeStartByBoostRequirement() : base() {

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
