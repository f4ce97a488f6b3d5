/*
 * Replaces whatever value it receives with a fixed number read from the element's value attribute,
 * with 0 as the fallback.
 */
using System.Xml;

namespace Modifiers
{
	// <set value="..."/>: 값을 value 로 바꾼다
	public class SetModifier : ValueModifier
	{
		public float value;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			value = ParseFloatXmlAttribute(element, "value", 0f);
		}

		public override float Apply(float value, LevelContext levelContext)
		{
			return this.value;
		}
	}
}
