/*
 * Section description whose only job is creating CurveSection instances from its object names.
 */
using UnityEngine;

namespace TrackSections {
	public class CurveSectionDescription : GameObjectSectionDescription {

        public CurveSectionDescription() : base() {

        }

		public override TrackSection CreateTrackSection() {
			return new CurveSection(this, names);
		}
	}
}
