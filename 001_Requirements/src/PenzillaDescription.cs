/// <summary>
/// Penguin with a fixed display name and in-game prefab, hidden from the shop.
/// </summary>
public class PenzillaDescription : PenguinDescription
{
	public PenzillaDescription (int id) : base (id)
	{
		name = "고질라";
		ingamePenguinName = "CharacterIngame/penguin_penzilla";
		hideInShop = true;
	}
}
