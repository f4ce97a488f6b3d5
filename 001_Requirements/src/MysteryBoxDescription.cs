/*
 * Reads a box's icon name and its reward table from the same XML element, then hands every pick to
 * that ChallengeRewardDescription.
 */
using System.Xml;
using UnityEngine;

/// <summary>
///  미스터리 상자: 열면 &lt;item&gt; 중 하나가 무게(weight)에 따라 나온다
/// </summary>
public class MysteryBoxDescription : Description
{
	public string iconName;
	private ChallengeRewardDescription contents = new ChallengeRewardDescription();

	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);
		iconName = ParseStringXmlAttribute(element, "iconName");
		contents.InitializeFromXml(element);
	}

	public override string GetIconName()
	{
		return iconName;
	}

	public ChallengeRewardItem PickItem()
	{
		// PickItem builds a reward item from the chosen entry.
		return contents.PickItem().CreateChallengeRewardItem();
	}

	public Description PickItemDescription()
	{
		// PickItemDescription returns only the chosen entry's description, and it draws on its own
		// apart from PickItem.
		return contents.PickItem().itemDescriptionLoader.description;
	}
}
