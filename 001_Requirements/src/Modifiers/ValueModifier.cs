/*
 * Base for rules that turn a float into a new float within a level context; an optional
 * requirements child element gates the rule, and each subclass supplies Apply.
 */
using System.Xml;
using Requirements;

namespace Modifiers
{
	/// <summary>
	///  조건(requirements)이 맞으면 값을 바꾸는 규칙 (트랙 구간 가중치 등)
	/// </summary>
	public abstract class ValueModifier : Description
	{
		public RequirementGroup requirements;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			requirements = ParseRequirementGroupFromChildXmlElement(element, "requirements");
		}

		public bool IsRequirementSatisfied(LevelContext levelContext)
		{
			// A null requirement group counts as satisfied.
			return requirements == null || requirements.IsSatisfied(levelContext);
		}

		public abstract float Apply(float value, LevelContext levelContext);
	}
}
