/// <summary>
/// Power-up purchase callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void Buy_powerupCallBack(Buy_powerupCBData cbData);

public struct Buy_powerupCBData
{
	public CommonCBData Result;
}
