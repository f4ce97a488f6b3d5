/// <summary>
/// Google in-app result payload holding only the shared Result code and message.
/// </summary>
public struct InappGoogleCBData
{
	public CommonCBData Result;
}
