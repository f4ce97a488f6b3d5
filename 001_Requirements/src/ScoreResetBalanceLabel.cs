/*
 * Formats remaining seconds as days and hh:mm:ss, clamping negatives to 0; 90061 seconds shows as
 * 1 day 01:01:01.
 */
using UnityEngine;

// 주간 점수 초기화까지 남은 시간
public class ScoreResetBalanceLabel : MonoBehaviour
{
	public UILabel timeLabel;

	public void UpdateTimeText(int remainSeconds)
	{
		int seconds = Mathf.Max(0, remainSeconds);
		timeLabel.text = string.Format("{0}일 {1:00}:{2:00}:{3:00}", seconds / 86400, seconds / 3600 % 24, seconds / 60 % 60, seconds % 60);
	}
}
