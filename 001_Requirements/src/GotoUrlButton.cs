using UnityEngine;

// 누르면 url 을 연다
public class GotoUrlButton : MonoBehaviour
{
	public string url;

	void OnClick()
	{
		Global.Inst.GoURL(url);
	}
}
