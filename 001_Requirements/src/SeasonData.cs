/// <summary>
/// Declares a class with no fields or methods, so its instances hold nothing.
/// </summary>
public class SeasonData
{
};
