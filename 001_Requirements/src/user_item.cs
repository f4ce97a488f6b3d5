/// <summary>
/// Holds the player's owned characters, upgrades, power-ups and clothing in separate arrays.
/// </summary>
public class user_item
{
    public Playercharacter[] myCharacters;
    public PlayerUpgrade[] myUpgrades;
    public PowerupItem[] mypowerups;
    public Playerclothing[] myclothing;
}
