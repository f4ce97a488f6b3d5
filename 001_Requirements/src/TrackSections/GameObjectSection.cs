/*
 * Builds a section from a list of prefab names, placing the pieces end to end so each one starts
 * where the previous one ends, beginning at the section start point.
 */
using UnityEngine;
using Utils;

namespace TrackSections
{
	public class GameObjectSection : TrackSection
	{
		private string[] gameObjectNames;

		public GameObjectSection (TrackSectionDescription trackSectionDescription, string[] gameObjectNames) : base (trackSectionDescription)
		{
			this.gameObjectNames = gameObjectNames;
		}

		/// <summary>
		/// Valid only after CreateTrackObjects has filled trackObjects; returns the first piece's
		/// object, which subclasses search for children.
		/// </summary>
		public GameObject gameObject {
			get {
				return trackObjects [0].gameObject;
			}
		}

		public override TrackObject[] CreateTrackObjects ()
		{
			TrackObject[] trackObjects = new TrackObject[gameObjectNames.Length];
			DirectionalPoint3 currentStartPoint = startPoint;
			for (int i = 0; i < gameObjectNames.Length; i++) {
				trackObjects [i] = CreateTrackObject (gameObjectNames [i]);
				trackObjects [i].MatchStartWaypointToDirectionalPosition (currentStartPoint);
				currentStartPoint = trackObjects [i].GetEndWaypoint ().ToDirectionalPoint3 ();
			}
			return trackObjects;
		}
	}
}
