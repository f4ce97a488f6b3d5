/// <summary>
/// Shared result embedded as Result in the callback payloads; Code is 0 on success, otherwise one
/// of these codes or a call-specific one.
/// </summary>
public struct CommonCBData
{
	public int Code;				//!< eResultCB
	public string Message;			//!< 에러메시지  

	public const int SUCCESS = 0;
	public const int FAIL = 99;
	public const int WWWERROR = -1;
	public const int FAKESERVER = 10;
	public const int ISNOT_DONE = 11;
	public const int INTERNAL_ERROR = 12;
	public const int NOT_FOUND_ERROR = 13;
	public const int SOMETHING_ERROR = 14;
	public const int BAD_GATEWAY_ERROR = 15;

}
