/*
 * Reads the repeated gameObjectName child elements into names, which are both handed to the
 * created section and reported as its prefab names.
 */
using System.Xml;

namespace TrackSections
{
	public class GameObjectSectionDescription : TrackSectionDescription
	{
		protected string[] names;

		public GameObjectSectionDescription ()
		{
		}

		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
			names = ParseStringsFromChildXmlElement(element, "gameObjectName");
		}


		public override TrackSection CreateTrackSection ()
		{
			return new GameObjectSection (this, names);
		}

		public override string[] GetGameObjectPrefabNames ()
		{
			return names;
		}
	}
}
