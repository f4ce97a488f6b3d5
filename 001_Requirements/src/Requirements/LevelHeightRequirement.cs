/*
 * Holds when the level height lies in a half-open range that includes lowerRange but excludes
 * upperRange. With bounds 10 and 20, height 10 passes and 20 fails.
 */
using UnityEngine;
using System.Xml;

namespace Requirements {
	public class LevelHeightRequirement : Requirement {

		float lowerRange;
		float upperRange;

		public LevelHeightRequirement(float lowerRange, float upperRange) {
			this.lowerRange = lowerRange;
			this.upperRange = upperRange;
		}

        public LevelHeightRequirement() : base() {

        }

		public override bool IsSatisfied(LevelContext levelContext) {
			var levelHeight = levelContext.GetLevelHeight();
			return levelHeight >= lowerRange && levelHeight < upperRange;
		}

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
            // A missing bound defaults to the extreme float value, which leaves that side open.
            this.lowerRange = ParseFloatXmlAttribute(element, "lowerRange", float.MinValue);
            this.upperRange = ParseFloatXmlAttribute(element, "upperRange", float.MaxValue);
		}
	}
}
