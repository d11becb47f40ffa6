/*
 * Builds one shop entry per upgrade from a template once SaveManager reports it has finished
 * starting. Each entry gets its saved tier, an icon loaded by name, and a background and tag that
 * mark it as a power-up or a passive. ShopTab later shows or hides entries by that tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemLoader : MonoBehaviour
{
    
    public GameObject templateItem;
    public GameObject itemParent;
    public Sprite powerUp_img;
    public Sprite passive_img;
    public Text currencyText;

    private ScoreManagerScript theScoreManager;

    IEnumerator Start()
    {
        // Waiting keeps the Saves and Currency lookups below from running before the save data is
        // loaded.
        yield return new WaitUntil(() => SaveManager.startFinished);
        currencyText.text = SaveManager.Currency.getValue().ToString();
        InstantiateShopItems();
    }

    void InstantiateShopItems()
    {
        foreach (Upgrades item in Upgrades.UpgradesList)
        {
            GameObject shopItem = Instantiate(templateItem, itemParent.transform);
            ShopItem itemScript = shopItem.GetComponent<ShopItem>();
            itemScript.upgradeItem = item;
            itemScript.SetName(item.upgradeName);

            // The upgrade name is the save key here, in InfoPanel and in the icon path.
            int tier = SaveManager.Saves[item.upgradeName];
            itemScript.currentTier = tier;
            //Set Icon
            Sprite spr = Resources.Load<Sprite>("Upgrades/Icon/" + item.upgradeName);
            itemScript.icon.sprite = spr;
            //Set the game object name to the item name : use this to exchange value from save dictionary
            shopItem.name = item.upgradeName;


            if (item.isPowerUp)
            {
                shopItem.GetComponent<Image>().sprite = powerUp_img;
                // This tag is the one ShopTab matches.
                shopItem.tag = "shop_powerup";

                // Power-ups start visible and passives hidden, so the power-up tab shows first.
                shopItem.SetActive(true); // this when we open the menu we see power up first
            }
            else
            {
                shopItem.GetComponent<Image>().sprite = passive_img;
                shopItem.tag = "shop_passive";
                shopItem.SetActive(false);
            }
            // Runs after currentTier is set so the cost and boxes match the saved tier.
            itemScript.UpdateInfo();
        

        }


    }

    void Update()
    {
        // Rewritten every frame so changes made elsewhere, such as by InfoPanel, show here.
        currencyText.text = SaveManager.Currency.getValue().ToString();
    }
}
