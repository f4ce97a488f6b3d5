/*
 * Shop rocket booster that flies 300 meters and costs 300.
 */
using UnityEngine;

namespace Powerups
{
	public class RocketBooster1PowerupDescription : RocketBoosterPowerupDescription {
		public  RocketBooster1PowerupDescription (int id) : base(id, "PowerupRocket300Name", "rocketbooster1", 300, 300)
		{}
	}
}
