/*
 * Promotion description read from XML, with a date window from attributes and the item id, display
 * strings and platform list from child elements; it also offers the date and platform checks used
 * to pick an eligible promotion.
 */
using System;
using System.Xml;

public class PromotionDescription : Description {

  public DateTime startDate;
  public DateTime endDate;
  public int itemId;
  public string title;
  public string text;
  public string imageUrl;
  public string buttonText;
  public string buttonUrl;
  public string[] platforms;

  public override void InitializeFromXml(XmlElement element) {
    base.InitializeFromXml(element);

    // A missing attribute yields DateTime.MinValue, and while endDate holds that value no time
    // passes the end check.
    this.startDate = ParseDateXmlAttribute(element, "startDate", new DateTime());
    this.endDate = ParseDateXmlAttribute(element, "endDate", new DateTime());

    this.itemId = ParseIntFromChildXmlElement(element, "itemId", 0);
    this.title = ParseStringFromChildXmlElement(element, "title", null);
    this.text = ParseStringFromChildXmlElement(element, "text", null);
    this.imageUrl = ParseStringFromChildXmlElement(element, "imageUrl", null);
    this.buttonText = ParseStringFromChildXmlElement(element, "buttonText", null);
    this.buttonUrl = ParseStringFromChildXmlElement(element, "buttonUrl", null);
    this.platforms = ParsePlatformStringsFromChildXmlElement(element, "platform");
  }

  public bool IsValidDate(DateTime dateTime) {
    // The window is half-open: a time equal to startDate passes, and a time equal to endDate
    // fails.
    DateTime utcNow = dateTime.ToUniversalTime();
    return utcNow >= startDate && utcNow < endDate;
  }

  public bool IsCurrentPlatformValid() {
    return RuntimePlatformUtils.MatchCurrentPlatform(platforms);
  }

}
