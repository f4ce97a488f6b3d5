/*
 * Holds the shop text that describes what a booster does.
 */
namespace Powerups
{
	public class ShopBoosterComponent
	{
		public string description;

		public ShopBoosterComponent (string description)
		{
			this.description = description;
		}
	}
}
