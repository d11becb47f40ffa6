using System.Collections.Generic;
using UnityEngine;
using WelveDor.Utilities;

/// <summary>
/// Starts and ends runs, and holds the game while something (a scene load) waits.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public GameObject thePlayer;
    public ScoreManagerScript TheScoreManager;
    public AudioSource repeatingBGMsample;
    public DeathMenuScript theDeathMenu;

    public Vector3 PlayerStartPoint { get; private set; }

    readonly HashSet<object> holds = new HashSet<object>();
    PlayerController playerController;

    /// <summary>Runs after the player's Start; the main menu shows until a run starts, so the player hides.</summary>
    void Start()
    {
        playerController = thePlayer.GetComponent<PlayerController>();
        PlayerStartPoint = thePlayer.transform.position;
        thePlayer.SetActive(false);
    }

    /// <summary>
    /// Ends a run: scoring stops, the death menu shows, then the player hides.
    /// </summary>
    public void RestartGame()
    {
        DisableGameScoring();
        theDeathMenu.Show(true);
        thePlayer.SetActive(false);
    }

    /// <summary>Starts a new run from the player's respawn point.</summary>
    public void Reset()
    {
        theDeathMenu.Show(false);
        ObjectPoolManager.Instance.ResetPools();
        foreach (MarkerBase marker in FindObjectsOfType<MarkerBase>())
        {
            marker.QueueNext();
            marker.DeployQueuedToMarker();
        }
        PowerUpManager.Instance.EndAllBuffs();
        FindObjectOfType<SuperSystemScript>().DoReset();
        FindObjectOfType<RewardAdAvailability>().isAvailable(true);
        TheScoreManager.ResetScore();
        playerController.currentPlayerState = playerController.basePlayerState;
        thePlayer.GetComponentInChildren<SlashCollisionCheck>(true).linkSuperFillRate();
        thePlayer.SetActive(true);
        playerController.OnPlayerRevive();
        Time.timeScale = holds.Count == 0 ? 1 : 0;
    }

    public void DisableGameScoring()
    {
        TheScoreManager.scoreIncreasing = false;
    }

    /// <summary>Holds the game (time stands still) until every handle is released.</summary>
    public void WaitFor(object handle)
    {
        holds.Add(handle);
        Time.timeScale = 0;
    }

    public void UnWaitFor(object handle)
    {
        holds.Remove(handle);
        if (holds.Count == 0)
        {
            Time.timeScale = 1;
        }
    }
}
