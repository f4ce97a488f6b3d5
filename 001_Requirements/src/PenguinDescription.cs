/*
 * Shop and display data for one playable penguin, with an optional yearly shop window and a lazily
 * built unlock requirement. SetupPenguinParts leaves at most one in-use clothing item visible on a
 * penguin object and hides the rest.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Requirements;

public class PenguinDescription : Description
{

	public string selectionPenguinName;
	public string ingamePenguinName;
	public string iconName;
	public ShopPaymentType PaymentType =ShopPaymentType.None;

	public bool hideInShop;
	public bool isDefault;

	/// <summary>
	/// Subclasses set these for a yearly sale window. A duration of 0 means the penguin is not
	/// time-limited.
	/// </summary>
	protected int shopAvailableMonth;
	protected int shopAvailableDay;
	protected int shopAvailableDurationDays;

	public string unlockFeedMessage;
	public string unlockFeedCaption;
	public string unlockFeedLinkText;
	public string unlockFeedLinkUrl;
	public string unlockFeedImageLinkUrl;

	private Requirement _unlockRequirement = null;

	public string abillityText;
	public string abillityIconName;
	public PenguinDescription (int id) : base ()
	{
		this.id = id;
		limitCount = 1;
	}



	public DateTime GetShopAvailableDate(DateTime now)
	{
		return GetShopAvailableDateFromExpireDate(GetShopExpireDate(now));
	}

	public DateTime GetShopAvailableDateFromExpireDate(DateTime expireDate)
	{
		return expireDate.AddDays(-shopAvailableDurationDays);
	}


	public DateTime GetShopExpireDate(DateTime now)
	{
		// Starts from the end of last year's window and steps forward a year at a time until the
		// end lies after now. For example, a 31-day window opening month 10 day 1 ends 31 days
		// later, in the first year where that end is after now. Month and day default to 0, which
		// makes the DateTime constructor throw.
		DateTime expireDate = new DateTime(now.Year - 1, shopAvailableMonth, shopAvailableDay).AddDays(shopAvailableDurationDays);
		while(now >= expireDate)
		{
			//Must be next years.
			expireDate = expireDate.AddYears(1);
		}
		return expireDate;
	}

	public void SetupPenguinParts (GameObject penguin, bool isdefault = false)
	{

		PenguinParts.HideAllExtraParts (penguin);
		var partDescriptions = ClothingItemDatabase.GetClothingItemDescriptionsForPenguin (id);

		var usedPartsDescription = new List<ClothingItemDescription> ();

		bool foundSingleExclusivePart = false;
		

		if (!isdefault)
		{
			foreach (var partDescription in partDescriptions)
			{
				// The first in-use item is kept. Any later in-use item is hidden and removed from
				// the player's used items, so at most one stays equipped.
				if (MainController.instance.localPlayer.IsItemUsed (partDescription))
				{
					if (!foundSingleExclusivePart)
					{
						usedPartsDescription.Add (partDescription);
						foundSingleExclusivePart = true;
					} else
					{
						PenguinParts.SetPartsVisible (penguin, partDescription.partNames, false);
						MainController.instance.localPlayer.RemoveUsedItem (partDescription);
					}
				}
				else
				{
					PenguinParts.SetPartsVisible (penguin, partDescription.partNames, false);
				}
			}
		}
		else
		{
			// The default look hides every clothing part and shows none.
			foreach (var partDescription in partDescriptions)
			{
				PenguinParts.SetPartsVisible (penguin, partDescription.partNames, false);
			}
		}


		// Showing only after all hiding keeps the kept item visible even if another item hid a
		// part with the same name.
		foreach (var part in usedPartsDescription)
		{
			PenguinParts.SetPartsVisible (penguin, part.partNames, true);
		}
	}

	public Requirement unlockRequirement
	{
		get
		{
			// A null result is not cached, so CreateUnlockRequirement runs again on the next
			// access.
			if (_unlockRequirement == null)
			{
				_unlockRequirement = CreateUnlockRequirement ();
			}

			return _unlockRequirement;
		}
	}

	public bool RequiresUnlock ()
	{
		return IsPurchasable () || unlockRequirement != null;
	}
	protected virtual Requirement CreateUnlockRequirement ()
	{
		if (IsPurchasable ())
		{
			return new OwnsItemInInventoryRequirement (this);
		}

		return null;
	}

	public bool ContainsRequirement<T> () where T:Requirement
	{
		// Throws if unlockRequirement is null.
		return unlockRequirement.ContainsRequirement (typeof(T));
	}

	public bool AvailableInShop()
	{
		// Penguins that are not time-limited are always available. Others are available from the
		// window's opening day up to, but not including, its expiry.
		if(IsTimeLimited())
		{
			var now = DateTime.Now;
			DateTime expireDate = GetShopExpireDate(now);
			if(now >= expireDate || now < GetShopAvailableDateFromExpireDate(expireDate))
			{
				return false;
			}
		}

		return true;

	}

	public bool IsTimeLimited()
	{
		return shopAvailableDurationDays > 0;
	}
}
