/*
 * Shows the details of one shop upgrade and buys its next tier. Info_On fills the name, icon and
 * text, then UpdatePanelInfo shows the tier descriptions and cost. Affordability is judged against
 * the number shown in currencyText. BuyItem deducts the cost, saves the new tier under the item's
 * name, and refreshes both the list entry and the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPanel : MonoBehaviour
{
    public AudioSource BuyUpgradeSound;
    public Text nameText;
    public Text generalText;
    public Text currentTierText;
    public Text nextTierText;
    public Text currencyText;
    public Text costText;
    public Button buyButton;
    public Image Icon;
    public GameObject infoPanel;

    private ScoreManagerScript theScoreManagerScript;
    private DeathMenuScript theDeathMenuScript;
    private ShopItemLoader theShopItemLoader;

    private ShopItem currentShopItem;
    private int currentCost;
    private int currency;
    void Start()
    {
        theScoreManagerScript = FindObjectOfType<ScoreManagerScript>();
        theDeathMenuScript = FindObjectOfType<DeathMenuScript>();
        theShopItemLoader = FindObjectOfType<ShopItemLoader>();
    }

    void UpdatePanelInfo() {
        // Descriptions are indexed by tier, and the next tier is read too, so an upgrade needs
        // maxTier + 1 entries.
        currentTierText.text = currentShopItem.upgradeItem.descriptions[currentShopItem.currentTier];

        if (currentShopItem.currentTier < Upgrades.maxTier)
        {
           // The cost is read from the ShopItem's displayed cost text, which ShopItem.UpdateInfo
           // has set to the next tier's price.
           currentCost = currentShopItem.GetCurrentCost();
            costText.text = currentCost.ToString();
            nextTierText.text = currentShopItem.upgradeItem.descriptions[currentShopItem.currentTier + 1];
           
        }
        else { //maxed
            nextTierText.text = "";
            costText.text = "";

        }
        // The balance is parsed from the shown text, so currencyText must hold a plain integer.
        currency = int.Parse(currencyText.text);

        EnsureEligible();
       
    }
    public void Info_On(ShopItem shopItem)
    {
        currentShopItem = shopItem;
        nameText.text = currentShopItem.GetName();
        Icon.sprite = currentShopItem.icon.sprite;
        generalText.text = currentShopItem.general_description;
        UpdatePanelInfo();
        infoPanel.SetActive(true);

    }

    void EnsureEligible()
    {
        // Buying is blocked when the cost exceeds the balance or when the item is at maxTier.
        // Example: cost 500 with a balance of 400 disables the button.
        if (currentCost > currency || currentShopItem.currentTier >= Upgrades.maxTier)
        {

            buyButton.interactable = false;
            return;
        }
       
            buyButton.interactable =true; 
        
    }

    public void BuyItem()
    {
        // The deduction comes before the tier check. Purchases rest on EnsureEligible having
        // disabled the button.
        currency = currency - currentCost;
        currencyText.text = currency.ToString();
        theScoreManagerScript.setPlayerWallet(currency);
        theScoreManagerScript.UpdateWalletBalance();
        theShopItemLoader.currencyText.text = currencyText.text;
        if (currentShopItem.currentTier < Upgrades.maxTier)
        {

            currentShopItem.currentTier += 1;
            //Save Changes
            SaveManager.Currency.setValue(currency);
            // The key is the item's displayed name, the same key ShopItemLoader reads the tier
            // from.
            SaveManager.Saves[currentShopItem.GetName()] = currentShopItem.currentTier; //update the tier in save data dict

            BuyUpgradeSound.Play();
        }

        // UpdateInfo must run before UpdatePanelInfo so that the cost text it parses already shows
        // the new next-tier price or "Max".
        currentShopItem.UpdateInfo();
        UpdatePanelInfo();
    }
}
