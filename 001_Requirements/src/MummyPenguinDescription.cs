public class MummyPenguinDescription : PenguinDescription
{
    public MummyPenguinDescription(int id) : base(id)
    {
    }
}
