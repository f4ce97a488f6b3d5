public class BluePenguinDescription : PenguinDescription
{
    public BluePenguinDescription(int id) : base(id)
    {
    }
}
