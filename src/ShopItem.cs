/*
 * One upgrade entry in the shop list. It holds the current tier and shows the next tier's cost and
 * one filled box per owned tier. Its cost text doubles as storage and is read back by InfoPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    public Text itemName;
    public Image icon;
    public int currentTier=0;
    public Text currentCost;
    public Upgrades upgradeItem;
    public Sprite box_empty;
    public Sprite box_filled;
    public string general_description;

    public GameObject BoxPanel;


    public void SetName(string _name)
    {
        itemName.text = _name;
    }
    public string GetName()
    {
        return itemName.text;
    }

    public void SetCurrentCost(int _cost)
    {
        currentCost.text = _cost.ToString();
    }

    public int GetCurrentCost()
    {
        // Parsing the text fails once it reads "Max", so callers only use this below maxTier.
        return int.Parse(currentCost.text);
    }

    public void UpdateInfo()
    {
        if (currentTier < Upgrades.maxTier)
        {
            // The price shown is for the next tier, not the one already owned.
            int tempCost = upgradeItem.getCostAtTier(currentTier + 1);
            SetCurrentCost(tempCost);
        }
        else {
            currentCost.text = "Max";
        }
        general_description = upgradeItem.general_description;
        Image[] boxes = BoxPanel.transform.GetComponentsInChildren<Image>();
        // Index 0 is skipped. GetComponentsInChildren puts BoxPanel's own Image, if it has one,
        // ahead of its children. Boxes must number at least currentTier + 1.
        for (int i = 1; i <= currentTier; i++)
        {
            boxes[i].sprite = box_filled;

        }
    }

    


}
