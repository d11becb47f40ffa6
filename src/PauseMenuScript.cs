/*
 * Pausing sets timeScale to 0 and drops the music to a quarter of its volume. Resume, restart and
 * quit each set timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuScript : MonoBehaviour
{
    public GameObject pauseMenu;
    public AudioSource repeatingBGMsample;
    public void pauseGame()
    {
        Time.timeScale = 0;
        repeatingBGMsample.volume = 0.25f;
        pauseMenu.SetActive(true);
    }

    public void resumeGame()
    {
        Time.timeScale = 1;
        repeatingBGMsample.volume = 1;
        pauseMenu.SetActive(false);
    }


    public void RestartGame()
    {
        Time.timeScale = 1;
        repeatingBGMsample.volume = 1;
        pauseMenu.SetActive(false);
        // Restart hands the rest of the reset to the scene's GameManager.
        FindObjectOfType<GameManager>().Reset();
    }

    public void quitToMain()
    {
        // timeScale is global and outlives a scene load, so it is restored before the main menu
        // loads.
        Time.timeScale = 1;
        Application.LoadLevel("Main Menu");
    }

}
