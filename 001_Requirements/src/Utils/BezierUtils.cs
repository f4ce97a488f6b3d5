using UnityEngine;

namespace Utils
{
	/// <summary>
	///  베지어 곡선 위의 점과 그 매개변수 t
	/// </summary>
	public class PointOnBezier
	{
		public Vector2 point;
		public float t;

		public PointOnBezier(Vector2 point, float t)
		{
			this.point = point;
			this.t = t;
		}
	}

	public static class BezierUtils
	{
		private const int NEAREST_POINT_STEPS = 64;

		// de Casteljau: 조절점 수에 상관없이 t (0~1) 에서의 점
		public static Vector2 Bezier(Vector2[] points, float t)
		{
			Vector2[] p = (Vector2[])points.Clone();
			for (int n = p.Length - 1; n > 0; n--) {
				for (int i = 0; i < n; i++) {
					p[i] = p[i] + (p[i + 1] - p[i]) * t;
				}
			}
			return p[0];
		}

		// 고르게 나눈 점들 중 가장 가까운 점을 찾고, 그 이웃 구간을 이분해 좁힌다
		public static PointOnBezier NearestPointOnCurve(Vector2 point, Vector2[] points)
		{
			float bestT = 0;
			float bestDistance = float.MaxValue;
			for (int i = 0; i <= NEAREST_POINT_STEPS; i++) {
				float t = (float)i / NEAREST_POINT_STEPS;
				float distance = (Bezier(points, t) - point).magnitude;
				if (distance < bestDistance) {
					bestDistance = distance;
					bestT = t;
				}
			}
			float step = 1f / NEAREST_POINT_STEPS;
			for (int i = 0; i < 16; i++) {
				step *= 0.5f;
				float lower = Mathf.Clamp01(bestT - step);
				float upper = Mathf.Clamp01(bestT + step);
				if ((Bezier(points, lower) - point).magnitude < (Bezier(points, upper) - point).magnitude) {
					bestT = (bestT + lower) * 0.5f;
				} else {
					bestT = (bestT + upper) * 0.5f;
				}
			}
			return new PointOnBezier(Bezier(points, bestT), bestT);
		}
	}
}
