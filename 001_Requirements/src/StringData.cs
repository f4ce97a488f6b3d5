/// <summary>
/// Mutable reference wrapper around one string; the parameterless constructor starts it as empty,
/// not null.
/// </summary>
public class StringData
{
    private string m_StringData;

    public StringData()
    {
        Data = string.Empty;
    }

    public StringData(string data)
    {
        Data = data;
    }

    public string Data { get { return m_StringData; } set { m_StringData = value; } }
}
