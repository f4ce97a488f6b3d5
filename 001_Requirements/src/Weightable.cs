/// <summary>
/// Contract for types that report an integer weight through GetWeight.
/// </summary>
public interface Weightable 
{
	int GetWeight();
}
