/// <summary>
/// Upgrade purchase callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void BuyUpgradeCallBack(BuyUpgradeCBData cbData);

public struct BuyUpgradeCBData
{
	public CommonCBData Result;
}
