/*
 * Shows big centered text for duration seconds; each new call cancels the pending hide and
 * restarts the timer.
 */
using UnityEngine;

// 화면 가운데 큰 글씨를 잠깐 보여준다
public class BigTextPanel : MonoBehaviour
{
	public UILabel textLabel;

	public void ShowText(string text, float duration)
	{
		gameObject.SetActive(true);
		textLabel.text = text;
		CancelInvoke("Hide");
		Invoke("Hide", duration);
	}

	private void Hide()
	{
		gameObject.SetActive(false);
	}
}
