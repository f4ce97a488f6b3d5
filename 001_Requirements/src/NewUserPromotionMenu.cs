/*
 * Fills the promotion menu from a PromotionDescription: the text and button caption go to the
 * labels, and the button URL goes to gotoUrlButton.
 */
using UnityEngine;

public class NewUserPromotionMenu : MenuBase
{
    public UILabel bodyTextLabel;
    public UILabel buttonTextLabel;
    public GotoUrlButton gotoUrlButton;

    public void SetPromotionDescription(PromotionDescription promotionDescription)
    {
        bodyTextLabel.text = promotionDescription.text;
        buttonTextLabel.text = promotionDescription.buttonText;
        gotoUrlButton.url = promotionDescription.buttonUrl;
    }
}
