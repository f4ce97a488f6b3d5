/*
 * Waypoints form a doubly linked chain: in Awake each one sets its next waypoint's back link.
 * Until the previous point has run Awake, prevWaypoint stays null, and a waypoint with no
 * predecessor counts as a chain start. Position and rotation can be exported as a
 * DirectionalPoint3.
 */
using UnityEngine;

namespace Utils
{
	/// <summary>
	///  트랙 오브젝트의 경로 점. nextWaypoint 로 다음 점과 이어진다
	/// </summary>
	public class TrackWaypoint : MonoBehaviour
	{
		public TrackWaypoint nextWaypoint;
		[HideInInspector]
		public TrackWaypoint prevWaypoint;

		private Transform _cachedTransform;

		public Transform cachedTransform {
			get {
				if (_cachedTransform == null) {
					_cachedTransform = transform;
				}
				return _cachedTransform;
			}
		}

		public Vector3 forward {
			get { return cachedTransform.forward; }
		}

		void Awake()
		{
			if (nextWaypoint != null) {
				// Only the next point is written, so a waypoint that nothing points to keeps a
				// null prevWaypoint.
				nextWaypoint.prevWaypoint = this;
			}
		}

		public bool IsStartWaypoint()
		{
			return prevWaypoint == null;
		}

		public DirectionalPoint3 ToDirectionalPoint3()
		{
			return new DirectionalPoint3(cachedTransform.position, cachedTransform.rotation);
		}
	}
}
