using UnityEngine;

// 하트 수와 다음 하트까지 남은 시간
public class HeartBalanceLabel : MonoBehaviour
{
	public UILabel heartLabel;
	public UILabel timeLabel;

	// 하트 수는 타이머가 멈춘 가득 찬 때에도, 충전 뒤에도 늘 지금 값이다
	void Update()
	{
		heartLabel.text = DataManager.Inst.PlayerData.user_data.heart.ToString();
	}

	public void UpdateHeartTimeUI(float remainTime)
	{
		heartLabel.text = DataManager.Inst.PlayerData.user_data.heart.ToString();
		int seconds = Mathf.Max(0, Mathf.CeilToInt(remainTime));
		timeLabel.text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}
}
