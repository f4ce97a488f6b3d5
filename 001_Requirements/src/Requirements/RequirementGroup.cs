/*
 * Combines child requirements into one rule with And or Or logic, and builds that tree from XML.
 * Each child element's name selects a Requirement subclass through XmlToTypeMappings. Groups can
 * nest, and IsSatisfied and ContainsRequirement recurse through them, so a whole rule set answers
 * as one requirement.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Requirements {
	public class RequirementGroup : Requirement {
		private List<Requirement> requirements;
		public RequirementGroupType type;

		public RequirementGroup(List<Requirement> requirements, RequirementGroupType type) {
			this.requirements = requirements;
			this.type = type;
			if (requirements == null)
				this.requirements = new List<Requirement>();
		}

        public RequirementGroup() : this(null, RequirementGroupType.And) {

        }

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			type = ParseRequirementGroupTypeXmlAttribute(element, "type", type);

			// Comments and text nodes are skipped. An element with no Requirement mapping raises
			// an assertion and is left out.
			foreach (XmlNode child in element) {
				XmlElement childElement = child as XmlElement;
				if (childElement != null) {
					Requirement requirement = XmlToTypeMappings.CreateInstanceFromXmlName(childElement.Name) as Requirement;
					if (requirement != null) {
						requirement.InitializeFromXml(childElement);
						requirements.Add(requirement);
					} else {
						DebugUtils.AssertFail("Xml element " + childElement + " does not have a mapping to a RequirementDescription in code.");
					}
				}
			}
		}

		public void AddRequirement(Requirement requirement) {
			requirements.Add(requirement);
		}

		/// <summary>
		/// Only the children are checked, so the group's own type never matches. Nested groups are
		/// searched recursively.
		/// </summary>
		public override bool ContainsRequirement(Type requirementType) {
			foreach (Requirement requirement in requirements) {
				if (requirement.ContainsRequirement(requirementType))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Both modes stop at the first child that decides the result. An empty And group passes,
		/// an empty Or group fails, and any other group type passes.
		/// </summary>
		public override bool IsSatisfied(LevelContext levelContext) {
			if (type == RequirementGroupType.And) {
				foreach (Requirement requirement in requirements) {
					if (!requirement.IsSatisfied(levelContext))
						return false;
				}
				return true;
			} else if (type == RequirementGroupType.Or) {
				foreach (Requirement requirement in requirements) {
					if (requirement.IsSatisfied(levelContext))
						return true;
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Case-insensitive: "OR" or "or" gives Or. Any other value, or a missing attribute, gives
		/// the default.
		/// </summary>
		public RequirementGroupType ParseRequirementGroupTypeXmlAttribute(XmlElement element, string attributeName, RequirementGroupType defaultGroupType = RequirementGroupType.And) {
			if (element.HasAttribute(attributeName)) {
				var value = element.GetAttribute(attributeName).ToLower();
				if (value == "or")
					return RequirementGroupType.Or;
			}
			return defaultGroupType;
		}
	}
}
