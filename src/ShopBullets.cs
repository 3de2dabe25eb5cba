/*
 * Every time this object is enabled, it asks the linked weapon shop to run its bullet-purchase
 * button action.
 */
using UnityEngine;

public class ShopBullets : MonoBehaviour
{

    public WeaponShopScreen weaponShop;

    void OnEnable()
    {
        weaponShop.ButtonBuyBullets ();
    }

}
