/*
 * Shop rocket booster that flies 500 meters and costs 500.
 */
using UnityEngine;

namespace Powerups
{
	public class RocketBooster2PowerupDescription : RocketBoosterPowerupDescription {
		public  RocketBooster2PowerupDescription (int id) : base(id, "PowerupRocket500Name", "rocketbooster2", 500, 500)
		{}
	}
}
