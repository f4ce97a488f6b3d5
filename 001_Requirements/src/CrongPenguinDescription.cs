public class CrongPenguinDescription : PenguinDescription
{
    public CrongPenguinDescription(int id) : base(id)
    {
    }
}
