/*
 * Shows the result of opening a mystery box and returns to the item list. One overload draws an
 * item from the box's own description and grants it to the local player. The other only displays a
 * given id: ids 0, 1 and 2 get a currency icon, and other ids are looked up in the description
 * database. The close button and OnClick reset the labels, go back to the previous menu and show
 * the item list again.
 */
using UnityEngine;

public class MysteryBoxMenu : MonoBehaviour
{
    public MysteryItemListMenu mysteryItemListMenu = null;
    public AudioClip soundEffect = null;
    public UISprite itemSprite = null;
    public UILabel itemName = null;
    public UILabel itemTitle = null;
    public MenuBase menuBase = null;
    public GameObject m_CloseBtnObj = null;

    /// <summary>
    /// The close button is hidden at creation and shown only once the menu is enabled.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(m_CloseBtnObj).onClick += OnCloseBtnClick;
        m_CloseBtnObj.SetActive(false);
    }

    void OnEnable()
    {
        m_CloseBtnObj.SetActive(true);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        OnClick();
    }

    /// <summary>
    /// Restores the default box texts so the next opening does not show the last prize name, and
    /// clears the controller's loading flag, which BackToMainMenu checks before handling Escape.
    /// </summary>
    public void OnClick()
    {
        itemName.text = "신비한 상자";
        itemTitle.text = "당신의 행운을 지금 시험해보세요!";

        menuBase.BackToPreviousMenu();
        menuBase.uiController.isLoading = false;
        mysteryItemListMenu.Show(true);
        mysteryItemListMenu.BacktoMenu();
    }

    public Description ShowAndAddMysteryBoxItem(Item.BaseItem mysteryBoxItem)
    {
        MysteryBoxDescription box = mysteryBoxItem.description as MysteryBoxDescription;
        Description itemDescription = box.PickItemDescription();
        if (itemDescription != null)
        {
            itemSprite.spriteName = itemDescription.GetIconName();
            itemSprite.MakePixelPerfect();

            // When ConsumeItem returns false, a newly created item is added to the player's
            // inventory instead.
            if (!itemDescription.ConsumeItem(MainController.instance.localPlayer))
            {
                MainController.instance.localPlayer.AddItem(itemDescription.CreateItem());
            }
            menuBase.Activate();
            if(this.soundEffect != null)
            {
                NGUITools.PlaySound(this.soundEffect);
            }
            return itemDescription;
        }
        return null;
    }

    public Description ShowAndAddMysteryBoxItem(Item.BaseItem mysteryBoxItem, int itemId)
    {
        // Ids 0, 1 and 2 only swap the icon to the snow, fish or heart sprite and return null,
        // leaving the labels unchanged.
        if (itemId == 1 || itemId == 0 || itemId == 2)
        {
            if (itemId == 1)
                itemSprite.spriteName = "Common_img_fish";
            else if (itemId == 0)
                itemSprite.spriteName = "Common_img_snow";
            else if (itemId == 2)
                itemSprite.spriteName = "Common_img_heart";
            itemSprite.MakePixelPerfect();
            if (this.soundEffect != null)
            {
                NGUITools.PlaySound(this.soundEffect);
            }
            return null;
        }
        MysteryBoxDescription box = mysteryBoxItem.description as MysteryBoxDescription;
        // Unlike the other overload, this one neither adds the item to the player nor activates
        // the menu; it only shows the prize and returns its description, or null for an unknown
        // id.
        Description itemDescription = DescriptionDatabase.FindDescription(itemId);
        if (itemDescription != null)
        {
            itemSprite.spriteName = itemDescription.GetIconName();
            itemSprite.MakePixelPerfect();
            itemName.text = string.Format("{0} 당첨!", itemDescription.name);
            itemTitle.text = string.Empty;
            if (this.soundEffect != null)
            {
                NGUITools.PlaySound(this.soundEffect);
            }

            return itemDescription;
        }
        return null;
    }
}
