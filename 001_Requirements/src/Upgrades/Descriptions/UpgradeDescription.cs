/*
 * Parses upgrade definitions from XML. Each level element under an upgrade becomes an
 * UpgradeLevelDescription, numbered by its position. Each child element of a level becomes an
 * effect component chosen by its element name, and unknown names are dropped. Callers read a
 * level's effect by type through GetUpgradeComponent. FishPickupTypeUpgradeComponent resolves its
 * fish description from a stored id each time it is read.
 */
using System.Collections.Generic;
using System.Xml;

namespace Upgrades.Descriptions
{
	/// <summary>
	///  업그레이드 하나. 자식 &lt;level&gt; 요소마다 한 단계 (0부터)
	///  예) &lt;upgrade id="308" name="..."&gt;&lt;level cost="100"&gt;&lt;distance distance="300"/&gt;&lt;/level&gt;&lt;/upgrade&gt;
	/// </summary>
	public class UpgradeDescription : Description
	{
		public UpgradeLevelDescription[] levels;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			List<UpgradeLevelDescription> levelList = new List<UpgradeLevelDescription>();
			// GetElementsByTagName searches all descendants, not only direct children, so a level
			// element nested deeper also becomes a level.
			foreach (XmlNode childNode in element.GetElementsByTagName("level")) {
				UpgradeLevelDescription levelDescription = new UpgradeLevelDescription();
				// The index is set before parsing, so levels are numbered 0, 1, 2 in document
				// order and each one matches its slot in the levels array.
				levelDescription.level = levelList.Count;
				levelDescription.InitializeFromXml((XmlElement)childNode);
				levelList.Add(levelDescription);
			}
			// With no level elements, levels is an empty array rather than null.
			levels = levelList.ToArray();
		}
	}

	public class UpgradeLevelDescription : Description
	{
		public int level;
		private List<UpgradeComponent> components = new List<UpgradeComponent>();

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			SetPurchasableCost(ParseIntXmlAttribute(element, "cost"));
			// Walks only direct child nodes. Text and comment nodes are not XmlElement and yield
			// null, and element names that Create does not know also yield null; both are skipped.
			foreach (XmlNode childNode in element) {
				XmlElement childElement = childNode as XmlElement;
				UpgradeComponent component = childElement == null ? null : UpgradeComponent.Create(childElement.Name);
				if (component != null) {
					component.InitializeFromXml(childElement);
					components.Add(component);
				}
			}
		}

		/// <summary>
		/// Returns the first component, in XML order, that is a T or a subclass of it, or null if
		/// there is none; on the example level, asking for DistanceUpgradeComponent yields one with
		/// distance 300.
		/// </summary>
		public T GetUpgradeComponent<T>() where T : UpgradeComponent
		{
			foreach (UpgradeComponent component in components) {
				if (component is T) {
					return (T)component;
				}
			}
			return null;
		}
	}

	/// <summary>
	///  업그레이드 단계가 주는 효과 하나. 요소 이름으로 종류를 고른다
	/// </summary>
	public abstract class UpgradeComponent : Description
	{
		/// <summary>
		/// The match is exact and case-sensitive; any other name returns null.
		/// </summary>
		public static UpgradeComponent Create(string xmlName)
		{
			switch (xmlName) {
			case "duration": return new DurationUpgradeComponent();
			case "distance": return new DistanceUpgradeComponent();
			case "discount": return new DiscountUpgradeComponent();
			case "multiplyBonus": return new MultiplyBonusUpgradeComponent();
			case "multiPowerup": return new MultiPowerupUpgradeComponent();
			case "fishCrateCount": return new FishCrateCountUpgradeComponent();
			case "fishPickupType": return new FishPickupTypeUpgradeComponent();
			case "fishFromDestroyingObstacle": return new GetFishFromDestroyingObstableUpgradeComponent();
			}
			return null;
		}
	}

	public class DurationUpgradeComponent : UpgradeComponent
	{
		public float duration;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			duration = ParseFloatXmlAttribute(element, "duration");
		}
	}

	public class DistanceUpgradeComponent : UpgradeComponent
	{
		public float distance;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			distance = ParseFloatXmlAttribute(element, "distance");
		}
	}

	public class DiscountUpgradeComponent : UpgradeComponent
	{
		public float percentage;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			percentage = ParseFloatXmlAttribute(element, "percentage");
		}
	}

	// 1000 = 100%
	public class MultiplyBonusUpgradeComponent : UpgradeComponent
	{
		public int multiplePercent;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			// On that scale, a multiplePercent of 1500 stands for 150%.
			multiplePercent = ParseIntXmlAttribute(element, "multiplePercent");
		}
	}

	public class MultiPowerupUpgradeComponent : UpgradeComponent
	{
		public int powerupCount;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			powerupCount = ParseIntXmlAttribute(element, "powerupCount");
		}
	}

	public class FishCrateCountUpgradeComponent : UpgradeComponent
	{
		public int fishCount;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			fishCount = ParseIntXmlAttribute(element, "fishCount");
		}
	}

	public class GetFishFromDestroyingObstableUpgradeComponent : UpgradeComponent
	{
		public int fishReward;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			fishReward = ParseIntXmlAttribute(element, "fishReward");
		}
	}

	// 달린 거리가 distance 이상이면 chancePercent 확률로 그 물고기가 나온다
	public class FishPickupTypeUpgradeComponent : UpgradeComponent
	{
		public float distance;
		public float chancePercent;
		/// <summary>
		/// Only the id is kept; the fishPickupDescription property turns it into a description.
		/// </summary>
		private int fishPickupDescriptionId;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			distance = ParseFloatXmlAttribute(element, "distance");
			chancePercent = ParseFloatXmlAttribute(element, "chancePercent");
			fishPickupDescriptionId = ParseIntXmlAttribute(element, "fishPickupDescriptionId");
		}

		public FishPickupDescription fishPickupDescription {
			// The lookup runs on every read, and the result is null when the found description is
			// not a FishPickupDescription.
			get { return DescriptionDatabase.FindDescription(fishPickupDescriptionId) as FishPickupDescription; }
		}
	}
}
