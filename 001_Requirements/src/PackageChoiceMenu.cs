/*
 * Lets the player buy either one unit or a package of a chosen powerup. InitUIObject caches the
 * child widgets by path and wires both buy buttons. SetItemUI then fills the name, description,
 * icon, counts, discounts and prices from a PowerupDescription and remembers it for the click
 * handlers. Each click compares the balance of the matching currency with the price, then either
 * shows a top-up confirm on shortfall or sends a purchase request and leaves the menu at once. The
 * server callbacks refresh the parent panel's powerup buttons on success or route errors to
 * popups, and they always hide the loading overlay.
 */
using UnityEngine;

using Item;
using Powerups;

public class PackageChoiceMenu : MonoBehaviour {

    //Strings
    const int DEFAULT_ITEM_COUNT = 1;
    /// <summary>
    /// Count format for both entries: DEFAULT_ITEM_COUNT gives "x 1", and a package_item_count of 5
    /// gives "x 5".
    /// </summary>
    const string ITEM_COUNT_STRING = "x {0}";
    const string PAYMENT_COUNT_STRING = "{0}";
    const string SUCCESS_BUY_ITEM = "아이템 구매에 성공하였습니다.";
    const string CONFIRM_BUY_FISH = "아이템 구매를 위한 물고기가 부족합니다.\n물고기를 구매하시겠어요?";

    private FishShopPopup.FishShopDelegate m_FishBuyCallBack;
    private SnowShopPopup.SnowShopDelegate m_SnowBuyCallBack;

    private GameObject m_itemObj;
    private GameObject m_itemPackageObj;
    private GameObject m_itemDescObj;
    private GameObject m_itemNameObj;
    private UILabel m_itemDesc;
    private UILabel m_itemName;
    private UISlicedSprite m_ItemCommonSprite;

    private UILabel m_ItemCountText;
    private UILabel m_ItemDiscountText;
    private GameObject m_DiscountObj;
    private UILabel m_PaymentCountText;
    private GameObject m_ItemBuyButton;
    private UISlicedSprite m_ItemSprite;

    private UILabel m_ItemPackageCountText;
    private UILabel m_ItemPackageDiscountText;
    private GameObject m_PackageDiscountObj;
    private UILabel m_PackagePaymentCountText;
    private GameObject m_ItemPackageBuyButton;
    private UISlicedSprite m_ItemPackageSprite;

    /// <summary>
    /// Powerup last passed to SetItemUI; both click handlers read it, so SetItemUI must run before
    /// any click.
    /// </summary>
    private Powerups.PowerupDescription currentTargetDescription;

    public MenuBase menuBase;
    public PowerupShopPanel powerupShopPanel;
    private GameObject m_PurchaseIconObj;
    private GameObject m_PurchasePackageIconObj;
    private UISprite PurchaseIcon;
    private UISprite PurchasePackageIcon;

    /// <summary>
    /// Must run before SetItemUI, which uses the widgets cached here.
    /// </summary>
    public void InitUIObject()
    {
        FindGameObjects();
        InitItemUI();
    }

    private void FindGameObjects()
    {
        // Paths are relative to this menu; a missing child makes the lookup throw.
        m_itemDescObj = gameObject.transform.FindChild("topEntry/LabelDescription").gameObject;
        m_itemNameObj = gameObject.transform.FindChild("topEntry/Label").gameObject;

        m_itemObj = gameObject.transform.FindChild("ItemEntry").gameObject;
        m_itemPackageObj = gameObject.transform.FindChild("ItemPackageEntry").gameObject;
        m_ItemBuyButton = m_itemObj.transform.FindChild("BuyButton").gameObject;
        m_ItemPackageBuyButton = m_itemPackageObj.transform.FindChild("BuyButton").gameObject;
        m_PurchaseIconObj = m_ItemBuyButton.transform.FindChild("Scaler/PurchaseIcon").gameObject;
        m_PurchasePackageIconObj = m_ItemPackageBuyButton.transform.FindChild("Scaler/PurchaseIcon").gameObject;

        m_DiscountObj = m_itemObj.transform.FindChild("DiscountBG").gameObject;
        m_PackageDiscountObj = m_itemPackageObj.transform.FindChild("DiscountBG").gameObject;

        m_ItemCountText = m_itemObj.transform.FindChild("ItemCount").GetComponent<UILabel>();
        m_ItemDiscountText = m_itemObj.transform.FindChild("DiscountCount").GetComponent<UILabel>();
        m_PaymentCountText = m_ItemBuyButton.transform.FindChild("Cost").GetComponent<UILabel>();

        m_ItemPackageCountText = m_itemPackageObj.transform.FindChild("ItemCount").GetComponent<UILabel>();
        m_ItemPackageDiscountText = m_itemPackageObj.transform.FindChild("DiscountCount").GetComponent<UILabel>();
        m_PackagePaymentCountText = m_ItemPackageBuyButton.transform.FindChild("Cost").GetComponent<UILabel>();

        m_ItemPackageSprite = m_itemPackageObj.transform.FindChild("ItemIcon").GetComponent<UISlicedSprite>();
        m_ItemSprite = m_itemObj.transform.FindChild("ItemIcon").GetComponent<UISlicedSprite>();
        // Shared header icon, separate from the per-entry icons.
        m_ItemCommonSprite = transform.FindChild("ItemIcon").GetComponent<UISlicedSprite>();
        m_itemDesc = m_itemDescObj.GetComponent<UILabel>();
        m_itemName = m_itemNameObj.GetComponent<UILabel>();
        PurchaseIcon = m_PurchaseIconObj.GetComponent<UISprite>();
        PurchasePackageIcon = m_PurchasePackageIconObj.GetComponent<UISprite>();
    }

    private void InitItemUI()
    {
        // Replaces any menuBase assigned in the inspector with the one on this object.
        menuBase = gameObject.GetComponent<MenuBase>();
        UIEventListener.Get(m_ItemBuyButton).onClick += OnBuyBtnClick;
        UIEventListener.Get(m_ItemPackageBuyButton).onClick += OnBuyPackageBtnClick;
    }

    public void SetItemUI(Powerups.PowerupDescription targetPowerupDescription)
    {
        // The localized name followed by a fixed suffix.
        m_itemName.text = Utils.LocalizationUtils.Get(targetPowerupDescription.name) + " 구매";
        // Only these five ids get a fixed description; for any other id the label keeps its
        // previous text.
        if (targetPowerupDescription.id == 1005) //squid
        {
            m_itemDesc.text = "문어의 먹물로부터 시야를 보호합니다. 문어와 충돌하고 점수를 얻기에 용이합니다.";
        }
        else if (targetPowerupDescription.id == 1007) //freeze
        {
            m_itemDesc.text = "하늘로부터 떨어지는 고드름이 감소됩니다. 좀 더 마음편히 게임을 플레이할 수 있습니다.";
        }
        else if (targetPowerupDescription.id == 1013) //Aquatic
        {
            m_itemDesc.text = "2단 점프가 가능합니다.\n험난한 빙판 위 레이스에 필수 아이템입니다.";
        }
        else if (targetPowerupDescription.id == 1009) // Rocket
        {
            m_itemDesc.text = "1000M 로켓을 타고 게임을 시작합니다. 로켓 위에 편히 앉아 여유롭게 게임을 시작할 수 있습니다.";
        }
        else if (targetPowerupDescription.id == 1015) // Doubler
        {
            m_itemDesc.text = "게임 플레이 중 얻는 물고기가\n2배가 됩니다.";
        }
        m_ItemCommonSprite.spriteName = targetPowerupDescription.iconName;
        m_ItemCommonSprite.MakePixelPerfect();

        m_ItemCountText.text =  string.Format(ITEM_COUNT_STRING, DEFAULT_ITEM_COUNT);
        m_ItemDiscountText.text = targetPowerupDescription.discount;
        // The discount badge is hidden when the discount string is empty and shown otherwise; the
        // package badge follows the same rule.
        if (targetPowerupDescription.discount == string.Empty)
        {
            m_DiscountObj.SetActive(false);
        }
        else
        {
            m_DiscountObj.SetActive(true);
        }
        m_PaymentCountText.text = targetPowerupDescription.cost.ToString();

        m_ItemPackageCountText.text = string.Format(ITEM_COUNT_STRING, targetPowerupDescription.package_item_count);
        m_ItemPackageDiscountText.text = targetPowerupDescription.package_discount;
        if (targetPowerupDescription.package_discount == string.Empty)
        {
            m_PackageDiscountObj.SetActive(false);
        }
        else
        {
            m_PackageDiscountObj.SetActive(true);
        }
        m_PackagePaymentCountText.text = targetPowerupDescription.package_price.ToString();

        currentTargetDescription = targetPowerupDescription;

        // Price type 1 gets the fish icon and one font, and 0 gets the snow icon and another; any
        // other value leaves the previous icon and font.
        if (targetPowerupDescription.price_type == 1)
        {
            PurchaseIcon.spriteName = "Common_img_fish";
            m_PaymentCountText.font = Utils.LocalizationUtils.FindFont("passion_mid");
        }
        else if (targetPowerupDescription.price_type == 0)
        {
            PurchaseIcon.spriteName = "Common_img_snow";
            m_PaymentCountText.font = Utils.LocalizationUtils.FindFont("passion_mid60");
        }

        if (targetPowerupDescription.package_price_type == 1)
        {
            PurchasePackageIcon.spriteName = "Common_img_fish";
            m_PackagePaymentCountText.font = Utils.LocalizationUtils.FindFont("passion_mid");
        }
        else if (targetPowerupDescription.package_price_type == 0)
        {
            PurchasePackageIcon.spriteName = "Common_img_snow";
            m_PackagePaymentCountText.font = Utils.LocalizationUtils.FindFont("passion_mid60");
        }
    }

    /// <summary>
    /// Buys a single unit at the description's cost.
    /// </summary>
    private void OnBuyBtnClick(GameObject go)
    {
        // The overlay is shown at once; it is hidden here on a shortfall or later by the server
        // callback.
        Global.Inst.LoadingUI.Show(true);

        // Price type 0 is checked against coin and anything else against gold; e.g. 40 coin
        // against a cost of 50 opens the snow confirm.
        int myCurrentCost = currentTargetDescription.price_type == 0 ? DataManager.Inst.PlayerData.user_data.coin : DataManager.Inst.PlayerData.user_data.gold;
        if (myCurrentCost < currentTargetDescription.cost)
        {
            Global.Inst.LoadingUI.Show(false);
            ConfirmPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
            if (currentTargetDescription.price_type == 1)
            {
                gp.SetMessageText(CONFIRM_BUY_FISH);
                gp.SetDelegate(ConfirmBuyFishDele);
            }
            else if (currentTargetDescription.price_type == 0)
            {
                gp.SetMessageText("눈꽃이 부족합니다.\n충전하시겠어요?");
                gp.SetDelegate(ConfirmBuySnowDele);
            }
        }
        else
        {
            // The menu is left right away; the result arrives afterwards in buy_powerupCallBack.
            Global.Inst.NetworkMgr.Buy_powerup(DataManager.Inst.PlayerData.ID, currentTargetDescription.price_type, currentTargetDescription.cost, currentTargetDescription.id, buy_powerupCallBack );
            menuBase.BackToPreviousMenu();
        }
    }

    /// <summary>
    /// Same flow as OnBuyBtnClick, but using the package price, package price type and package item
    /// count.
    /// </summary>
    private void OnBuyPackageBtnClick(GameObject go)
    {
        Global.Inst.LoadingUI.Show(true);

        int myCurrentCost = currentTargetDescription.package_price_type == 0 ? DataManager.Inst.PlayerData.user_data.coin : DataManager.Inst.PlayerData.user_data.gold;
        if (myCurrentCost < currentTargetDescription.package_price)
        {
            Global.Inst.LoadingUI.Show(false);
            ConfirmPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
            if (currentTargetDescription.package_price_type == 1)
            {
                gp.SetMessageText(CONFIRM_BUY_FISH);
                gp.SetDelegate(ConfirmBuyFishDele);
            }
            else if (currentTargetDescription.package_price_type == 0)
            {
                gp.SetMessageText("눈꽃이 부족합니다.\n충전하시겠어요?");
                gp.SetDelegate(ConfirmBuySnowDele);
            }
        }
        else
        {
            Global.Inst.NetworkMgr.Buy_powerup_package(DataManager.Inst.PlayerData.ID, currentTargetDescription.package_price_type, currentTargetDescription.package_price, currentTargetDescription.id, currentTargetDescription.package_item_count, Buy_poweruppackageCallBack);
            menuBase.BackToPreviousMenu();
        }
    }

    /// <summary>
    /// On yes, opens the fish shop and passes it the stored callback when that is non-null.
    /// </summary>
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
    }

    /// <summary>
    /// On yes, opens the snow shop; unlike the mystery box menu, it does not leave this menu.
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
        }
    }

    /// <summary>
    /// Code 0 refreshes the parent panel's powerup buttons and shows a success alert; 208 and 209
    /// replace the server message with a fixed one and offer the snow or fish shop; other codes
    /// show the server message.
    /// </summary>
    void buy_powerupCallBack(Buy_powerupCBData cbData)
    {
        if (cbData.Result.Code == 0)
        {
            powerupShopPanel.RefreshPowerupButton();

            AlertPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            gp.SetMessageText(SUCCESS_BUY_ITEM);
        }
        else if (cbData.Result.Code == 208)
        {
            cbData.Result.Message = "눈꽃이 부족합니다.\n충전하시겠어요?";
            ConfirmPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
            gp.SetMessageText(cbData.Result.Message);
            gp.SetDelegate(ConfirmBuySnowDele);
        }
        else if (cbData.Result.Code == 209)
        {
            cbData.Result.Message = "물고기가 부족합니다.\n충전하시겠어요?";
            ConfirmPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
            gp.SetMessageText(cbData.Result.Message);
            gp.SetDelegate(ConfirmBuyFishDele);
        }
        else
        {
            ProcessServerError(cbData.Result.Message);
        }

        Global.Inst.LoadingUI.Show(false);
    }

    /// <summary>
    /// Handles the package result with the same code mapping as buy_powerupCallBack.
    /// </summary>
    void Buy_poweruppackageCallBack(Buy_powerup_packageCBData cbData)
    {
        if (cbData.Result.Code == 0)
        {
            powerupShopPanel.RefreshPowerupButton();
            AlertPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            gp.SetMessageText(SUCCESS_BUY_ITEM);
        }
        else if (cbData.Result.Code == 208)
        {
            cbData.Result.Message = "눈꽃이 부족합니다.\n충전하시겠어요?";
            ConfirmPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
            gp.SetMessageText(cbData.Result.Message);
            gp.SetDelegate(ConfirmBuySnowDele);
        }
        else if (cbData.Result.Code == 209)
        {
            cbData.Result.Message = "물고기가 부족합니다.\n충전하시겠어요?";
            ConfirmPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
            gp.SetMessageText(cbData.Result.Message);
            gp.SetDelegate(ConfirmBuyFishDele);
        }
        else
        {
            ProcessServerError(cbData.Result.Message);
        }

        Global.Inst.LoadingUI.Show(false);
    }

    /// <summary>
    /// Alerts with the server's message; its close handler does nothing, so no menu change follows.
    /// </summary>
    void ProcessServerError(string errorMsg)
    {
        AlertPopup gp = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        gp.SetMessageText(errorMsg);
        gp.SetDelegate(ProcessServerErrorDele);
    }

    /// <summary>
    /// Empty handler given to the error alert.
    /// </summary>
    private void ProcessServerErrorDele()
    {
    }
}
