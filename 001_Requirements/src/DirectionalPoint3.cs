using UnityEngine;

/// <summary>
///  트랙 위의 한 점과 그 점에서의 방향
/// </summary>
public class DirectionalPoint3
{
	public Vector3 position;
	public Quaternion rotation;

	public DirectionalPoint3(Vector3 position, Quaternion rotation)
	{
		this.position = position;
		this.rotation = rotation;
	}

	public Vector3 forward {
		get { return rotation * Vector3.forward; }
	}
}
