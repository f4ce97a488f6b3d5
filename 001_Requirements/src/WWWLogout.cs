/*
 * Logout request that sends the bare form under an empty category and does nothing with any reply
 * or error.
 */
using UnityEngine;
public class WWWLogout : WWWProtocolBase
{
	protected override void Awake()
	{
		base.Awake();
		setCategory(string.Empty);
	}

	protected override WWWForm MakeSendingPacket()
	{
		return _form;
	}

	protected override void ProcessResponse(WWW www)
	{
	}

	protected override void ProcessWWWError(WWW www)
	{
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
	}
}
