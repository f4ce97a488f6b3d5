using UnityEngine;

/// <summary>
///  래그돌 몸통의 충돌을 플레이어에게 넘긴다
/// </summary>
public class OnCollisionEnterProxy : MonoBehaviour
{
	public MonsterController playerController;

	void OnCollisionEnter(Collision collision)
	{
		if (playerController != null) {
			playerController.OnCollisionEnter(collision);
		}
	}
}
