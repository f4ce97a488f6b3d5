// 게임 서버 결과 코드
public enum MsgCode
{
	SUCCESS = 0,
	UNREGISTER = 210,
	LOGIN_BLOCK_USER = 219,
}
