/*
 * Holds three private shop-entry GameObject fields and empty Start and Update methods.
 */
using UnityEngine;

public class ShopItemBase : MonoBehaviour
{
    private GameObject m_HeartShopEntry = null;
    private GameObject m_FishShopEntry = null;
    private GameObject m_SnowShopEntry = null;


    void Start()
    {

    }

    void Update()
    {
    }
}
