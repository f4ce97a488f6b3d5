/*
 * Reward description that adds a coin count read from the child element coins, with 0 as the
 * default.
 */
using UnityEngine;
using System.Xml;

public class DailyRewardDescription : Description
{
	public int coins;
	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);
		coins = ParseIntFromChildXmlElement(element, "coins", 0);
	}
}
