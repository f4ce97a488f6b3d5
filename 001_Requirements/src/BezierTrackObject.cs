/*
 * Treats a curved track section as a Bezier curve through its waypoints, flattened to the x/z
 * plane, and answers the base class's path queries from it. Each query projects a point onto the
 * curve to get a parameter t from 0 to 1, then derives height, progress or heading from t. The
 * flattened waypoints and end-waypoint transform are cached on first use, so later waypoint moves
 * are not reflected.
 */
using UnityEngine;
using Utils;

public class BezierTrackObject : TrackObject
{
	private Vector2[] _waypoints2d;
	private Transform _endWaypointTransform;
	
	public BezierTrackObject(string name, bool flipped)
		: base(name, flipped)
	{
	}
	
	private Vector2[] waypoints2d
	{
		get
		{
			if (_waypoints2d == null)
			{
				var wp = waypoints;
				_waypoints2d = new Vector2[wp.Length];
				for (var i = 0; i < wp.Length; ++i)
				{
					var p = wp[i].transform.position;
					_waypoints2d[i] = new Vector2(p.x, p.z);
				}
			}
			return _waypoints2d;
		}
	}
	
	private Transform endWaypointTransform
	{
		get
		{
			if (_endWaypointTransform == null)
			{
				_endWaypointTransform = GetEndWaypoint().transform;
			}
			return _endWaypointTransform;
		}
	}
	
	public PointOnBezier GetClosestBezierPointOnTrackPath(Vector3 point, Vector2[] waypoints2d)
	{
		Vector2 p = new Vector2(point.x, point.z);
		return BezierUtils.NearestPointOnCurve(p, waypoints2d);
	}
	
	public override Vector3 GetClosestPointOnTrackPath(Vector3 point)
	{
		var p = GetClosestBezierPointOnTrackPath(point, waypoints2d);
		// Height is not on the curve: it is interpolated linearly between start and end waypoint
		// heights by t, e.g. heights 0 and 10 at t 0.3 give y 3.
		return new Vector3(p.point.x, (GetEndWaypointPosition().y - GetStartWaypointPosition().y) * p.t + GetStartWaypointPosition().y, p.point.y);
	}
	
	public override Vector3 GetForwardVectorAtPoint(Vector3 point, float speed)
	{
		var p = GetClosestBezierPointOnTrackPath(point, waypoints2d);
		if (speed == 0)
		{
			return GetForwardVectorAtT(p.t);
		}
		
		// Looks ahead by speed as a fraction of path length; the result is the chord to that
		// point, so its length grows with speed and is not unit length.
		float nt = p.t + speed / pathLength;
		Vector2 fp = BezierUtils.Bezier(waypoints2d, nt);
		return new Vector3(fp.x - p.point.x, 0, fp.y - p.point.y);
	}

	private Vector3 GetForwardVectorAtT(float t)
	{
		// Linear blend of start and end forward vectors, not normalized, so mid-curve vectors are
		// shorter.
		Vector3 maxF = GetEndWaypoint().forward - GetStartWaypoint().forward;
		return maxF * t + GetStartWaypoint().forward;
	}

	public override float CalculatePathLength()
	{
		var waypoints2d = this.waypoints2d;
		var p0 = waypoints2d[0];
		
		float length = 0;
		// Approximates arc length as the sum of ten chords.
		int steps = 10;
		for (var i = 1; i <= steps; ++i)
		{
			float t = (float)i / steps;
			Vector2 p = BezierUtils.Bezier(waypoints2d, t);
			length += (p - p0).magnitude;
			p0 = p;
		}
		return length;
	}

	public override float GetPathLengthTravelled(Vector3 point)
	{
		var p = GetClosestBezierPointOnTrackPath(point, waypoints2d);
		return pathLength * p.t;
	}

	public override Quaternion GetCameraRotationAtPoint(Vector3 point)
	{
		var p = GetClosestBezierPointOnTrackPath(point, waypoints2d);
		// Aims at the heading 0.35 further along the curve, capped at the end t of 1.
		float nt = MathUtils.Min2(1, p.t + 0.35f);
		return QuaternionUtils.LookRotation(GetForwardVectorAtT(nt), Vector3.up, endWaypointTransform.rotation);
	}		
}
