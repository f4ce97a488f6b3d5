// 공지 종류 (VersionCheckCBData.Type)
public enum NoticeType
{
	NONE = 0,
	TEXT_POPUP = 1,
	WEB_POPUP = 2,
	WEB_NOTICE = 3,
}
