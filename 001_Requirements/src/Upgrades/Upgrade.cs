/*
 * Tracks how far one upgrade has been bought, as an index into its description's levels where -1
 * means none. Level lookups, progress and purchase checks all derive from that index. Component
 * lookups search back from it to the most recent level that defines a component.
 */
using System.IO;
using Upgrades.Descriptions;

namespace Upgrades
{
	public class Upgrade : Savable
	{
	
		public UpgradeDescription upgradeDescription;
	
		private int _level = -1;
	
		public Upgrade (UpgradeDescription upgradeDescription)
		{
			this.upgradeDescription = upgradeDescription;
		}
	
		public int level {
			set { this._level = value; }
			get { return _level; }
		}
	
		public UpgradeLevelDescription GetUpgradeLevelDescription ()
		{
			if (level >= 0) {
				return upgradeDescription.levels [level];
			}
			return null;
		}
	
		public bool IsFullyUpgraded ()
		{
			// With 3 levels, index 2 is fully upgraded; at -1 it counts as fully upgraded only if
			// there are no levels.
			return ((level + 1) >= upgradeDescription.levels.Length);
		}
	
		public float GetUpgradeProgress() {
			// At -1 this is 0; at index 1 of 3 levels it is 2/3.
			return (((float)level+1) / upgradeDescription.levels.Length);
		}
	
		public UpgradeLevelDescription GetNextUpgradeLevelDescription ()
		{
			int nextLevel = level + 1;
			if (nextLevel < upgradeDescription.levels.Length) {
				return upgradeDescription.levels [nextLevel];
			}
			return null;
		}
	
	
		public bool CanPurchaseNextUpgrade ()
		{
			bool canPurchase = false;
			UpgradeLevelDescription nextLevel = GetNextUpgradeLevelDescription ();
			if (nextLevel != null && DataManager.Inst.PlayerData.user_data.gold >= nextLevel.cost) {
				canPurchase = true;
			}
			return canPurchase;
		}
	
		public void PurchaseNextUpgrade ()
		{
			UpgradeLevelDescription nextLevel = GetNextUpgradeLevelDescription ();
			
			if (nextLevel != null) {
				DebugUtils.Log ("PurchaseNextUpgrade nextLevel.level :" +nextLevel.level);
				// Advances only when a next level exists; gold is checked by
				// CanPurchaseNextUpgrade, not here.
				level = level + 1;
			}
		}
	
		public float GetLatestDuration ()
		{
			DurationUpgradeComponent durationUpgradeComponent = GetLatestAppearingUpgradeComponent<DurationUpgradeComponent> ();
			if (durationUpgradeComponent != null) {
				return durationUpgradeComponent.duration;
			}
			return 0;
		}
		
		public T GetLatestAppearingUpgradeComponent<T> () where T : UpgradeComponent
		{
			// Searches back from the current index, so a component defined at level 1 still
			// applies at level 3 unless level 2 or 3 redefines it; at -1 the loop is skipped and
			// null is returned.
			for (int i = level; i >= 0; i--) {
				T upgradeComponent = upgradeDescription.levels [i].GetUpgradeComponent<T> ();
				if (upgradeComponent != null) {
					return upgradeComponent;
				}
			}
			return null;
		}
		
		#region ISavable implementation
	
		public void WriteSaveData (BinaryWriter writer)
		{
		}
	
		public void ReadSaveData (BinaryReader reader)
		{
		}
	
		#endregion
	}
}
