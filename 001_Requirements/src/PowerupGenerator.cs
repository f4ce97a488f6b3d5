/*
 * Builds the static list of powerup descriptions, registers each with DescriptionDatabase, and
 * picks in-game pickups by a weighted random draw. RegisterPowerups must run first, because every
 * static query reads powerupDescriptions, which is null until then. Guests get a fixed list. Other
 * players get shop items built from the server's shop data, then a fixed set of in-game pickups
 * and the two gotcha boxes. The pick-weight setters change the same objects the draw reads, and a
 * forced start pickup waits in startPowerup until the next draw uses it.
 */
using System.Collections.Generic;
using Powerups;
using System;
using UnityEngine;

public class PowerupGenerator
{
	/// <summary>
	/// Values match the description ids used in RegisterPowerups, and the two gotcha entries equal
	/// MysteryBoxID and BoostBoxID.
	/// </summary>
	public enum PowerupType
	{
		RemoveInkPowerup = 1005,
		LessIciclePowerup = 1007,
		DoubleJumpPowerup = 1013,
		RocketPowerup = 1009,
		FishX2Powerup = 1015,
		GotchaMysteryBox = 11000,
		GotchaBoosterBox = 11001
	}

	public const int MysteryBoxID = 11000;
	public const int BoostBoxID = 11001;
	public const int MysteryBoxServerID = 8000;
	public const int BoostBoxServerID = 8001;
	/// <summary>
	/// Id of a pickup to hand out on the next draw, with 0 meaning none. setIngamePowerupPickWeight
	/// sets it and the draw clears it once used.
	/// </summary>
	private static int startPowerup = 0;
	/// <summary>
	/// Filled by RegisterPowerups; the weight setters below change pickWeight on these same
	/// objects.
	/// </summary>
	public static List<PowerupDescription> powerupDescriptions;

	public static void RegisterDescriptions()
	{
		foreach(var item in powerupDescriptions)
		{
			DescriptionDatabase.RegisterDescription(item);
		}
	}

	/// <summary>
	/// Returns a new array of the descriptions with availableInGame set, in registration order,
	/// which is the order the weighted draw walks.
	/// </summary>
	public static PowerupDescription[] GetIngamePowerupDescriptions()
	{
		List<PowerupDescription> list = powerupDescriptions.FindAll((PowerupDescription powerupDescription) => {
			return powerupDescription.availableInGame;
		});
		return list.ToArray();
	}

	/// <summary>
	/// Wraps the given description in a one-element array without checking availableInGame.
	/// </summary>
	public static PowerupDescription[] GetIngamePowerupDescriptions(PowerupDescription powerDesc)
	{
		List<PowerupDescription> list = new List<PowerupDescription>();
		list.Add (powerDesc);
		return list.ToArray();
	}

	public static PowerupDescription[] GetInShopPowerupDescriptions()
	{
		List<PowerupDescription> list = powerupDescriptions.FindAll(new Predicate<PowerupDescription>(MatchInShopPowerupDescription));
		return list.ToArray();
	}

	private static bool MatchInShopPowerupDescription(PowerupDescription powerupDescription)
	{
		return powerupDescription.availableInShop;
	}

	/// <summary>
	/// Returns the stored start pickup once if it is in the in-game list, otherwise draws by
	/// cumulative weight. Example: weights 3, 1, 2 give bounds 3, 4, 6 and a draw from 0 to 5. A
	/// draw of 3 fails 3 &lt; 3 but passes 3 &lt; 4, so the second entry is picked.
	/// </summary>
	public PowerupDescription generateNextIngamePowerupDescription(LevelContext levelContext)
	{
		PowerupDescription retDef;
		PowerupDescription[] powerupDescriptions = GetIngamePowerupDescriptions();
		retDef = powerupDescriptions[0];
		bool isStartPowerup = false;
		if (PowerupGenerator.startPowerup > 0) {
			for (int i = 0; i < powerupDescriptions.Length; i++) {
				if (powerupDescriptions [i].id == PowerupGenerator.startPowerup) {
					retDef = powerupDescriptions [i];
					// Cleared here so the forced pickup replaces only one draw; if its id is not
					// in the in-game list, it stays set.
					PowerupGenerator.startPowerup = 0;
					isStartPowerup = true;
					break;
				}
			}
		}
		if (isStartPowerup)
			return retDef;

		int[] cumulativeWeights = new int[powerupDescriptions.Length];
		int totalWeight = 0;
		for (int i = 0; i < powerupDescriptions.Length; i++)
		{
			totalWeight += powerupDescriptions[i].pickWeight;
			cumulativeWeights[i] = totalWeight;
		}
		// The integer Range excludes the upper bound, so the draw lies in 0 to totalWeight - 1 and each
		// entry wins with probability weight / totalWeight.
		int draw = UnityEngine.Random.Range(0, totalWeight);
		for (int j = 0; j < cumulativeWeights.Length; j++)
		{
			if (draw < cumulativeWeights[j])
			{
				retDef = powerupDescriptions[j];
				break;
			}
		}
		return retDef;
	}

	/// <summary>
	/// Matches with is T, so subclasses count too. Asking for RocketPowerupDescription returns the
	/// RocketBooster3 entry (1009) whenever it is registered, since both branches add it before the
	/// plain rocket (1012). Returns null if nothing matches.
	/// </summary>
	public static T GetPowerupDescription<T>() where T : PowerupDescription {
		return powerupDescriptions.Find(delegate(PowerupDescription powerupDescription) {
			return powerupDescription is T;
		}) as T;
	}


	public static void RegisterPowerups()
	{
		// Rebuilt from scratch on every call, so earlier pick-weight changes are lost.
		powerupDescriptions = new List<PowerupDescription>();
		if(MainController.instance.isGuestLogin){
			powerupDescriptions.Add(new Powerups.GiantPowerupDescription (1001));
			powerupDescriptions.Add(new Powerups.FishMagnetPowerupDescription (1003));
			powerupDescriptions.Add(new Powerups.FishFrenzyPowerupDescription (1004));
			powerupDescriptions.Add(new Powerups.RemoveInkPowerupDescription (1005));
			powerupDescriptions.Add(new Powerups.ExtraLifePowerupDescription (1006));
			powerupDescriptions.Add(new Powerups.LessIciclePowerupDescription (1007));
			powerupDescriptions.Add(new Powerups.FishCratePowerupDescription (1008)); 
			powerupDescriptions.Add(new Powerups.RocketBooster3PowerupDescription (1009)); 
			powerupDescriptions.Add(new Powerups.DoubleJumpPowerupDescription (1013)); 
			powerupDescriptions.Add(new Powerups.RocketPowerupDescription (1012)); 
		}  else {
			// Only server ids 1013, 1007, 1005, 1009 and 1015 become descriptions, one per
			// matching server entry; any other item_id is skipped.
			powerup[] powerups = DataManager.Inst.PlayerData.shop_info.sItemPowerup;
		    int length = powerups.Length;
		    for (int index = 0; index < length; ++index)
		    {

		    	if (powerups[index].item_id == 1013) {
		    		DoubleJumpPowerupDescription newOne = new DoubleJumpPowerupDescription (1013);
		    		// The server price overrides the cost set in the constructor, such as
		    		// RemoveInk's 500 or RocketBooster3's 1000.
		    		newOne.purchasable.cost = powerups [index].price;
		    		newOne.discount = powerups[index].discount;
		    		newOne.package_price = powerups[index].package_price;
		    		newOne.package_item_count = powerups[index].package_count;
		    		newOne.package_discount = powerups[index].package_discount;
		    		newOne.price_type = powerups[index].price_type;
		    		newOne.package_price_type = powerups[index].package_price_type;
		    		powerupDescriptions.Add(newOne); 
		    	} else if (powerups[index].item_id == 1007) {
		    		LessIciclePowerupDescription newOne = new LessIciclePowerupDescription (1007);
		    		newOne.purchasable.cost = powerups [index].price;
		    		newOne.discount = powerups[index].discount;
		    		newOne.package_price = powerups[index].package_price;
		    		newOne.package_item_count = powerups[index].package_count;
		    		newOne.package_discount = powerups[index].package_discount;
		    		newOne.price_type = powerups[index].price_type;
		    		newOne.package_price_type = powerups[index].package_price_type;
		    		powerupDescriptions.Add(newOne); 
		    	} else if (powerups[index].item_id == 1005) {
		    		RemoveInkPowerupDescription newOne = new RemoveInkPowerupDescription (1005);
		    		newOne.purchasable.cost = powerups [index].price;
		    		newOne.discount = powerups[index].discount;
		    		newOne.package_price = powerups[index].package_price;
		    		newOne.package_item_count = powerups[index].package_count;
		    		newOne.package_discount = powerups[index].package_discount;
		    		newOne.price_type = powerups[index].price_type;
		    		newOne.package_price_type = powerups[index].package_price_type;
		    		powerupDescriptions.Add(newOne); 
		    	} else if (powerups[index].item_id == 1009) {
		    		RocketBooster3PowerupDescription newOne = new RocketBooster3PowerupDescription (1009);
		    		newOne.purchasable.cost = powerups [index].price;
		    		newOne.discount = powerups[index].discount;
		    		newOne.package_price = powerups[index].package_price;
		    		newOne.package_item_count = powerups[index].package_count;
		    		newOne.package_discount = powerups[index].package_discount;
		    		newOne.price_type = powerups[index].price_type;
		    		newOne.package_price_type = powerups[index].package_price_type;
		    		powerupDescriptions.Add(newOne); 
		    	}  else if (powerups[index].item_id == 1015) {
		    		FishX2PowerupDescription newOne = new FishX2PowerupDescription (1015);
		    		newOne.purchasable.cost = powerups [index].price;
		    		newOne.discount = powerups[index].discount;
		    		newOne.package_price = powerups[index].package_price;
		    		newOne.package_item_count = powerups[index].package_count;
		    		newOne.package_discount = powerups[index].package_discount;
		    		newOne.price_type = powerups[index].price_type;
		    		newOne.package_price_type = powerups[index].package_price_type;
		    		powerupDescriptions.Add(newOne); 
		    	}  
		    }


			// These in-game pickups are added for every non-guest player, whatever the shop data
			// holds.
			powerupDescriptions.Add(new Powerups.ShrinkPowerupDescription (1100));
			powerupDescriptions.Add(new Powerups.GiantPowerupDescription (1001));
			powerupDescriptions.Add(new Powerups.FishMagnetPowerupDescription (1003));
			powerupDescriptions.Add(new Powerups.FishFrenzyPowerupDescription (1004));
			powerupDescriptions.Add(new Powerups.RocketPowerupDescription (1012)); 
			powerupDescriptions.Add(new Powerups.FishCratePowerupDescription (1008)); 
			powerupDescriptions.Add(new Powerups.IngameExtraLifePowerupDescription (1014)); 
			// Each box is added only if the server lists its server id; otherwise it is left out
			// of the list entirely.
			GotchaMysteryBoxDescription gotchaMysteryBoxDescription = new GotchaMysteryBoxDescription (MysteryBoxID);
			for (int j = 0; j < DataManager.Inst.PlayerData.shop_info.sItemMysteryBox.Length; j++)
			{
				mystery gotchaMysteryBox = DataManager.Inst.PlayerData.shop_info.sItemMysteryBox[j];
				if (gotchaMysteryBox.item_id == MysteryBoxServerID)
				{
					gotchaMysteryBoxDescription.purchasable.cost = (gotchaMysteryBox.price);
					powerupDescriptions.Add(gotchaMysteryBoxDescription);
					break;
				}
			}
			GotchaBoostDescription gotchaBoostDescription = new GotchaBoostDescription (BoostBoxID);
			for (int j = 0; j < DataManager.Inst.PlayerData.shop_info.sItemMysteryBox.Length; j++)
			{
				mystery gotchaMysteryBox = DataManager.Inst.PlayerData.shop_info.sItemMysteryBox[j];
				if (gotchaMysteryBox.item_id == BoostBoxServerID)
				{
					gotchaBoostDescription.purchasable.cost = (gotchaMysteryBox.price);
					gotchaBoostDescription.discount = gotchaMysteryBox.discount;
					powerupDescriptions.Add(gotchaBoostDescription);
					break;
				}
			}
		}

		RegisterDescriptions();
	}

	/// <summary>
	/// With resetOthers, also makes ingamePowerupId the forced result of the next draw and restores
	/// every other in-game weight to its default. Without it, only that one weight changes and any
	/// earlier forced pickup is cancelled.
	/// </summary>
	public static void setIngamePowerupPickWeight (int ingamePowerupId, int pickWeight, bool resetOthers) {
		startPowerup = 0;
		if (resetOthers)
			startPowerup = ingamePowerupId;
		PowerupDescription[] powerupDescriptions = GetIngamePowerupDescriptions();
		for(int i=0; i<powerupDescriptions.Length; i++) {
			if (powerupDescriptions[i].id == ingamePowerupId) {
				powerupDescriptions[i].pickWeight = pickWeight;
			} else if (resetOthers) {
				powerupDescriptions[i].pickWeight = powerupDescriptions[i].defaultPickWeight;
			}
		}
	}

	/// <summary>
	/// Raises the given pickup's weight so that, if it was at its default, it equals the sum of all
	/// other weights and takes half the total. Example: the others sum to 8 and its weight and
	/// default are both 2; 2 + 8 - 2 = 8, so it wins 8 draws in 16.
	/// </summary>
	public static void setIngamePowerupPickWeight2Half (int ingamePowerupId) {
		PowerupDescription[] powerupDescriptions = GetIngamePowerupDescriptions();
		int inkPickWeight = 0;
		for(int i=0; i<powerupDescriptions.Length; i++) {
			if (powerupDescriptions[i].id != ingamePowerupId) {
				inkPickWeight += powerupDescriptions[i].pickWeight;
			}
		}
		for(int i=0; i<powerupDescriptions.Length; i++) {
			if (powerupDescriptions[i].id == ingamePowerupId) {
				powerupDescriptions[i].pickWeight += inkPickWeight - powerupDescriptions[i].defaultPickWeight;
				break;
			} 
		}
	}
}
