/*
 * Base for game data definitions built from XML elements: a subclass overrides InitializeFromXml,
 * calls the base to read name, id and tags, then uses the shared Parse helpers for its own fields.
 * Every helper returns its default when the attribute or child is missing or unparsable, so
 * malformed data never throws here. Purchasability hinges on whether purchasable is set, and icons
 * and items are created on demand from the parsed data.
 */
using System;
using UnityEngine;
using System.Xml;
using Utils;
using Item;
using Modifiers;
using Requirements;
using System.Collections.Generic;

public class Description
{
    protected string _name;
    public int id;
    public string[] tags;
    public Purchasable purchasable;
    public int limitCount;

    public virtual void InitializeFromXml(XmlElement element)
    {
        _name = ParseStringXmlAttribute(element, "name", null);
        id = ParseIntXmlAttribute(element, "id", 0);
        // GetElementsByTagName searches all descendants, so tag elements of nested children are
        // collected too; no tags gives an empty array.
        tags = ParseStringsFromChildXmlElement(element, "tag");
    }

    public virtual string name
    {
        get { return _name; }
        set { _name = value; }
    }

    public virtual string GetIconName()
    {
        return null;
    }

    public int cost
    {
        get
        {
            // Items without purchasable data report a cost of 0.
            if (IsPurchasable())
            {
                return purchasable.cost;
            }
            return 0;
        }
    }

    public bool IsPurchasable()
    {
        return purchasable != null;
    }

    protected void SetPurchasableCost(int cost)
    {
        // Replaces any existing purchasable data.
        purchasable = new Purchasable();
        purchasable.cost = cost;
    }

    public virtual GameObject CreateIcon()
    {
        string iconName = GetIconName();
        // A null icon name, the base default, means no icon is created; subclasses supply the
        // name.
        if (iconName != null)
        {
            GameObject goSprite = GameObjectDatabase.instance.InstantiateGameObject("Icon/SpriteIcon");
			UISprite sprite = goSprite.GetComponent<UISprite>();
			sprite.spriteName = iconName;
			sprite.MakePixelPerfect();
            return goSprite;
        }
        return null;
    }

    public virtual BaseItem CreateItem()
    {
        return new BaseItem(this);
    }

    public virtual bool ConsumeItem(LocalPlayer localPlayer)
    {
        return false;
    }

    public bool HasTag(string tag)
    {
        // tags is null until InitializeFromXml has run.
        return tags != null && ArrayUtils.Contains(tags, tag);
    }

    public int ParseIntXmlAttribute(XmlElement element, string attributeName, int defaultInt = 0)
    {
        int value;
        if (element.HasAttribute(attributeName) && int.TryParse(element.GetAttribute(attributeName), out value))
        {
            return value;
        }
        return defaultInt;
    }

    public float ParseFloatXmlAttribute(XmlElement element, string attributeName, float defaultFloat = 0)
    {
        float value;
        // float.TryParse uses the current culture's decimal separator.
        if (element.HasAttribute(attributeName) && float.TryParse(element.GetAttribute(attributeName), out value))
        {
            return value;
        }
        return defaultFloat;
    }

    public string ParseStringXmlAttribute(XmlElement element, string attributeName, string defaultString = null)
    {
        if (element.HasAttribute(attributeName))
        {
            return element.GetAttribute(attributeName);
        }
        return defaultString;
    }

    public DateTime ParseDateXmlAttribute(XmlElement element, string attributeName, DateTime defaultDate = new DateTime())
    {
        DateTime value;
        if (element.HasAttribute(attributeName) && DateTime.TryParse(element.GetAttribute(attributeName), out value))
        {
            return value;
        }
        return defaultDate;
    }

    public bool ParseBoolXmlAttribute(XmlElement element, string attributeName, bool defaultBool = false)
    {
        bool value;
        // bool.TryParse accepts True or False in any letter case, not 1 or 0.
        if (element.HasAttribute(attributeName) && bool.TryParse(element.GetAttribute(attributeName), out value))
        {
            return value;
        }
        return defaultBool;
    }


    public int ParseIntFromChildXmlElement(XmlElement element, string childElementName, int defaultInt = 0)
    {
        int value;
        // The indexer picks the first direct child with that name; InnerXml means any markup
        // inside is part of the parsed text.
        if (element[childElementName] != null && int.TryParse(element[childElementName].InnerXml, out value))
        {
            return value;
        }
        return defaultInt;
    }

    public float ParseFloatFromChildXmlElement(XmlElement element, string childElementName, float defaultFloat = 0)
    {
        float value;
        if (element[childElementName] != null && float.TryParse(element[childElementName].InnerXml, out value))
        {
            return value;
        }
        return defaultFloat;
    }
    
    public string ParseStringFromChildXmlElement(XmlElement element, string childElementName, string defaultString = null)
    {
        if (element[childElementName] != null)
        {
            return element[childElementName].InnerXml;
        }
        return defaultString;
    }

    public string[] ParseStringsFromChildXmlElement(XmlElement element, string childElementName)
    {
        var nodes = element.GetElementsByTagName(childElementName);
        string[] strings = new string[nodes.Count];
        var index = 0;
        foreach (XmlElement node in nodes)
        {
            // Matches at any depth are included, in document order.
            strings[index++] = node.InnerXml;
        }
        return strings;
    }

    public string[] ParsePlatformStringsFromChildXmlElement(XmlElement element, string childElementName)
    {
        var strings = ParseStringsFromChildXmlElement(element, childElementName);
        for (int i = 0; i < strings.Length; ++i)
        {
            // ToLower uses the current culture.
            strings[i] = strings[i].ToLower();
        }
        return strings;
    }

    public bool ParseBoolFromChildXmlElement(XmlElement element, string childElementName, bool defaultBool = false)
    {
        bool value;
        if (element[childElementName] != null && bool.TryParse(element[childElementName].InnerXml, out value))
        {
            return value;
        }
        return defaultBool;
    }

    public RequirementGroup ParseRequirementGroupFromChildXmlElement(XmlElement element, string childElementName)
    {
        // Returns null when the child is absent, not an empty group.
        if (element[childElementName] != null)
        {
            RequirementGroup requirementGroup = new RequirementGroup();
            requirementGroup.InitializeFromXml(element[childElementName]);
            return requirementGroup;
        }
        return null;
    }

    public ValueModifier[] ParseValueModifiersFromChildXmlElement(XmlElement element, string childElementName)
    {
        if (element[childElementName] != null)
        {
            List<ValueModifier> valueModifiers = new List<ValueModifier>();
            element = element[childElementName];
            // Each child element's name chooses the modifier type; names that map to nothing or to
            // a non-ValueModifier are skipped silently.
            foreach (XmlNode childNode in element)
            {
                XmlElement childElement = childNode as XmlElement;
                if (childElement != null)
                {
                    ValueModifier valueModifier = XmlToTypeMappings.CreateInstanceFromXmlName(childElement.Name) as ValueModifier;
                    if (valueModifier != null)
                    {
                        valueModifier.InitializeFromXml(childElement);
                        valueModifiers.Add(valueModifier);
                    }
                }
            }
            // Returns null rather than an empty array when no modifiers were built.
            if (valueModifiers.Count > 0)
            {
                return valueModifiers.ToArray();
            }
        }
        return null;
    }

    public XmlElement GetFirstChildXmlElementByTagName(XmlElement element, string tagName)
    {
        // Searches all descendants, so the first match may be nested deeper than a direct child.
        var nodeList = element.GetElementsByTagName(tagName);
        if (nodeList.Count > 0)
        {
            return nodeList[0] as XmlElement;
        }
        return null;
    }

   	public System.DateTime ParseDateTimeXmlAttribute(XmlElement element, string attributeName, System.DateTime defaultDateTime = new System.DateTime())
	{
		string dateTimeString = ParseStringXmlAttribute(element, attributeName, null);
		DateTime dateTime;
		// Missing or unparsable text falls back to the default, as ParseDateXmlAttribute does.
		if (dateTimeString != null && DateTime.TryParse(dateTimeString, out dateTime))
		{
		    return dateTime;
		}
		return defaultDateTime;
	}
}
