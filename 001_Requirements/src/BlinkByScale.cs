/*
 * Blinks the object by switching its local scale between zero and the scale captured in Start: it
 * stays shown for m_ShowDuration seconds and hidden for m_HideDuration. It only runs while Blink
 * is true. Setting Blink resets both timers; turning it off while hidden shows the object again.
 */
using UnityEngine;

/// <summary>
/// 단순 Blink(점멸) 효과 구현
/// </summary>
[AddComponentMenu("Project/ETC/SimpleLogic/BlinkByScale")]
public class BlinkByScale : MonoBehaviour 
{
	public float m_ShowDuration;
	public float m_HideDuration;

	private bool m_IsBlink;
	private float m_ShowDeltaTime;
	private float m_HideDeltaTime;

	private Vector3 m_InitialScale;
	private bool m_IsShow;

	void Start ()
	{
		ResetDeltaTime();
		m_InitialScale = this.gameObject.transform.localScale;
		m_IsShow = true;
	}

	void Update ()
	{
		if(m_IsBlink)
		{
			if(m_IsShow)
			{
				m_ShowDeltaTime += Time.deltaTime;
				// The test is strict, so a duration of 0 switches the phase on the first frame in
				// which any time passes.
				if(m_ShowDeltaTime > m_ShowDuration)
				{
					// hide
					m_HideDeltaTime = 0.0f;
					m_IsShow = false;
                    this.gameObject.transform.localScale = Vector3.zero;
				}
			}
			else
			{
				m_HideDeltaTime += Time.deltaTime;
				if(m_HideDeltaTime > m_HideDuration)
				{
					//show
					m_ShowDeltaTime = 0.0f;
					m_IsShow = true;
                    this.gameObject.transform.localScale = m_InitialScale;
				}
			}
		}
	}

	public bool Blink
	{
		get 
		{
			return m_IsBlink;
		}
		set
		{
			m_IsBlink = value;
			ResetDeltaTime();
			if(!m_IsBlink && !m_IsShow)
			{
				m_IsShow = true;
				this.gameObject.transform.localScale = m_InitialScale;
			}
		}
	}

	private void ResetDeltaTime()
	{
		m_ShowDeltaTime = 0.0f;
		m_HideDeltaTime = 0.0f;
	}
}
