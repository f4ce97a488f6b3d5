using UnityEngine;

// 파워업을 먹었을 때 뜨는 이름과 로고
public class PowerupAnimation : MonoBehaviour
{
	public UILabel nameLabel;
	public UISprite logoSprite;

	public void SetPowerupName(string powerupName)
	{
		nameLabel.text = powerupName;
	}

	public void SetLogoTexture(string iconName)
	{
		logoSprite.spriteName = iconName;
	}
}
