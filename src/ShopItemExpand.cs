/*
 * Toggles between expanded and collapsed by multiplying or dividing the height by expandMultiplier
 * and showing or hiding Child.
 */
using UnityEngine;

public class ShopItemExpand : MonoBehaviour
{
    public GameObject Child;
    bool isExpaned = false;
    private RectTransform rt;
    public float expandMultiplier;
    // Start is called before the first frame update
    void Start()
    {
        rt = GetComponent<RectTransform>();
    }

    public void Expand()
    {

        if (isExpaned)
        {
            // Dividing undoes the earlier multiply, so expandMultiplier must stay nonzero and
            // unchanged between presses.
            rt.sizeDelta = new Vector2(0, rt.sizeDelta.y / expandMultiplier);
            Child.SetActive(false);
        }
        else
        {
            rt.sizeDelta = new Vector2(0, rt.sizeDelta.y * expandMultiplier);
            Child.SetActive(true);
        }
        isExpaned = !isExpaned;
    }

 
}
