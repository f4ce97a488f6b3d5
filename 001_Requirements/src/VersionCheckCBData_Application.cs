/// <summary>
/// Version-check payload: 100 or 200 for old or new version, 0 or 1 for whether a notice exists, 1
/// to 3 for the notice format, plus versions, buttons and links; AndroidVer is an int while iosVer
/// is a string.
/// </summary>
public delegate void VersionCheckCallBack(VersionCheckCBData cbData);

public struct VersionCheckCBData
{
	public const int OLD_VERSION = 100;
	public const int NEW_VERSION = 200;

	public const int NO_DATA = 0;		//! 없은 notice가
	public const int IS_DATA = 1;		//! 있는 notice가

	public const int NOTICE_TEXT = 1; 	//! text Notice 
	public const int NOTICE_HTML = 2;   //! Norrodor Notice
	public const int NOTICE_URL = 3;   	//! Outlink Notise

	public int Type;
	public int AndroidVer;
	public string iosVer;
	public string Message;
	public int btn_action;
	public string btn1Title;
	public string btn2Title;

	public CommonCBData Result;
	public string MarketURL;
	public string BannerURL;

	public bool UseNorrodor;
}
