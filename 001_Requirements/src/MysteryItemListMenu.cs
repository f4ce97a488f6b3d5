/*
 * Sells a mystery box for fish or tokens, then plays a reveal animation for the item the server
 * picked. Awake caches child widgets, and OnEnable fills the slot grid and both prices from
 * DataManager's shop and setup data. A buy click checks the balance, then either shows a shortfall
 * popup or sends BuyMystery. On success, BuyMysteryCallback starts an iTween roulette that cycles
 * the slot icons twice, then opens the box, spawns particles and hands the item to the parent
 * panel's mysteryBoxMenu. The isBuying flag and uiController.isLoading span this whole chain and
 * are cleared at its different exits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Item;
using Powerups;

public class MysteryItemListMenu : MonoBehaviour {

    /// <summary>
    /// Handed to the fish shop popup, only when non-null, after the player agrees to top up.
    /// </summary>
    private FishShopPopup.FishShopDelegate m_FishBuyCallBack;
    private SnowShopPopup.SnowShopDelegate m_SnowBuyCallBack;

    public GameObject MysteryBoxObj;

    /// <summary>
    /// Slot widgets of the prize grid; slot i shows setup_data.mysteryItem[i], so that list needs
    /// at least as many entries as this array.
    /// </summary>
    public MysteryProduct[] MysteryItems;

    /// <summary>
    /// ItemsObj is set in the inspector; the three hidden widget references are filled from its
    /// children by InitUIObject.
    /// </summary>
    [System.Serializable]
    public class MysteryProduct
    {
        public GameObject ItemsObj;

        [HideInInspector]
        public UILabel cashCount;

        [HideInInspector]
        public UILabel itemCount;

        [HideInInspector]
        public UISlicedSprite itemSprite;
    }


	public GameObject BuyButtonObjByFish;
	public GameObject BuyButtonObjByToken;
	public PowerupShopPanel parentShopPanel;

    public MenuBase menuBase;
    private UILabel itemFishCost;
    private UILabel itemTokenCost;
    public GameObject[] hideObjectGroup;

    //ani
    public GameObject boxObject;
    public UISlicedSprite img_box;
    public GameObject img_box_cap;
    public UISprite  img_item;
    public UILabel item_count;
    public UILabel item_res_count;
    /// <summary>
    /// Particle effect spawned when the box opens and destroyed once the result menu has closed.
    /// </summary>
    private GameObject fxGo;

    /// <summary>
    /// Set at the start of a purchase so repeated clicks are ignored; cleared on a token shortfall,
    /// when the fish confirm is answered, at the end of the server callback, in openMysteryBox and
    /// in ProcessServerError.
    /// </summary>
    private bool isBuying = false;
    /// <summary>
    /// Server result kept from the callback until the animation finishes; AnimateMix2End and
    /// OnColorToComplete read its first picked item.
    /// </summary>
    private BuyMysteryCBData CurPickItemData;

    /// <summary>
    /// Created once from description 4001 on the first opening and reused after that.
    /// </summary>
    private Item.BaseItem mysteryBoxItem = null;

    void Awake()
    {
        InitUIObject();
    }

    public void OnEnable()
    {
        // Prices and slot contents are re-read each time the menu is shown, so they follow the
        // latest shop data.
        SetUIObject();
        // Input is held as loading for 0.25 s after enabling; EnableDelay then releases it.
        menuBase.uiController.isLoading = true;
        StartCoroutine(EnableDelay(0.25f));
    }

    IEnumerator EnableDelay(float delay)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        menuBase.uiController.isLoading = false;
    }

    public void Show(bool show)
    {
        // Showing resets the box to its closed look and clears the count labels left by a previous
        // reveal; hiding only toggles the group.
        if (show)
        {
            img_box.spriteName = "Shop_img_box_close";
            img_box_cap.SetActive(false);
            item_count.text = string.Empty;
            item_res_count.text = string.Empty;
            img_box.MakePixelPerfect();
        }

        for (int i = 0; i < hideObjectGroup.Length; ++i)
        {
            hideObjectGroup[i].SetActive(show);
        }
    }

    IEnumerator delaybacktoMenu(float delay)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        menuBase.BackToPreviousMenu();
    }

    /// <summary>
    /// Returns through a coroutine, so the menu change happens a moment later instead of inside the
    /// current call.
    /// </summary>
    public void BacktoMenu()
    {
        StartCoroutine(delaybacktoMenu(.01f));
    }

    public void InitUIObject()
    {
        // Each ItemsObj must have children named CashCount, ItemCount and ItemIcon with these
        // components, or the lookup throws.
        for (int i = 0; i < MysteryItems.Length; ++i)
        {
            MysteryItems[i].cashCount = MysteryItems[i].ItemsObj.transform.FindChild("CashCount").GetComponent<UILabel>();
            MysteryItems[i].itemCount = MysteryItems[i].ItemsObj.transform.FindChild("ItemCount").GetComponent<UILabel>();
            MysteryItems[i].itemSprite = MysteryItems[i].ItemsObj.transform.FindChild("ItemIcon").GetComponent<UISlicedSprite>();
        }

        // Both buttons share one handler, which tells them apart by the clicked object.
        UIEventListener.Get(BuyButtonObjByFish).onClick += BuyMysteryBox;
        UIEventListener.Get(BuyButtonObjByToken).onClick += BuyMysteryBox;

        itemFishCost = BuyButtonObjByFish.transform.FindChild("Cost").GetComponent<UILabel>();
        itemTokenCost = BuyButtonObjByToken.transform.FindChild("Cost").GetComponent<UILabel>();

    }

    private void BuyMysteryBox(GameObject go)
    {
        int BuyCost = 0;
        int CurrentCost = 0;
        ShopPaymentType paymentype = ShopPaymentType.None;

        // Ignores a second purchase while one is still in flight.
        if (isBuying)
		    return;

	    isBuying = true;

        if (go == BuyButtonObjByFish)
        {
            CurrentCost = DataManager.Inst.PlayerData.user_data.gold;

            // Looks for the entry with item_id 8000 and the fish price type; if several match, the
            // last one's price is used.
            for (int i = 0; i < DataManager.Inst.PlayerData.shop_info.sItemMysteryBox.Length; ++i)
            {
                if (DataManager.Inst.PlayerData.shop_info.sItemMysteryBox[i].item_id == 8000
                    && DataManager.Inst.PlayerData.shop_info.sItemMysteryBox[i].price_type == (int)ShopPaymentType.Fish)
                {
                    paymentype = ShopPaymentType.Fish;
                    BuyCost = DataManager.Inst.PlayerData.shop_info.sItemMysteryBox[i].price;
                }
            }
        }
        else if (go == BuyButtonObjByToken)
        {
            CurrentCost = DataManager.Inst.PlayerData.user_data.token;
            for (int i = 0; i < DataManager.Inst.PlayerData.shop_info.sItemMysteryBox.Length; ++i)
            {
                if (DataManager.Inst.PlayerData.shop_info.sItemMysteryBox[i].item_id == 8000
                    && DataManager.Inst.PlayerData.shop_info.sItemMysteryBox[i].price_type == (int)ShopPaymentType.Token)
                {
                    paymentype = ShopPaymentType.Token;
                    BuyCost = DataManager.Inst.PlayerData.shop_info.sItemMysteryBox[i].price;
                }
            }
        }

	    // Example: 300 gold against a price of 500 shows the fish confirm popup, while 500 or more
	    // sends the request.
	    if( CurrentCost < BuyCost )
	    {
            if (paymentype == ShopPaymentType.Fish)
            {
                ConfirmPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
                gp.SetMessageText("물고기가 부족합니다.\n충전하시겠어요?");
                gp.SetDelegate(ConfirmBuyFishDele);
            }
            else if (paymentype == ShopPaymentType.Token)
            {
                // A token shortfall only alerts, so isBuying is released here; the fish branch
                // releases it when the confirm is answered.
                AlertPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
                gp.SetMessageText("펭귄알이 부족합니다. \n게임 플레이를 통해 모아보세요.");
                isBuying = false;
            }
	    }
	    else
	    {
            // On success isLoading stays true until openMysteryBox finishes, keeping the menu
            // locked through the whole animation.
            Global.Inst.LoadingUI.Show(true);
            menuBase.uiController.isLoading = true;
		    Global.Inst.NetworkMgr.BuyMystery(DataManager.Inst.PlayerData.ID, 8000, (int)paymentype, BuyCost, BuyMysteryCallback );
        }
	}

    /// <summary>
    /// Final stage of the reveal: spawns the particle prefab at local z -100 under MysteryBoxObj on
    /// this menu's layer, puts the shaking box back at rest and starts openMysteryBox with the
    /// first picked item's name.
    /// </summary>
    void OnColorToComplete() 
    {
        fxGo = Utils.GameObjectUtils.InstantiateGameObject(Resources.Load("ParticlePrefabs/pickupmystery_particles") as GameObject, MysteryBoxObj.transform);
        fxGo.layer = gameObject.layer;
        fxGo.transform.localPosition = new Vector3(0, 0, -100.0f);
        // Rewinding the clip before Stop and resetting scale and rotation leaves the box in its
        // unshaken pose.
        boxObject.animation["mysteryboxshake"].time = 0;
        boxObject.animation.Stop();
        boxObject.transform.localScale = Vector3.one;
        boxObject.transform.localRotation = Quaternion.identity;

        StartCoroutine(openMysteryBox(0.01f, CurPickItemData.pickItems[0].item_name));
	}

    public void ConfirmBuyFishDele(bool isYes)
    {
        if (isYes)
        {
            FishShopPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.FishShop) as FishShopPopup;

            if (m_FishBuyCallBack != null)
            {
                gp.SetDelegate(m_FishBuyCallBack);
            }
        }
        isBuying = false;
    }

    /// <summary>
    /// On yes, opens the snow shop and also leaves this menu.
    /// </summary>
    public void ConfirmBuySnowDele(bool isYes)
    {
        if (isYes)
        {
            SnowShopPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.SnowShop) as SnowShopPopup;

            if (m_SnowBuyCallBack != null)
            {
                gp.SetDelegate(m_SnowBuyCallBack);
            }
            menuBase.BackToPreviousMenu();
        }
        isBuying = false;
    }

    private void BuyMysteryCallback(BuyMysteryCBData cbData)
    {
        // Every outcome hides the loading overlay and releases isBuying; only failures clear
        // isLoading here.
        Global.Inst.LoadingUI.Show(false);

        if (cbData.Result.Code == 0)
        {
            // Only the first picked item is used for the reveal and the result menu.
            pickedItemid = cbData.pickItems[0].item_id;

            parentShopPanel.RefreshPowerupButton();

            CurPickItemData = cbData;
            Show(false);
            // Starts the roulette over every slot index up to MysteryItems.Length.
            SetIndex(MysteryItems.Length);
        }
        else
        {
            // 209 offers the fish shop and 208 the snow shop, each with the server's message; 226
            // only alerts; any other code goes to ProcessServerError, which also leaves the menu.
            if (cbData.Result.Code == 209)
            {
                ConfirmPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
                gp.SetMessageText(cbData.Result.Message);
                gp.SetDelegate(ConfirmBuyFishDele);
            }
            else if (cbData.Result.Code == 208)
            {
                ConfirmPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
                gp.SetMessageText(cbData.Result.Message);
                gp.SetDelegate(ConfirmBuySnowDele);
            }
            else if (cbData.Result.Code == 226)
            {
                AlertPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
                gp.SetMessageText(cbData.Result.Message);
            }
            else
            {
                ProcessServerError(cbData.Result.Message);
            }
            menuBase.uiController.isLoading = false;
        }
        isBuying = false;
        Global.Inst.LoadingUI.Show(false);
    }

    private int visibleIndex = 0; //Visible index
    private int currentIndex = 0;

    [SerializeField]
    public AudioClip shakeSfx;

    /// <summary>
    /// Shows the roulette icon, loops the box shake animation and starts the first 1.75 s pass from
    /// index 0 to i.
    /// </summary>
    private void SetIndex(int i)
    {
        img_item.gameObject.SetActive(true);
        visibleIndex = 0;
        currentIndex = i;

        boxObject.animation.wrapMode = WrapMode.Loop;
        boxObject.animation.Play();
        AnimateItemIndex(1.75f);
    }

    void AnimateItemIndex(float duration)
    {
        if (shakeSfx != null)
        {
            NGUITools.PlaySound(shakeSfx);
        }

        // iTween calls ChangeVisibleScore with the interpolated value on each update and
        // AnimateMix1End when the pass is done.
        iTween.ValueTo(gameObject, iTween.Hash("from", visibleIndex, "to", currentIndex, "onupdate", "ChangeVisibleScore",
            "time", duration, "onComplete", "AnimateMix1End", "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Second, shorter pass of 1 s over the same range, ending in AnimateMix2End.
    /// </summary>
    void AnimateMix1End()
    {
        if (shakeSfx != null)
        {
            NGUITools.PlaySound(shakeSfx);
        }

        visibleIndex = 0;
        currentIndex = MysteryItems.Length;

        iTween.ValueTo(gameObject, iTween.Hash("from", visibleIndex, "to", currentIndex, "onupdate", "ChangeVisibleScore",
            "time", 1.0f, "onComplete", "AnimateMix2End", "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Ends the roulette: hides the cycling icon, shows the box cap and writes the amount won.
    /// </summary>
    void AnimateMix2End()
    {
        img_item.gameObject.SetActive(false);
        item_count.text = string.Empty;

        img_box_cap.SetActive(true);

        // Items with ids strictly between 1000 and 2000 show no amount; for any other id the count
        // is shown, e.g. id 3 with count 100 shows "100".
        if (CurPickItemData.pickItems[0].item_id > 1000 && CurPickItemData.pickItems[0].item_id < 2000)
        {
            item_res_count.text = string.Empty;
        }
        else
        {
            item_res_count.text = CurPickItemData.pickItems[0].item_count.ToString();
        }

        OnColorToComplete();
    }

    /// <summary>
    /// Called by iTween; with 6 slots, values 0 to 5 show that slot's icon at 80% alpha with its
    /// count, while 6 falls to the reset branch.
    /// </summary>
    void ChangeVisibleScore(int i)
    {
        if (i < MysteryItems.Length)
        {
            visibleIndex = i;
            img_item.spriteName = MysteryItems[visibleIndex].itemSprite.spriteName;
            img_item.MakePixelPerfect();
            img_item.color = new Color(1f, 1f, 1f, 0.8f);

            // Same id rule as the result label: ids 1001 to 1999 hide the count.
            if (DataManager.Inst.PlayerData.setup_data.mysteryItem[visibleIndex].item_id > 1000 && DataManager.Inst.PlayerData.setup_data.mysteryItem[visibleIndex].item_id < 2000)
            {
                item_count.text = string.Empty;
            }
            else
            {
                item_count.text = DataManager.Inst.PlayerData.setup_data.mysteryItem[visibleIndex].item_count.ToString();
            }
        }
        else
        {
            visibleIndex = 0;
            currentIndex = MysteryItems.Length;
        }
    }

    private int pickedItemid;

    /// <summary>
    /// Waits, builds the cached box item if needed, shows the result menu for pickedItemid and
    /// refreshes the matching powerup button, then waits for that menu to close before removing the
    /// particles and unlocking input.
    /// </summary>
    IEnumerator openMysteryBox(float delay, string message)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        if (mysteryBoxItem == null)
        {
            Description description = DescriptionDatabase.FindDescription<Description>(4001);
            mysteryBoxItem = description.CreateItem();
        }

        // Released before the result menu opens, so the buy buttons accept clicks again.
        isBuying = false;
        
        if (mysteryBoxItem != null)
        {
            Description pickedItem = parentShopPanel.mysteryBoxMenu.ShowAndAddMysteryBoxItem(mysteryBoxItem, pickedItemid);

            parentShopPanel.mysteryBoxMenu.gameObject.SetActive(true);
            parentShopPanel.mysteryBoxMenu.itemName.text = string.Format("{0} 당첨!", message);
			parentShopPanel.mysteryBoxMenu.itemTitle.text = string.Empty;

            if (pickedItem != null)
            {
                PowerupShopButton pickedItemButton = parentShopPanel.FindPowerups(pickedItem.id);

                if (pickedItemButton != null)
                {
                    pickedItemButton.Refresh();
                }
                else
                {
                    Debug.LogWarning("invalid picked Item Button info");
                }
            }

            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }

            // Holds this coroutine until the result menu has been deactivated.
            yield return StartCoroutine(parentShopPanel.mysteryBoxMenu.menuBase.WaitUntilDeactivated());

            if (fxGo != null)
            {
                Destroy(fxGo);
            }

            menuBase.uiController.isLoading = false;
            
        }
    }

    /// <summary>
    /// Shows the server message, releases the purchase guard and leaves this menu.
    /// </summary>
    void ProcessServerError(string errorMsg)
    {
        AlertPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        gp.SetMessageText(errorMsg);
        isBuying = false;
        menuBase.BackToPreviousMenu();
    }

    /// <summary>
    /// Fills both cost labels and the prize grid; itemFishCost and itemTokenCost come from
    /// InitUIObject, which Awake runs first.
    /// </summary>
    public void SetUIObject()
    {
        if (menuBase == null)
        {
            // Falls back to a MenuBase on this object when none was assigned.
            menuBase = GetComponent<MenuBase>();
        }

        for (int i = 0; i < DataManager.Inst.PlayerData.shop_info.sItemMysteryBox.Length; ++i)
        {

            if (DataManager.Inst.PlayerData.shop_info.sItemMysteryBox[i].item_id == 8000 )
            {
                if (DataManager.Inst.PlayerData.shop_info.sItemMysteryBox[i].price_type == (int)ShopPaymentType.Token)
                {
                    itemTokenCost.text = DataManager.Inst.PlayerData.shop_info.sItemMysteryBox[i].price.ToString();
                }
                else if (DataManager.Inst.PlayerData.shop_info.sItemMysteryBox[i].price_type == (int)ShopPaymentType.Fish)
                {
                    itemFishCost.text = DataManager.Inst.PlayerData.shop_info.sItemMysteryBox[i].price.ToString();
                }
            }
        }

        for (int i = 0; i < MysteryItems.Length; ++i)
        {
            MysteryItem mItem = DataManager.Inst.PlayerData.setup_data.mysteryItem[i];

            // Anything other than fish, gem or heart is treated as a powerup: its count goes in
            // itemCount and its icon comes from its PowerupDescription.
            if (mItem.item_id != (int)ItemType.Fish && mItem.item_id != (int)ItemType.Gem
                && mItem.item_id != (int)ItemType.Heart)
            {
                MysteryItems[i].cashCount.gameObject.SetActive(false);
                MysteryItems[i].itemCount.gameObject.SetActive(true);

                MysteryItems[i].itemCount.text = mItem.item_count.ToString();

                PowerupDescription pd = DescriptionDatabase.FindDescription(mItem.item_id) as PowerupDescription;
                MysteryItems[i].itemSprite.spriteName = pd.iconName;
            }
            else
            {
                // Fish uses the cash label; gem and heart use the item label, each with its own
                // icon.
                if (mItem.item_id == (int)ItemType.Fish)
                {
                    MysteryItems[i].itemSprite.spriteName = "Common_img_fish";
                    MysteryItems[i].cashCount.gameObject.SetActive(true);
                    MysteryItems[i].itemCount.gameObject.SetActive(false);

                    MysteryItems[i].cashCount.text = mItem.item_count.ToString();
                }
                else if (mItem.item_id == (int)ItemType.Gem)
                {
                    MysteryItems[i].itemSprite.spriteName = "Common_img_snow";
                    MysteryItems[i].cashCount.gameObject.SetActive(false);
                    MysteryItems[i].itemCount.gameObject.SetActive(true);

                    MysteryItems[i].itemCount.text = mItem.item_count.ToString();
                }
                else
                    if (mItem.item_id == (int)ItemType.Heart)
                    {
                        MysteryItems[i].itemSprite.spriteName = "Common_img_heart";
                        MysteryItems[i].cashCount.gameObject.SetActive(false);
                        MysteryItems[i].itemCount.gameObject.SetActive(true);

                        MysteryItems[i].itemCount.text = mItem.item_count.ToString();
                    }

                // Only the currency icons are resized to their sprite; powerup icons keep their
                // size.
                MysteryItems[i].itemSprite.MakePixelPerfect();
            }
        }

    }
}
