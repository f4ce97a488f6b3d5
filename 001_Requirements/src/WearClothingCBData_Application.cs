/// <summary>
/// Wear-clothing callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void WearClothingCallBack(WearClothingCBData cbData);

public struct WearClothingCBData
{
	public CommonCBData Result;
}
