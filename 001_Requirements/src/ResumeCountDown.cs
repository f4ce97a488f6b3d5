using UnityEngine;

/// <summary>
///  일시정지를 풀 때 3, 2, 1 을 센 뒤 게임을 다시 돌린다 (게임 시간은 멈춰 있으므로 실제 시간으로 센다)
/// </summary>
public class ResumeCountDown : MonoBehaviour
{
	private const int COUNT = 3;

	public UILabel countLabel;
	private float startTime;

	void OnEnable()
	{
		Restart();
	}

	public void Restart()
	{
		startTime = Time.realtimeSinceStartup;
		countLabel.text = COUNT.ToString();
	}

	void Update()
	{
		float elapsed = Time.realtimeSinceStartup - startTime;
		if (elapsed >= COUNT) {
			gameObject.SetActive(false);
			MainGame.instance.gamePaused = false;
		} else {
			countLabel.text = (COUNT - Mathf.FloorToInt(elapsed)).ToString();
		}
	}
}
