/*
 * Holds a powerup's shared configuration and creates its runtime component on the player.
 * CreateActivePowerup reuses an existing component of the subclass's type or adds one. It then
 * enables the component, assigns this description and the player, and calls Restart to start the
 * timed lifecycle. A linked upgrade description is resolved lazily by id, and zero duration marks
 * the powerup as permanent.
 */
using UnityEngine;

namespace Powerups
{    
    public abstract class PowerupDescription : Description
    {        
        public int level;
        public float duration;
        public string iconName;
        public string descriptionText;
				public bool availableInGame;        
        public string discount = string.Empty;
        public int defaultPickWeight = 100;
        public int pickWeight = 100;
        public ShopBoosterComponent shopBooster;

        public int linkedUpgradeDescriptionId;
        public Upgrades.Descriptions.UpgradeDescription _linkedUpgradeDescription;

        public int package_price;
        public int package_item_count;
        public string package_discount;

        public int price_type;
        public int package_price_type;
        
        public PowerupDescription(int id)
        {
            this.id = id;
            // Default limit of 99; subclasses can lower it, as the fish doubler does with 1.
            this.limitCount = 99;
        }

        public override string GetIconName()
        {
            return iconName;
        }

        /// <summary>
        /// Looked up on first read when the id is positive, then cached. With an id of 0 or below,
        /// it returns _linkedUpgradeDescription as it stands, which is null unless set directly.
        /// </summary>
        public Upgrades.Descriptions.UpgradeDescription linkedUpgradeDescription
        {
            get
            {
                if (linkedUpgradeDescriptionId > 0 && _linkedUpgradeDescription == null)
                {
                    _linkedUpgradeDescription = DescriptionDatabase.FindDescription<Upgrades.Descriptions.UpgradeDescription>(linkedUpgradeDescriptionId);
                }

                return _linkedUpgradeDescription;
            }
        }

        public GameObject CreateIconGameObject()
        {
            return GameObjectDatabase.instance.InstantiateGameObject(iconName);
        }

        /// <summary>
        /// Reusing an existing component means a second activation restarts the same instance
        /// instead of adding another. The description and player are assigned before Restart,
        /// because Restart and the timing code read them. Subclasses whose factory methods return
        /// null get null back.
        /// </summary>
        public ActivePowerup CreateActivePowerup(MonsterController playerController)
        {
            var activePowerup = GetActivePowerupComponent(playerController.gameObject);

            if (activePowerup == null)
            {
                activePowerup = AddActivePowerupComponent(playerController.gameObject);
            }

            if (activePowerup != null)
            {
                activePowerup.enabled = true;

                activePowerup.powerupDescription = this;
                activePowerup.playerController = playerController;
                activePowerup.Restart();
            }

            return activePowerup;                        
        }

        public abstract ActivePowerup AddActivePowerupComponent(GameObject gameObject);
        public abstract ActivePowerup GetActivePowerupComponent(GameObject gameObject);

        /// <summary>
        /// The base version applies nothing and returns false.
        /// </summary>
        public virtual bool TryToApplyPowerup(MonsterController playerController)
        {
            return false;
        }        

        public virtual bool IsPermanent()
        {
            // Exact comparison with 0: only a duration of exactly 0 counts as permanent.
            return duration == 0;
        }

        #region Shop Booster

        public bool IsShopBooster()
        {
            return shopBooster != null;
        }
        #endregion

        /// <summary>
        /// True exactly when a shopBooster component is set.
        /// </summary>
        public bool availableInShop
        {
            get { return IsShopBooster(); }
        }
    }
}
