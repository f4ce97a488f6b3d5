public class BeaverPenguinDescription : PenguinDescription
{
    public BeaverPenguinDescription(int id) : base(id)
    {
    }
}
