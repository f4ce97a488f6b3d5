public class CrongPenguinDescription : PenguinDescription
{
    public CrongPenguinDescription(int id) : base(id)
    {
        selectionPenguinName = "CharacterSelection/penguin_crong";
        ingamePenguinName = "CharacterIngame/penguin_crong";
    }
}
