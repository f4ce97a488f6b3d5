/*
 * Describes one store product loaded from XML: its SKU, whether it is consumable or marked best
 * value, and the ids of the game items it grants. Item ids are resolved to descriptions through
 * DescriptionDatabase on demand. The first item supplies the display name, and the second, if
 * present, is the reward item.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class IAPDescription : Description {
    public string skuId;
    public bool consumable = false;
    public bool bestValue = false;

    public List<int> itemDescriptionIds = new List<int>();
    private List<Description> _itemDescriptions;

    public IAPDescription()
	{
	}

    /// <summary>
    /// Null when there are no item ids or the first one resolved to nothing.
    /// </summary>
    public override string name
    {
        get
        {
            if (itemDescriptions.Count > 0 && itemDescriptions[0] != null)
                return itemDescriptions[0].name;
            else
                return null;
        }
    }

    public List<Description> itemDescriptions
    {
		get {
			// Resolved once and cached, so ids added to itemDescriptionIds after the first read
			// are not reflected.
			if(_itemDescriptions == null) {
				_itemDescriptions = new List<Description>();
				foreach(int itemDescriptionId in itemDescriptionIds) {
					_itemDescriptions.Add(DescriptionDatabase.FindDescription(itemDescriptionId));
				}
			}
			return _itemDescriptions;
		}
    }

	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);

        skuId = ParseStringXmlAttribute(element, "skuId", null);
        consumable = ParseBoolXmlAttribute(element, "consumable", false);
        bestValue = ParseBoolXmlAttribute(element, "bestValue", false);

        // GetElementsByTagName searches all descendants, not only direct children, and an item
        // without itemId adds 0.
        XmlNodeList itemElements = element.GetElementsByTagName("item");
        foreach (XmlElement itemElement in itemElements) {
            itemDescriptionIds.Add(ParseIntXmlAttribute(itemElement, "itemId", 0));
        }
    }

    /// <summary>
    /// Looks the second id up again on every call instead of using the cached list.
    /// </summary>
    public Description GetRewardItem()
    {
        if (itemDescriptionIds.Count > 1) {
            return DescriptionDatabase.FindDescription(itemDescriptionIds[1]);
        } else {
            return null;
        }
    }

    public bool HasRewardItem()
    {
        return itemDescriptionIds.Count > 1;
    }
}
