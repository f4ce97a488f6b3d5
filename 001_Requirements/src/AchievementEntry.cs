/*
 * Fills one achievement row from its description and progress, and lets the player claim the
 * reward. LatedStart must run after achievement and the labels are assigned, and it shows the
 * reward button only for a completed achievement. A click shows the loading UI and sends the
 * reward request. The callback hides the loading UI, then either marks the row claimed and saves,
 * or shows the server message.
 */
using UnityEngine;

/// <summary>
///  업적 목록의 한 줄: 제목, 설명, 진행도, 보상 받기 버튼
/// </summary>
public class AchievementEntry : MonoBehaviour
{
	public Achievements.Achievement achievement;
	public UILabel titleLabel;
	public UILabel descriptionLabel;
	public UILabel progressLabel;
	public GameObject rewardButton;

	public void LatedStart()
	{
		Achievements.Descriptions.AchievementDescription description = achievement.description;
		titleLabel.text = Utils.LocalizationUtils.Get(description.title);
		descriptionLabel.text = Utils.LocalizationUtils.Get(achievement.IsCompleted() ? description.achievedDescription : description.unachievedDescription);
		// The percentage is floored, so 99.9 shows as "99%".
		progressLabel.text = Mathf.FloorToInt(achievement.percentCompleted) + "%";
		rewardButton.SetActive(achievement.IsCompleted());
		UIEventListener.Get(rewardButton).onClick += OnRewardButtonClick;
	}

	public void SetRewardButtonDisable()
	{
		rewardButton.SetActive(false);
	}

	private void OnRewardButtonClick(GameObject go)
	{
		Global.Inst.LoadingUI.Show(true);
		// achievement.id must parse as an integer, or int.Parse throws before any request is sent.
		Global.Inst.NetworkMgr.MissionReward(DataManager.Inst.PlayerData.ID, int.Parse(achievement.id), achievement.description.rewardType, achievement.description.points, MissionRewardCallBack);
	}

	private void MissionRewardCallBack(MissionRewardCBData cbData)
	{
		Global.Inst.LoadingUI.Show(false);
		// An already-claimed answer is treated like success, so the row ends up claimed either
		// way.
		if (cbData.Result.Code == 0 || cbData.Result.Code == MissionRewardCBData.ALREADY_CLAIMED_MISSION) {
			achievement.isClaimed = 1;
			MainController.instance.achievementManager.WriteSaveData();
			SetRewardButtonDisable();
		} else {
			AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			popup.SetMessageText(cbData.Result.Message);
		}
	}
}
