/*
 * Shop rocket booster registered as item 1009: 1000 meters, default cost 1000.
 */
using UnityEngine;

namespace Powerups
{
	public class RocketBooster3PowerupDescription : RocketBoosterPowerupDescription {
		public  RocketBooster3PowerupDescription (int id) : base(id, "PowerupRocket1000Name", "Shop_img_item_rocket", 1000, 1000)
		{}
	}
}
