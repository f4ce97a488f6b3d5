/// <summary>
/// Power-up package callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void Buy_powerup_packageCallBack(Buy_powerup_packageCBData cbData);

public struct Buy_powerup_packageCBData
{
	public CommonCBData Result;
}
