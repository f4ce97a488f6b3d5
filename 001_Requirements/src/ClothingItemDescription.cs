using System.Xml;

/// <summary>
///  펭귄 옷 하나. penguinId 의 펭귄만 입는다. partNames 는 켜고 끄는 몸 부위 오브젝트 이름
///  예) &lt;clothingItem id="5001" name="..." penguinId="2001" iconName="..." cost="300"&gt;&lt;part&gt;hat_01&lt;/part&gt;&lt;/clothingItem&gt;
///  cost 가 0 인 옷은 처음부터 가진다 (ClothingItemDatabase.EnsureDefaultItems)
/// </summary>
public class ClothingItemDescription : Description
{
	public int penguinId;
	public string iconName;
	public string[] partNames;

	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);
		penguinId = ParseIntXmlAttribute(element, "penguinId");
		iconName = ParseStringXmlAttribute(element, "iconName");
		partNames = ParseStringsFromChildXmlElement(element, "part");
		SetPurchasableCost(ParseIntXmlAttribute(element, "cost"));
	}
}
