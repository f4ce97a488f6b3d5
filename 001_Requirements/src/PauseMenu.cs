// 게임 중 일시정지 메뉴
public class PauseMenu : MenuBase
{
}
