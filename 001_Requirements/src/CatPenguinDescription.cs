public class CatPenguinDescription : PenguinDescription
{
    public CatPenguinDescription(int id) : base(id)
    {
        selectionPenguinName = "CharacterSelection/penguin_cat";
        ingamePenguinName = "CharacterIngame/penguin_cat";
    }
}
