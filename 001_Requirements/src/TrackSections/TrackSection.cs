/*
 * Base for one stretch of track made of chained track pieces. initialize takes the start from the
 * level context, lets the subclass build the pieces, derives the end from the last piece and then
 * creates pickups, so a subclass whose CreateTrackObjects needs extra state must set it before
 * calling the base. Queries by world point find the first piece the point is not yet past and
 * delegate to it, falling back to the last piece or to section-wide values once the point is past
 * them all.
 */
using System;
using UnityEngine;
using Utils;

namespace TrackSections
{
	public abstract class TrackSection
	{
		public TrackSection nextTrackSection;
		public DirectionalPoint3 startPoint;
		public DirectionalPoint3 endPoint;
		public TrackSectionDescription trackSectionDescription;
		public TrackObject[] trackObjects;
		public float totalPreviousPathLength = 0;
		// 무작위 뒤집기는 구간마다 한 번 정해 그 구간의 모든 트랙 오브젝트에 쓴다
		protected bool flipped;
	
		public abstract TrackObject[] CreateTrackObjects ();
		public TrackSection (TrackSectionDescription trackSectionDescription) {
		
			this.trackSectionDescription = trackSectionDescription;
			flipped = trackSectionDescription.flipped;
		}

	
		public virtual void initialize (LevelContext levelContext)
		{
			startPoint = levelContext.lastTrackSectionEndPoint;
			trackObjects = CreateTrackObjects ();
			endPoint = CalculateEndPoint ();
		
			// Pickups are created only after every piece is placed and the end point is known.
			foreach (TrackObject trackObject in trackObjects) {
				trackObject.CreatePickups (levelContext,this);
			}
		
		}
		
		/// <summary>
		/// Moves the whole section so its end lands on the given point. Walking backwards from the
		/// last piece, each piece's end is matched to the point and its start becomes the target
		/// for the piece before it; the start point is then read back from the first piece.
		/// </summary>
		public void SetEndPoint(DirectionalPoint3 directionalPoint) {
			endPoint = directionalPoint;
		
			for (int i = trackObjects.Length - 1; i >= 0; i--) {
				trackObjects [i].MatchEndWaypointToDirectionalPosition (directionalPoint);
				directionalPoint = trackObjects [i].GetStartWaypoint ().ToDirectionalPoint3 ();
			}
		
			startPoint = trackObjects [0].GetStartWaypoint ().ToDirectionalPoint3 ();
		}


		/// <summary>
		/// Requires trackObjects to exist, so it only works after CreateTrackObjects.
		/// </summary>
		protected virtual DirectionalPoint3 CalculateEndPoint ()
		{
			DebugUtils.AssertNotNull (trackObjects, "track objects needs to be created before end point can be calculated.");
			return GetLastTrackObject ().GetEndWaypoint ().ToDirectionalPoint3 ();
		}
	
	
		/// <summary>
		/// Ignores height: from (0,0,0) to (3,5,4) it returns 5.
		/// </summary>
		public float GetHorizontalLength ()
		{
			Vector3 direction = endPoint.position - startPoint.position;
			direction.y = 0;
			return direction.magnitude;
		}
	
		private TrackObject GetLastTrackObject ()
		{
			return trackObjects [trackObjects.Length - 1];
		}
	
		public virtual bool isVisible ()
		{
			if (trackObjects != null) {
				foreach (TrackObject trackObject in trackObjects) {
					if (GameObjectUtils.isGameObjectVisible (trackObject.gameObject)) {
						return true;
					}
				}
			}
		
			return false;
		}
	
		/// <summary>
		/// True when the point is past every piece of the section.
		/// </summary>
		public bool IsPointPastTrackSection (Vector3 point)
		{
			return GetTrackObjectAtPoint (point) == null;
		}
	
		public Vector3 GetClosestPointOnPathFromPoint (Vector3 point)
		{
			// Returned as Vector3.zero when the point is past all pieces.
			Vector3 closestPoint = Vector3.zero;
			foreach (TrackObject trackObject in trackObjects) {
				if (!trackObject.IsPointPastTrack (point)) {
					return trackObject.GetClosestPointOnTrackPath (point);
				}
			}
		
			return closestPoint;
		}
	
		private TrackObject GetTrackObjectAtPoint (Vector3 point)
		{
			foreach (TrackObject trackObject in trackObjects) {
				if (!trackObject.IsPointPastTrack (point)) {
					return trackObject;
				}
			}
		
			return null;
		}
	
		/// <summary>
		/// Past all pieces, it uses the end direction with its vertical part replaced by the slope
		/// of the straight line from start to end.
		/// </summary>
		public Vector3 GetForwardVectorAtPoint (Vector3 point, float speed)
		{
			TrackObject trackObject = GetTrackObjectAtPoint (point);
			if (trackObject == null) {
				Vector3 forward = endPoint.forward.normalized;
				forward.y = (endPoint.position - startPoint.position).normalized.y;
				return forward;
			}
			return GetTrackObjectAtPoint (point).GetForwardVectorAtPoint (point, speed);
		}
	
		/// <summary>
		/// As in the camera queries below, a point past all pieces is answered by the last piece.
		/// </summary>
		public virtual Vector3 GetUpVector (Vector3 point)
		{
			TrackObject trackObject = GetTrackObjectAtPoint (point);
		
			if (trackObject == null) {
				trackObject = trackObjects [trackObjects.Length - 1];
			}
		
			return trackObject.GetUpVector (point);
		}
	
	
		public float GetCameraHeightAtPoint (Vector3 point)
		{
			TrackObject trackObject = GetTrackObjectAtPoint (point);
		
			if (trackObject == null) {
				trackObject = trackObjects [trackObjects.Length - 1];
			}
		
			return trackObject.GetCameraHeightAtPoint (point);
		}
	
		public Quaternion GetCameraRotationAtPoint (Vector3 point)
		{
			TrackObject trackObject = GetTrackObjectAtPoint (point);
		
			if (trackObject == null) {
				trackObject = trackObjects [trackObjects.Length - 1];
			}
		
			return trackObject.GetCameraRotationAtPoint (point);
		}
	
	
		public Vector3 GetEularAngleDeltaPerPathLengthUnit (Vector3 point)
		{
			TrackObject trackObject = GetTrackObjectAtPoint (point);
		
			if (trackObject == null) {
				trackObject = trackObjects [trackObjects.Length - 1];
			}
		
			return trackObject.GetEularAngleDeltaPerPathLengthUnit ();
		}
	
		public bool ContainsPowerup ()
		{
			foreach (TrackObject trackObject in trackObjects) {
				if(trackObject.gameObject.GetComponentInChildren<PowerupPickup>() != null) {
					return true;
				}
			}
		
			return false;
		}
	
		public virtual float GetPathLength() {
			float pathLength = 0;
			foreach (TrackObject trackObject in trackObjects) {
				pathLength += trackObject.pathLength;
			}
			return pathLength;
		}
	
		/// <summary>
		/// Adds the full lengths of pieces already passed and the partial length within the current
		/// piece to the offset of earlier sections: offset 100, pieces 10 and 20, and a point 5
		/// into the second gives 115.
		/// </summary>
		public float GetTotalDistanceTravelled(Vector3 point) {
			float distanceTravelled = totalPreviousPathLength;
			foreach (TrackObject trackObject in trackObjects) {
				if(trackObject.IsPointPastTrack(point)) {
					distanceTravelled += trackObject.pathLength;
				} else {
					distanceTravelled += trackObject.GetPathLengthTravelled(point);
					break;
				}
			}
			return distanceTravelled;
		}
	
		/// <summary>
		/// Clears trackObjects after destroying each piece, so a second call does nothing and
		/// isVisible then returns false.
		/// </summary>
		public virtual void Destroy ()
		{
			if (trackObjects != null) {
				foreach (TrackObject trackObject in trackObjects) {
					trackObject.Destroy ();
				}
				trackObjects = null;
			}
		}
	
		protected virtual TrackObject CreateTrackObject (String name)
		{
			return new TrackObject (name, flipped);
		}
	
		public virtual void OnPlayerEnter ()
		{
		}

		public virtual void OnPlayerExit()
		{
		}

	
		public virtual void Update ()
		{
		}
	}
}
