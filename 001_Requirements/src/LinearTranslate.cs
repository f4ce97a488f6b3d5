/*
 * While Move is true, moves the object in a straight line from m_MoveFrom toward m_MoveTo at
 * m_Velocity units per second. Each frame the position is computed again from the start point and
 * the total elapsed time.
 */
using UnityEngine;

/// <summary>
///  간단한 이동 구현
///   http://forum.unity3d.com/threads/moving-an-object-in-a-straight-path-between-two-points.56043/
///  참조.
/// </summary>
[AddComponentMenu("Project/ETC/SimpleLogic/LinearTranslate")]
public class LinearTranslate : MonoBehaviour 
{
	public enum MoveType
	{
		None = -1,
		To = 0,
		FromTo,
		
		Count
	}

	public MoveType m_MoveType;
	public float m_Velocity;
	public Vector3 m_MoveFrom;
	public Vector3 m_MoveTo;

	private bool m_IsMove;
	private float m_DeltaTime;

	void Start ()
	{
		m_IsMove = false;
		m_DeltaTime = 0.0f;
	}

	void Update ()
	{
		if(m_IsMove)
		{
			m_DeltaTime += Time.deltaTime;
			// MoveTowards stops at m_MoveTo, so with velocity 2 the object is 3 units along after
			// 1.5 s, and it stays at the target once it arrives.
			this.gameObject.transform.localPosition = Vector3.MoveTowards(m_MoveFrom, m_MoveTo,  m_Velocity * m_DeltaTime);

		}
	}

	public bool Move
	{
		get 
		{
			return m_IsMove;
		}
		set
		{
			m_IsMove = value;
			m_DeltaTime = 0.0f;
			// In To mode, turning Move on takes the current position as the start. FromTo keeps
			// m_MoveFrom from the inspector, so the object jumps there on the next frame.
			if(m_IsMove &&
			   m_MoveType == MoveType.To)
			{
				m_MoveFrom = this.gameObject.transform.localPosition;
			}
		}
	}
}
