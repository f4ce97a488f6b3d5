public class BluePenguinDescription : PenguinDescription
{
    public BluePenguinDescription(int id) : base(id)
    {
        selectionPenguinName = "CharacterSelection/penguin_blue";
        ingamePenguinName = "CharacterIngame/penguin_blue";
    }
}
