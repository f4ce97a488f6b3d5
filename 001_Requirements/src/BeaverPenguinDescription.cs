public class BeaverPenguinDescription : PenguinDescription
{
    public BeaverPenguinDescription(int id) : base(id)
    {
        selectionPenguinName = "CharacterSelection/penguin_beaver";
        ingamePenguinName = "CharacterIngame/penguin_beaver";
    }
}
