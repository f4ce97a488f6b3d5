/// <summary>
/// Clothing-purchase payload: shared Result plus a notice_message string.
/// </summary>
public delegate void buy_clothingCallBack(buy_clothingCBData cbData);

public struct buy_clothingCBData
{
	public CommonCBData Result;
	public string notice_message;
}
