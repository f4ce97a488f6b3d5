public class MummyPenguinDescription : PenguinDescription
{
    public MummyPenguinDescription(int id) : base(id)
    {
        selectionPenguinName = "CharacterSelection/penguin_mummy";
        ingamePenguinName = "CharacterIngame/penguin_mummy";
    }
}
