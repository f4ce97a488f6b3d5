/*
 * Static registry of penguin descriptions. RegisterPenguins builds the list and hands it to the
 * description database, and the other methods query the list for the shop, for lookup by type and
 * for ownership counts. RegisterPenguins must run first, since every query reads
 * penguinDescriptions.
 */
using System.Collections.Generic;

public class PenguinDatabase
{

	/// <summary>
	/// Values are the numeric description ids passed to the constructors; the declaration order
	/// does not follow the numbers.
	/// </summary>
	public enum PenguinType
	{
		RedPenguin = 2001,
		PurplePenguin = 2002,
		YellowPenguin = 2003,
		BlackPenguin = 2004,
		PlatypusPenguin = 2007,
		BeaverPenguin = 2008,
		RobottoPenguin = 2006,
		MummyPenguin = 2011,
		PumpkinPenguin = 2010,
		NinjaPenguin = 2009,
		Penzilla = 2005,
		Cat = 2014,
		Pororo = 2090,
		Poby = 2091,
		Crong = 2092,
		tiffany = 2093,
		tubby =2094,
		santa =2095
	}

	/// <summary>
	/// Null until RegisterPenguins runs.
	/// </summary>
	public static List<PenguinDescription> penguinDescriptions;

	public static void RegisterPenguins ()
	{
		// Each call replaces the list with new description objects rather than adding to it.
		penguinDescriptions = new List<PenguinDescription> ();
		penguinDescriptions.Add (new RedPenguinDescription ((int)PenguinType.RedPenguin));
		penguinDescriptions.Add (new PurplePenguinDescription ((int)PenguinType.PurplePenguin));
		penguinDescriptions.Add (new YellowPenguinDescription ((int)PenguinType.YellowPenguin));
		penguinDescriptions.Add (new PlatypusPenguinDescription ((int)PenguinType.PlatypusPenguin));
		penguinDescriptions.Add (new BeaverPenguinDescription ((int)PenguinType.BeaverPenguin));
		penguinDescriptions.Add (new RobottoPenguinDescription ((int)PenguinType.RobottoPenguin));

		penguinDescriptions.Add (new BluePenguinDescription ((int)PenguinType.BlackPenguin));
		penguinDescriptions.Add (new MummyPenguinDescription ((int)PenguinType.MummyPenguin));
        penguinDescriptions.Add(new NinjaPenguinDescription((int)PenguinType.NinjaPenguin));
		penguinDescriptions.Add (new PenzillaDescription ((int)PenguinType.Penzilla));
        penguinDescriptions.Add(new PororoPenguinDescription((int)PenguinType.Pororo));
		penguinDescriptions.Add (new PobyPenguinDescription ((int)PenguinType.Poby));
		penguinDescriptions.Add (new CrongPenguinDescription ((int)PenguinType.Crong));
        penguinDescriptions.Add(new TiffanyPenguinDescription((int)PenguinType.tiffany));
		penguinDescriptions.Add(new TubbyPenguinDescription((int)PenguinType.tubby));
        penguinDescriptions.Add (new CatPenguinDescription ((int)PenguinType.Cat));
		penguinDescriptions.Add(new XmasPenguinDescription((int)PenguinType.santa));
		// The array passed on is a copy of the list in registration order.
		DescriptionDatabase.RegisterDescriptions (penguinDescriptions.ToArray ());
	}

	public static PenguinDescription[] GetAllPenguinDescriptions ()
	{
		return penguinDescriptions.ToArray ();
	}

	public static PenguinDescription[] GetAllPenguinDescriptionsInShop()
	{
		// Keeps penguins whose hideInShop is false, in registration order; time-limited windows
		// are not checked here.
		return penguinDescriptions.FindAll (IsPenguinInShop).ToArray();
	}

	private static bool IsPenguinInShop(PenguinDescription penguinDescription)
	{
		return ! penguinDescription.hideInShop;
	}

	public static PenguinDescription FindPenguinDescription<T> ()
	{
		// Returns the first registered description that is a T, or null if there is none.
		PenguinDescription hit = penguinDescriptions.Find (delegate(PenguinDescription arg)
		{
			return arg is T;
		});
		return hit;
	}

	public static int CountUnlockedLockedPenguins (LocalPlayer player)
	{
		int hits = 0;

		foreach (var penguin in penguinDescriptions)
		{
			// A penguin counts when the player owns it and it is either purchasable or has an
			// unlock requirement; penguins with neither are skipped.
			if (penguin.IsPurchasable () || penguin.RequiresUnlock ())
			{
				if (player.OwnsItem (penguin))
				{
					hits++;
				}
			}
		}

		return hits;
	}
}
