/*
 * Builds a straight run of pieces: a start piece, a random number of middle pieces, then an end
 * piece, each placed at the previous piece's end. The middle count is drawn in initialize, before
 * the base builds the pieces.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace TrackSections
{
	public class StraightSection : TrackSection
	{
		public int length;
	
		public StraightSection (TrackSectionDescription trackSectionDescription) : base (trackSectionDescription)
		{
		}

		public StraightSectionDescription straightSectionDescription {
			get {
				return trackSectionDescription as StraightSectionDescription;
			}
		}

		private int generateLength (LevelContext levelContext)
		{
			int maxLength = getMaxTrackSectionLength(levelContext);
			int minLength = getMinTrackSectionLength(levelContext);
			// Random.value scales across the span between the two helper values and the result is
			// floored, so it lands between them inclusive.
			return Mathf.FloorToInt(UnityEngine.Random.value * (maxLength - minLength) + minLength);
		}

		public override void initialize (LevelContext levelContext)
		{
			// Must run before base.initialize, which calls CreateTrackObjects and reads length.
			length = generateLength (levelContext);
			base.initialize (levelContext);
		}

		private int getMaxTrackSectionLength (LevelContext levelContext)
		{
			return 1;
		}

		private int getMinTrackSectionLength (LevelContext levelContext)
		{
			return 3;
		}

		public override TrackObject[] CreateTrackObjects ()
		{
			List<TrackObject> trackObjects = new List<TrackObject> ();
		
			trackObjects.Add (CreateTrackObject (straightSectionDescription.startGameObjectName,startPoint));
		
			// With length 2 this yields four pieces: start, mid, mid, end.
			for (int i = 0; i < length; i++) {
				trackObjects.Add (CreateTrackObject (straightSectionDescription.midGameObjectName, trackObjects [trackObjects.Count - 1].GetEndWaypoint ().ToDirectionalPoint3()));
			}
		
			trackObjects.Add (CreateTrackObject (straightSectionDescription.endGameObjectName, trackObjects [trackObjects.Count - 1].GetEndWaypoint ().ToDirectionalPoint3()));
		
			return trackObjects.ToArray ();
		}
	
		private TrackObject CreateTrackObject (String name, DirectionalPoint3 position)
		{
			// A missing start or end name falls back to the middle piece.
			if (name == null) {
				name = straightSectionDescription.midGameObjectName;
			}
			TrackObject trackObject = CreateTrackObject (name);
			trackObject.MatchStartWaypointToDirectionalPosition (position);
			return trackObject;
		}
	}
}
