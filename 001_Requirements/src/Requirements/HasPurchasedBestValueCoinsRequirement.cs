/*
 * Holds once the persisted purchasedBestValueCoins flag is true. A missing flag counts as false,
 * and the level context is ignored.
 */
using UnityEngine;

namespace Requirements {
    public class HasPurchasedBestValueCoinsRequirement : Requirement {

        public HasPurchasedBestValueCoinsRequirement() {

        }
        public override bool IsSatisfied(LevelContext levelContext) {
            if (Prefs.GetBool("purchasedBestValueCoins", false)) {
                return true;
            }
            return false;
        }
    }
}
