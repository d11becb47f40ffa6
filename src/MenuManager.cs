/*
 * Button handlers that flip the active state of menu panels or any given GameObject. ToMainMenu
 * shows the main menu and hides the player, and QuitGame quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public GameObject InfoBackground;
    public GameObject ShopPanel;
    public GameObject MainMenu;
    public GameObject player;
    public GameManager game_manager;

    public void Info_OnOff()
    {
        InfoBackground.SetActive(!InfoBackground.activeSelf);   
    }

    public void Shop_OnOff()
    {
        ShopPanel.SetActive(!ShopPanel.activeSelf);
    }

    public void GameObj_OnOff(GameObject obj)
    {
        obj.SetActive(!obj.activeSelf);
    }
    public void ToMainMenu()
    {
        MainMenu.SetActive(true);
        player.SetActive(false);

    }

    /// <summary>
    /// Application.Quit has no effect when running inside the editor.
    /// </summary>
    public void QuitGame()
    {
        Application.Quit();
    }
}
