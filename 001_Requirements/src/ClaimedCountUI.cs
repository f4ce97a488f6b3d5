// 메인 메뉴의 받을 수 있는 업적 보상 수 표시: 메시지 수와 같은 배지. 0 이면 숨긴다
public class ClaimedCountUI : MessageCountUI
{
}
