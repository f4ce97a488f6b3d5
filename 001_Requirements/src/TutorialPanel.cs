/*
 * Shows the panel and fills in its label and icon sprite; FinishAll only hides the panel again.
 */
using UnityEngine;

/// <summary>
///  게임 중 튜토리얼 안내 (아이콘과 글)
/// </summary>
public class TutorialPanel : MonoBehaviour
{
	public UILabel textLabel;
	public UISprite iconSprite;

	public void StartTutorial(string text, string iconName)
	{
		gameObject.SetActive(true);
		SetText(text);
		SetIcon(iconName);
	}

	public void SetText(string text)
	{
		textLabel.text = text;
	}

	public void SetIcon(string iconName)
	{
		// A null or empty icon name hides the icon object, but the sprite name is still assigned.
		iconSprite.gameObject.SetActive(!string.IsNullOrEmpty(iconName));
		iconSprite.spriteName = iconName;
	}

	public void FinishAll()
	{
		gameObject.SetActive(false);
	}
}
