using UnityEngine;
using Requirements;

/// <summary>
///  조건(requirement)이 처음 맞는 프레임에 트랙 오브젝트의 애니메이션을 한 번 튼다
/// </summary>
public class TrackObjectAnimationPlayer : MonoBehaviour
{
	public string animationName;
	public Requirement requirement;

	void Update()
	{
		if (requirement != null && requirement.IsSatisfied(MainGame.instance.levelContext)) {
			if (renderer != null) {
				renderer.enabled = true;
			}
			animation.Play(animationName);
			enabled = false;
		}
	}
}
