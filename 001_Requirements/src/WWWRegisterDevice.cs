using UnityEngine;
public class WWWRegisterDevice : WWWGETProtocolBase
{
	protected override void Awake()
	{
		base.Awake();
	}

	protected override void ProcessResponse(WWW www)
	{
		Debug.Log((object)("register device : " + www.text));
	}

	protected override void ProcessWWWError(WWW www)
	{
		Debug.Log((object)$"error code : {www.text}, {www.error}");
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
	}
}
