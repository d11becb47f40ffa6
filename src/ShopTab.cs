/*
 * Switches the shop tab by showing the direct children tagged for it and hiding all others,
 * untagged ones included.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopTab : MonoBehaviour
{

    string powerupTag = "shop_powerup";
    string passiveTag = "shop_passive";
    public void switchTab_powerup()
    {
        switchItem(powerupTag);
    }


    public void switchTab_passive()
    {
        switchItem(passiveTag);
    }

    void switchItem(string tag) {

        // Only direct children are checked, matching where ShopItemLoader places entries.
        foreach (Transform child in gameObject.transform)
        {
            GameObject ObjToSwitch = child.gameObject;
            if (ObjToSwitch.tag == tag)
            {
                ObjToSwitch.SetActive(true);

            }
            else
            {
                ObjToSwitch.SetActive(false);
            }
        }

    }

}
