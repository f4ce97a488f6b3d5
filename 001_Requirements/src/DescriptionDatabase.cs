/*
 * Holds every loaded description in one static id-keyed dictionary shared across the game. LoadXml
 * parses the text and hands the root element to a DescriptionGroup, which registers each child
 * here; lookups return null for missing ids.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Utils;
using Requirements;
using Modifiers;
using Item;

public class DescriptionDatabase : MonoBehaviour
{
    public static Dictionary<int, Description> descriptions = new Dictionary<int, Description>();

    public static void LoadXml(string xmlText)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, external DTDs and entities named in the text are not fetched.
        doc.XmlResolver = null;
        doc.LoadXml(xmlText);
        // The root group reads its own attributes but is not itself registered.
        DescriptionGroup descriptionGroup = new DescriptionGroup();
        descriptionGroup.InitializeFromXml(doc.DocumentElement);
    }

    public static void RegisterDescription(Description description)
    {
        if (GameConstants.DEBUG)
        {
            var oldDescription = FindDescription(description.id);
            // Only in debug builds; otherwise the Add below still throws on a duplicate id.
            DebugUtils.AssertTrue(oldDescription == null, "Duplicated id " + description.id + " between " + description + " and " + oldDescription);
        }
        descriptions.Add(description.id, description);
    }

    public static void RegisterDescriptions(Description[] descriptions)
    {
        foreach (Description description in descriptions)
        {
            RegisterDescription(description);
        }
    }

    public static Description FindDescription(int id)
    {
        Description description;
        if (descriptions.TryGetValue(id, out description))
        {
            return description;
        }
        return null;
    }

    public static T FindDescription<T>(int id) where T : Description
    {
        Description description;
        if (descriptions.TryGetValue(id, out description))
        {
            // Returns null both for a missing id and for a description of another type.
            return description as T;
        }
        return null;
    }

    public static List<T> FindDescriptions<T>() where T: Description
    {
        var list = new List<T>();
        // Dictionary enumeration order is not guaranteed, so list order may vary.
        foreach (var kvPair in descriptions)
        {
            var description = kvPair.Value;
            if (description is T)
            {
                list.Add(description as T);
            }
        }
        return list;
    }

    public static bool RemoveDescription(int id)
    {
        return descriptions.Remove(id);
    }
}
