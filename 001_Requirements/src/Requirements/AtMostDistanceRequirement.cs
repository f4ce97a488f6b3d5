/*
 * Holds while totalTrackLength is strictly below the XML distance: with 500, a length of 499.9
 * passes and 500 fails.
 */
using UnityEngine;
using System.Xml;

namespace Requirements {
	public class AtMostDistanceRequirement : Requirement {
		private float distance;

        public AtMostDistanceRequirement() : base() {

        }

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			this.distance = ParseFloatXmlAttribute(element, "distance");
		}

		public override bool IsSatisfied(LevelContext levelContext) {
			return levelContext.totalTrackLength < distance;
		}
	}
}
