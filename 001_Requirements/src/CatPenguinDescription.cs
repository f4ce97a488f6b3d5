public class CatPenguinDescription : PenguinDescription
{
    public CatPenguinDescription(int id) : base(id)
    {
    }
}
