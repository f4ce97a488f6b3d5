/*
 * A marker component whose only behavior is caching its own Transform the first time
 * cachedTransform is read.
 */
using UnityEngine;

namespace Utils
{
	/// <summary>
	///  물고기를 놓을 경로 점
	/// </summary>
	public class PickupWaypoint : MonoBehaviour
	{
		private Transform _cachedTransform;

		public Transform cachedTransform {
			get {
				if (_cachedTransform == null) {
					_cachedTransform = transform;
				}
				return _cachedTransform;
			}
		}
	}
}
