using System.Xml;

/// <summary>
///  번역 문자열: &lt;localization name="키" text="문장"/&gt; (text 속성이 없으면 요소의 내용)
/// </summary>
public class LocalizationDescription : Description
{
	public string text;

	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);
		text = ParseStringXmlAttribute(element, "text", element.InnerText);
	}
}
