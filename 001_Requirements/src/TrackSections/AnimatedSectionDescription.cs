/*
 * Extends a game-object section description with the animation to play and an optional child
 * object to animate, both read from child XML elements. It creates AnimatedSection instances.
 * wrapMode defaults to Once and is not read from XML.
 */
using System.Xml;
using TrackSections;
using UnityEngine;

namespace TrackSections {
	public class AnimatedSectionDescription : GameObjectSectionDescription {
        public string animationName;
        public string animateObjectName = null;
        public UnityEngine.WrapMode wrapMode = WrapMode.Once;

		public AnimatedSectionDescription() : base() {

        }

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			animationName = ParseStringFromChildXmlElement(element, "animationName");
			animateObjectName = ParseStringFromChildXmlElement(element, "animateObjectName");
		}
		
		public override TrackSection CreateTrackSection() {
			return new AnimatedSection(this, names);
		}
	}
}
