/// <summary>
/// Groups shop catalog entries into one array per item kind, with in-app entries split into a
/// general list and a separate character list.
/// </summary>
public class shop_info
{
    public shop_character[] sItemCharacters;
    public shop_Upgrade[] sItemUpgrade;
    public heart_slot[] sItemHeart_slot;
    public heart_pack[] sItemHeart_pack;
    public powerup[] sItemPowerup;
    public gold[] sItemGold;
    public revival[] sItemRevival;
    public mystery[] sItemMysteryBox;
    public clothing[] sItemclothing;
    public inapp_info[] sItemInapp_info;
    public inapp_info[] sItemInapp_char_info;
}
