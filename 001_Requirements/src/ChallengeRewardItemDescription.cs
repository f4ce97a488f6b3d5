using System.Xml;

using UnityEngine;

/// <summary>
/// Challenge reward item description.
/// </summary>
public class ChallengeRewardItemDescription : Description, Weightable
{
    public DescriptionLoader itemDescriptionLoader;
    public int count = 1;
    public int weight = 1;

    public ChallengeRewardItemDescription() { }

    public override void InitializeFromXml(XmlElement element)
    {
        base.InitializeFromXml(element);

        count = ParseIntXmlAttribute(element, "count", 1);
        itemDescriptionLoader = new DescriptionLoader(ParseIntXmlAttribute(element, "itemId", 0));
        weight = ParseIntXmlAttribute(element, "weight", 1);
    }

    /// <summary>
    /// Gets the weight.
    /// </summary>
    /// <returns>The weight.</returns>
    public int GetWeight()
    {
        return weight;
    }

    /// <summary>
    /// Creates the challenge reward item.
    /// </summary>
    /// <returns>The challenge reward item.</returns>
    public ChallengeRewardItem CreateChallengeRewardItem()
    {
        return new ChallengeRewardItem(itemDescriptionLoader.descriptionId, count);
    }

    /// <summary>
    /// Creates the icon.
    /// </summary>
    /// <returns>The icon.</returns>
    public override GameObject CreateIcon()
    {
        return itemDescriptionLoader.description.CreateIcon();
    }
}
