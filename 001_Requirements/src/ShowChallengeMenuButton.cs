/*
 * Opens the weekly challenge screens. Start reads the active challenge, then asks the database to
 * update it, and shows newLabel when the two references differ. A click shows the active challenge
 * if it is not completed, and otherwise the next challenge menu.
 */
using UnityEngine;

public class ShowChallengeMenuButton : MonoBehaviour
{
	public ChallengeMenu challengeMenu;
	public NextChallengeMenu nextChallengeMenu;
	public GameObject newLabel;

	private void Start()
	{
		WeeklyChallenge activeWeeklyChallenge = WeeklyChallengeDatabase.GetActiveWeeklyChallenge(MainController.instance.localPlayer);
		WeeklyChallenge newWeeklyChallenge = WeeklyChallengeDatabase.UpdateWeeklyChallenge(MainController.instance.localPlayer);

		newLabel.SetActive(activeWeeklyChallenge != newWeeklyChallenge);
	}
	
	private void OnClick()
	{
		WeeklyChallenge activeWeeklyChallenge = WeeklyChallengeDatabase.GetActiveWeeklyChallenge(MainController.instance.localPlayer);
		if (activeWeeklyChallenge.IsCompleted() == false)
		{
			challengeMenu.ShowActiveWeeklyChallenge(activeWeeklyChallenge, 0);
		}
		else
		{
			nextChallengeMenu.ShowNextWeeklyChallenge(activeWeeklyChallenge);
		}
	}
}
