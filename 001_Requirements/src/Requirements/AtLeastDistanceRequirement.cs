/*
 * Holds once totalTrackLength is at or past the XML distance. With AtMostDistanceRequirement on
 * the same value, exactly one of the two holds.
 */
using UnityEngine;
using System.Xml;

namespace Requirements {
	public class AtLeastDistanceRequirement : Requirement {
		private float distance;

        public AtLeastDistanceRequirement() : base() {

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
