/// <summary>
/// Review-done callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void DidReviewCallBack(DidReviewCBData cbData);

public struct DidReviewCBData
{
	public CommonCBData Result;

}
