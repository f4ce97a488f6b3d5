/*
 * Base for fish pickup types. It finds the fish upgrade by id and turns the player's level in it,
 * together with the distance travelled, into a pickup's appearance chance. Subclasses set the id,
 * prefab names and fish count.
 */
using Upgrades;

public abstract class FishPickupDescription : Description
{

	public string prefabName;
	public string flyconPrefabName = string.Empty;

	public int fishUpgradeDescriptionId = 3001;
	public Upgrades.Descriptions.UpgradeDescription _fishUpgradeDescription;
	public int fishCount;
	
	public Upgrades.Descriptions.UpgradeDescription fishUpgradeDescription
	{
		get
		{
			// Looked up by fishUpgradeDescriptionId and cached; a failed lookup leaves it null, so
			// the lookup is repeated on the next access.
			if (_fishUpgradeDescription == null)
			{
				_fishUpgradeDescription = UpgradeDatabase.FindUpgradeDescription (fishUpgradeDescriptionId);
			}
			
			return _fishUpgradeDescription;
		}
	}

	public virtual float GetAppearPercentage (LevelContext levelContext)
	{
		var fish = levelContext.GetLocalPlayer ().GetUpgrade (fishUpgradeDescription);
		
		var fishPickupTypeUpgradeComponent =
			GetLatestMatchingFishPickupTypeUpgradeComponent (fish.level);
		
		// The chance stays 0 until a matching component exists and its distance has been reached.
		if (fishPickupTypeUpgradeComponent != null && levelContext.distanceTravelled >= fishPickupTypeUpgradeComponent.distance)
		{
			 return fishPickupTypeUpgradeComponent.chancePercent;
		}
		
		return 0;
	}
	
	public Upgrades.Descriptions.FishPickupTypeUpgradeComponent GetLatestMatchingFishPickupTypeUpgradeComponent (int level)
	{
		
		// Walks down from the given level to 0 and returns the nearest level whose pickup-type
		// component points at this description. For example, level 4 with matches at levels 1 and
		// 3 yields level 3's component.
		for (int i = level; i >= 0; i--)
		{
			var fishPickupTypeUpgradeComponent = fishUpgradeDescription.levels [i]
				.GetUpgradeComponent<Upgrades.Descriptions.FishPickupTypeUpgradeComponent> ();
			
			if (fishPickupTypeUpgradeComponent != null && fishPickupTypeUpgradeComponent.fishPickupDescription == this)
			{
				return fishPickupTypeUpgradeComponent;
			}
		}
		
		return null;
	}
}
