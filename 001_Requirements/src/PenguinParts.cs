/*
 * Static helpers that toggle named child objects of a penguin. Every show, hide and bulk call goes
 * through setActiveOnPart, which skips names that are not found.
 */
using UnityEngine;
using Utils;

public class PenguinParts
{
	
	public static string VACUUM = "vacuum";
	public static string LADYBUG = "ladybug";
	public static string ROCKET = "rocket";
	public static string ROCKET2 = "rocket2";

	/// <summary>
	/// HideAllExtraParts hides these four names each time a penguin's parts are set up.
	/// </summary>
	public static string[] ALL_EXTRA_PARTS =
	{
		VACUUM,
		LADYBUG,
		ROCKET,
		ROCKET2
	};

	public static void HideAllExtraParts (GameObject penguin)
	{
		foreach (var extraPart in ALL_EXTRA_PARTS)
		{
			HidePart (penguin, extraPart);
		}
	}

	public static void ShowPart (GameObject penguin, string partName)
	{
		setActiveOnPart (penguin, partName, true);
	}

	public static void HidePart (GameObject penguin, string partName)
	{
		setActiveOnPart (penguin, partName, false);
	}

	public static void SetPartsVisible (GameObject penguin, string[] partNames, bool visible)
	{
		// An empty array changes nothing.
		for (int i = 0; i < partNames.Length; i++)
		{
			setActiveOnPart (penguin, partNames [i], visible);
		}
	}

	public static void setActiveOnPart (GameObject penguin, string partName, bool active)
	{
		var part = GameObjectUtils.FindChildWithName (penguin, partName);

		if (part != null)
		{
			part.SetActive (active);
		}
	}
}
