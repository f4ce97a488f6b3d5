/*
 * Turns each direct child element into a Description subclass chosen by element name, initializes
 * it from that element, and registers it by id. Because the base reads tags from all descendants,
 * the group's tags include its children's.
 */
using UnityEngine;
using System.Xml;
using Utils;
using Item;

public class DescriptionGroup : Description
{
    public override void InitializeFromXml(XmlElement element)
    {
        base.InitializeFromXml(element);

        foreach (XmlNode childNode in element)
        {
            XmlElement childElement = childNode as XmlElement;
            if (childElement != null)
            {
                Description description = XmlToTypeMappings.CreateInstanceFromXmlName(childElement.Name) as Description;
                if (description != null)
                {
                    description.InitializeFromXml(childElement);
                    DescriptionDatabase.RegisterDescription(description);
                }
                else
                {
                    // Unmapped elements are never registered; the warning shows their text child
                    // to help find them.
                    Debug.LogWarning("childNode.Name " + ParseStringFromChildXmlElement(childElement, "text"));
                    DebugUtils.AssertFail("Xml element " + childElement.Name + " does not have a mapping in code.");
                }
            }
        }
    }
}
