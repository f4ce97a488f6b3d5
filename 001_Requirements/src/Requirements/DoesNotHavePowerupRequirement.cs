/*
 * Negates HasPowerupRequirement on the same powerup attribute, so it holds exactly when that
 * powerup is inactive.
 */
using UnityEngine;
using System;

namespace Requirements {
	public class DoesNotHavePowerupRequirement : HasPowerupRequirement {
		public DoesNotHavePowerupRequirement(Type powerupType) : base(powerupType) {

		}

        public DoesNotHavePowerupRequirement() : base() {

        }

		public override bool IsSatisfied(LevelContext levelContext) {
			return !base.IsSatisfied(levelContext);
		}
	}
}
