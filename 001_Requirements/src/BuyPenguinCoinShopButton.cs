
/// <summary>
/// Opens the assigned coin shop menu as the next menu when clicked.
/// </summary>
public class BuyPenguinCoinShopButton : MenuElement
{
    public MenuBase coinShopMenu = null;

    public void OnClick()
    {
        menuBase.ActivateNextMenu(coinShopMenu, true, false);
    }
}
