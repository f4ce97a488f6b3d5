/*
 * Looks up an upgrade description by id in the shared description database.
 */
using Upgrades.Descriptions;

namespace Upgrades
{
	public static class UpgradeDatabase
	{
		public static UpgradeDescription FindUpgradeDescription(int id)
		{
			return DescriptionDatabase.FindDescription<UpgradeDescription>(id);
		}
	}
}
