/*
 * Character-purchase callback payload carrying only the shared Result code and message.
 */
using UnityEngine;

public delegate void BuyCharacterCallBack(BuyCharacterCBData cbData);

public struct BuyCharacterCBData
{
	public CommonCBData Result;

}
