public class NinjaPenguinDescription : PenguinDescription
{
    public NinjaPenguinDescription(int id) : base(id)
    {
    }
}
