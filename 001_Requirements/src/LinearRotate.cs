/*
 * While Rotate is true, spins the object about m_Axis by 2π·m_Velocity·Time.deltaTime each frame;
 * for example, m_Velocity 0.5 at 0.02 s gives about 0.063.
 */
using UnityEngine;

/// <summary>
/// 단순 회전 구현
/// </summary>
[AddComponentMenu("Project/ETC/SimpleLogic/LinearRotate")]
public class LinearRotate : MonoBehaviour
{
	public float m_Velocity;
	public Vector3 m_Axis;

	private bool m_IsRotate;

	void Start ()
	{

	}

	void Update ()
	{
		if(m_IsRotate)
		{
			this.gameObject.transform.RotateAround(m_Axis, (2 * Mathf.PI) * m_Velocity * Time.deltaTime );
		}
	}

	public bool Rotate
	{
		get 
		{
			return m_IsRotate;
		}
		set
		{
			m_IsRotate = value;
		}
	}
}
