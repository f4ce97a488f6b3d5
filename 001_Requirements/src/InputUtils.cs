using UnityEngine;

/// <summary>
///  터치와 기울기 입력
/// </summary>
public static class InputUtils
{
	// 이보다 짧게 움직인 터치는 밀기(swipe)로 보지 않는다 (픽셀)
	private const float MIN_SWIPE_DELTA = 10f;

	public static bool IsTouchScreenTapped(int touchIndex)
	{
		return Input.GetTouch(touchIndex).phase == TouchPhase.Began;
	}

	// 마지막으로 움직인 터치의 방향 (도, 0 = 오른쪽, 반시계). 없으면 null
	public static float? GetLastTouchMoveAngle()
	{
		for (int i = Input.touchCount - 1; i >= 0; i--) {
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Moved && touch.deltaPosition.magnitude >= MIN_SWIPE_DELTA) {
				float angle = Mathf.Atan2(touch.deltaPosition.y, touch.deltaPosition.x) * Mathf.Rad2Deg;
				return angle < 0f ? angle + 360f : angle;
			}
		}
		return null;
	}

	public static bool IsTouchOverGameObject(int touchIndex, Camera camera, GameObject go)
	{
		RaycastHit hit;
		return Physics.Raycast(camera.ScreenPointToRay(Input.GetTouch(touchIndex).position), out hit) && hit.collider.gameObject == go;
	}

	public static Vector3 GetAcceleration()
	{
		return Input.acceleration;
	}
}
