/*
 * Holds while the player controller reports an active powerup of a runtime type, taken from the
 * constructor or the XML powerup attribute.
 */
using UnityEngine;
using System;
using System.Xml;

namespace Requirements {
	public class HasPowerupRequirement : Requirement {
		private Type powerupType;

		public HasPowerupRequirement(Type powerupType) {
			this.powerupType = powerupType;
		}
		public HasPowerupRequirement() : base() {
			
		}

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);

			string powerup = ParseStringXmlAttribute(element, "powerup");
			// Type.GetType returns null for a name it cannot find.
			this.powerupType = Type.GetType(powerup);
		}
		
		public override bool IsSatisfied(LevelContext levelContext) {
			return levelContext.GetPlayerController().HasActivePowerupType(powerupType);
		}

		
	}
}
