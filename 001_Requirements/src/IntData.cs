/// <summary>
/// Mutable reference wrapper around one int, which starts at 0 by default.
/// </summary>
public class IntData
{
    private int m_IntData;

    public IntData()
    {
        Data = 0;
    }

    public IntData(int data)
    {
        Data = data;
    }

    public int Data { get { return m_IntData; } set { m_IntData = value; } }
}
