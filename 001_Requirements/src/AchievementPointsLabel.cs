/*
 * Whenever it is enabled, sets its label to the localized "Achievement Points" text, with the
 * points placeholder filled as claimed over total, for example 12/40.
 */
using UnityEngine;

public class AchievementPointsLabel : MonoBehaviour
{
	public UILabel label;

	void Awake()
	{
		label = GetComponent<UILabel>();
	}
	void OnEnable()
	{
		int totalClaimed;
		int totalMissions;
		MainController.instance.achievementManager.GetPoints(out totalClaimed, out totalMissions);
        Utils.LocalizationUtils.SetReplacementText("points", totalClaimed.ToString()+"/"+totalMissions.ToString());
		label.text = Utils.LocalizationUtils.Get("Achievement Points");
    }
}
