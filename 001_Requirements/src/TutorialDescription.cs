/*
 * Reads a tutorial entry: its text from a description child element, an optional iconName
 * attribute (null if absent) and the trackSectionId attribute (0 if absent).
 */
using System.Xml;

public class TutorialDescription : Description
{
	public int trackSectionId;
	public string iconName;
	public string descriptionText;
	
	public TutorialDescription () : base ()
	{
	}
	
	public override void InitializeFromXml (XmlElement element)
	{
		base.InitializeFromXml (element);
		descriptionText = ParseStringFromChildXmlElement(element,"description");
		iconName = ParseStringXmlAttribute(element,"iconName",null);
		trackSectionId = ParseIntXmlAttribute(element,"trackSectionId",0);
	}
}
