/*
 * Holds when an item was collected in the current game or is owned by the local player. The item
 * is identified by itemDescriptionId, read from the XML itemId attribute. The check uses only that
 * id, never the cached description.
 */
using System.Xml;

namespace Requirements {
	public class OwnsItemInInventoryRequirement : Requirement {
        public int itemDescriptionId;
		public Description _itemDescription;

        public Description itemDescription {
			get {
                // An id of 0 or less skips the lookup and returns whatever the constructor stored.
                if ((itemDescriptionId > 0) && (_itemDescription == null)) {
                    _itemDescription = DescriptionDatabase.FindDescription(itemDescriptionId);
                }
                return _itemDescription;
            }
		}

        public OwnsItemInInventoryRequirement(Description itemDescription) {
			this._itemDescription = itemDescription;
		}

        public OwnsItemInInventoryRequirement() : base() {

        }

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
            itemDescriptionId = ParseIntXmlAttribute(element, "itemId", 0);
        }

        public override bool IsSatisfied(LevelContext levelContext) {
            return MainGame.instance.HasCollectedItem(itemDescriptionId) || MainController.instance.localPlayer.OwnsItem(itemDescriptionId);
        }
    }
}
