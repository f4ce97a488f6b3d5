using UnityEngine;

// 게임 중 다음에 넘을 친구 점수 표시. 넘을 친구가 없으면 숨긴다
public class RankCompUI : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel scoreLabel;

	public void UpdateVisibility()
	{
		FriendData nextFriend = MainController.instance.isGuestLogin ? null : DataManager.Inst.PlayerData.GetNextValidGameUser();
		gameObject.SetActive(nextFriend != null);
		if (nextFriend != null) {
			nameLabel.text = nextFriend.NickName;
			scoreLabel.text = nextFriend.highscore_tour.ToString();
		}
	}
}
