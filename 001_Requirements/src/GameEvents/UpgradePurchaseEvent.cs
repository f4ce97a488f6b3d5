/*
 * Event carrying the purchased upgrade. Dispatch creates and sends it only when listeners for this
 * type exist.
 */
using Upgrades;

namespace GameEvents {
	public class UpgradePurchaseEvent : GameEvent
	{
		public Upgrade upgrade;

		public UpgradePurchaseEvent (Upgrade upgrade)
		{
			this.upgrade = upgrade;
		}

		public static void Dispatch (EventDispatcher dispatcher, Upgrade upgrade)
		{
			if (dispatcher.HasEventListeners<UpgradePurchaseEvent>()) {
				dispatcher.DispatchEvent<UpgradePurchaseEvent> (new UpgradePurchaseEvent (upgrade));
			}
		}
	}
}
