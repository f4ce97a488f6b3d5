/*
 * Negates OwnsItemInInventoryRequirement: it holds only when the item is neither collected this
 * game nor owned.
 */
namespace Requirements {
	public class NotOwnsItemInInventoryRequirement : OwnsItemInInventoryRequirement {
		public NotOwnsItemInInventoryRequirement(Description itemDescription) : base(itemDescription) {

		}
        public NotOwnsItemInInventoryRequirement() : base() {

        }
        public override bool IsSatisfied(LevelContext levelContext) {
			return !base.IsSatisfied(levelContext);
		}
	}
}
