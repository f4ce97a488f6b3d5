/*
 * Each frame, including in edit mode, shows this object's sprite only while the target label holds
 * text other than "0", and moves the sprite right of the label's position by an amount that grows
 * with the text length.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FollowLabel : MonoBehaviour
{
	public UILabel targetLabel;
	UISprite iconSprite;
	float maxCharWidth;
	Transform thisTransform;
	public void Awake()
	{
		thisTransform = transform;
		iconSprite = GetComponent<UISprite>();
		if (targetLabel != null)
		{
			targetLabel.text = string.Empty;
		}
	}
	// Use this for update loop
	void Update()
	{
		if (targetLabel != null)
		{
			if (targetLabel.text != string.Empty && targetLabel.text != "0")
			{
				iconSprite.alpha = 1.0f;
			}
			else
			{
				// Blanking "0" also makes the length used below zero.
				targetLabel.text = string.Empty;
				iconSprite.alpha = 0.0f;
			}
			
			Vector3 pos = thisTransform.position;
			// Example: lossyScale.x 1 and text "12" give 1 * 2 / 2 * 0.55 + 0.03 = 0.58 to the
			// right.
			pos.x = targetLabel.cachedTransform.position.x + targetLabel.cachedTransform.lossyScale.x * targetLabel.text.Length / 2 * 0.55f+0.03f;
			
			thisTransform.position = pos;
		}
	}
}
