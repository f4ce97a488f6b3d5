/*
 * Looks up clothing descriptions in two ways. One filters all registered clothing by penguinId.
 * The other grants every free (cost 0) item the local player does not own yet, so repeated calls
 * never add an item twice.
 */
using System.Collections.Generic;

public static class ClothingItemDatabase
{
	public static List<ClothingItemDescription> GetClothingItemDescriptionsForPenguin(int penguinId)
	{
		return DescriptionDatabase.FindDescriptions<ClothingItemDescription>().FindAll(description => description.penguinId == penguinId);
	}

	// 값이 0 인 옷(기본 옷)은 모든 플레이어가 가진다. 나중에 더해진 기본 옷도 채운다
	public static void EnsureDefaultItems(LocalPlayer localPlayer)
	{
		foreach (ClothingItemDescription description in DescriptionDatabase.FindDescriptions<ClothingItemDescription>()) {
			if (description.cost == 0 && !localPlayer.OwnsItem(description)) {
				localPlayer.AddItem(description.CreateItem());
			}
		}
	}
}
