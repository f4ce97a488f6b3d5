// 업그레이드 메뉴. 돈이 모자라면 cashMenu 로 넘어간다
public class UpgradesMenu : MenuBase
{
	public MenuBase cashMenu;
}
