/*
 * Button component holding a reference to a powerup shop button.
 */
using UnityEngine;

public class PowerupCancelButton : MonoBehaviour {
    public PowerupShopButton powerupShopButton;

    public void OnClick()
    {
    }
}
