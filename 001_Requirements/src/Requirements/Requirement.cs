/*
 * Base of all level rules. ContainsRequirement matches the exact runtime type, so a subclass never
 * matches its parent.
 */
using System;

namespace Requirements {
	public abstract class Requirement : Description {
		public abstract bool IsSatisfied(LevelContext levelContext);

        public Requirement() : base() {

        }

		public virtual bool ContainsRequirement(Type requirementType) {
			return base.GetType().Equals(requirementType);
		}
	}
}
