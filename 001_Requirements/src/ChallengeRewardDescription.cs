/*
 * Reads a challenge reward from XML: a token count attribute and a list of weighted item entries.
 * PickItem draws one entry at random, by weight.
 */
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// Challenge reward description.
/// </summary>
public class ChallengeRewardDescription : Description
{
    public int tokens;
    public List<ChallengeRewardItemDescription> items;

    public ChallengeRewardDescription()
    {
    }

    public override void InitializeFromXml(XmlElement element)
    {
        base.InitializeFromXml(element);

        // The list is rebuilt on each call, so initialising again does not append duplicates.
        items = new List<ChallengeRewardItemDescription>();

        // GetElementsByTagName matches item elements at any depth below this element, not only
        // direct children.
        foreach (XmlElement xmlElement in element.GetElementsByTagName("item"))
        {
            ChallengeRewardItemDescription rewardItemDescription = new ChallengeRewardItemDescription();
            rewardItemDescription.InitializeFromXml(xmlElement);
            items.Add(rewardItemDescription);
        }

        tokens = ParseIntXmlAttribute(element, "tokens", 0);
    }

    public ChallengeRewardItemDescription PickItem()
    {
        // The items are passed as an array of weightable entries, and the result is cast back.
        // Each entry's weight comes from its weight attribute.
        return Utils.RandomUtils.PickRandomWeightableEntry(items.ToArray()) as ChallengeRewardItemDescription;
    }
}
