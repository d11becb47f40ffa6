/*
 * Activates the assigned info background when showInfo is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowItemInfo : MonoBehaviour
{
    public GameObject InfoBackground;
    public void showInfo() {
        InfoBackground.SetActive(true);
    }
}
