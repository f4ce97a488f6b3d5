/// <summary>
/// Mutable wrapper that holds one float in a reference object, defaulting to 0.
/// </summary>
public class FloatData
{
    private float m_FloatData;

    public FloatData()
    {
        Data = 0.0f;
    }

    public FloatData(float data)
    {
        Data = data;
    }

    public float Data { get { return m_FloatData; } set { m_FloatData = value; } }
}
