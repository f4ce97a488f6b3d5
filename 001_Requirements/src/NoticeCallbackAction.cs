// 공지 버튼 동작 (VersionCheckCBData.btn_action)
public enum NoticeCallbackAction
{
	NONE = 0,
	URL_OPEN = 1,
}
