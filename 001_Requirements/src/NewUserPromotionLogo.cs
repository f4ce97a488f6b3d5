/*
 * Downloads an image from a URL in a coroutine and puts it on the texture only when the request
 * reports no error.
 */
using System.Collections;
using UnityEngine;

// 신규 사용자 프로모션 그림을 웹에서 받아 보여준다
public class NewUserPromotionLogo : MonoBehaviour
{
	public UITexture logoTexture;

	public void SetLogo(string imageUrl)
	{
		StartCoroutine(LoadLogo(new WWW(imageUrl)));
	}

	private IEnumerator LoadLogo(WWW www)
	{
		yield return www;
		if (string.IsNullOrEmpty(www.error)) {
			logoTexture.mainTexture = www.texture;
		}
	}
}
