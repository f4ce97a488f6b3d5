/*
 * Calls m_Delegate every m_Interval seconds. m_Delegate must be set before the first interval
 * passes, because the call is not checked for null.
 */
using UnityEngine;

/// <summary>
/// 단순 타이머 구현
/// </summary>
[AddComponentMenu("Project/ETC/SimpleLogic/SimpleTimer")]
public class SimpleTimer : MonoBehaviour 
{
    public delegate void TimerDelegate();

    public TimerDelegate m_Delegate;
    
    public float m_Interval;

    private float m_DeltaTime;

	void Start ()
	{
		m_DeltaTime = 0.0f;
	}

	void Update ()
	{
		m_DeltaTime += Time.deltaTime;

		if(m_DeltaTime > m_Interval)
		{
			// Subtracting keeps the leftover time: with an interval of 1 and 1.02 s elapsed, 0.02
			// s carries over. The delegate runs at most once per frame.
			m_DeltaTime -= m_Interval;
            m_Delegate();
		}
	}
}
