using UnityEngine;

/// <summary>
///  폼 없이 m_URL 로 보내는 GET 요청 (버전 확인, 푸시 기기 등록/해제)
/// </summary>
public class WWWGETProtocolBase : WWWProtocolBase
{
	protected override WWWForm MakeSendingPacket()
	{
		return null;
	}
}
