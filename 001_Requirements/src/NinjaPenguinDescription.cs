public class NinjaPenguinDescription : PenguinDescription
{
    public NinjaPenguinDescription(int id) : base(id)
    {
        selectionPenguinName = "CharacterSelection/penguin_ninja";
        ingamePenguinName = "CharacterIngame/penguin_ninja";
    }
}
