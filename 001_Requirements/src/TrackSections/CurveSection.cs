/*
 * A game-object section whose track objects are all BezierTrackObject instances, each told whether
 * the section is flipped.
 */
using UnityEngine;

namespace TrackSections {
	public class CurveSection : GameObjectSection {

		public CurveSection(TrackSectionDescription trackSectionDescription, string[] gameObjectNames) : base(trackSectionDescription, gameObjectNames) {

		}

		protected override TrackObject CreateTrackObject (string name)
		{
			return new BezierTrackObject(name, flipped);
		}
	}
}
