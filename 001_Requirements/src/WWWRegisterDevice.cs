/*
 * GET request that only logs the reply text, or the text and error on failure; no callback is
 * invoked.
 */
using UnityEngine;
public class WWWRegisterDevice : WWWGETProtocolBase
{
	protected override void Awake()
	{
		base.Awake();
	}

	protected override void ProcessResponse(WWW www)
	{
		Debug.Log("register device : " + www.text);
	}

	protected override void ProcessWWWError(WWW www)
	{
		Debug.Log($"error code : {www.text}, {www.error}");
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
	}
}
