/*
 * Counts each run while scoreIncreasing is on: Update adds the player's rightward movement along x
 * to distance and score, and it raises the high score in SaveManager's values as soon as the score
 * passes it. Kills and coins picked up are counted through the Add methods, and
 * getTotalEarnedCoins turns a run into coins. The wallet is read from the saved currency at Start
 * and goes back only through UpdateWalletBalance. ResetScore, which GameManager's Reset calls,
 * clears the run's counts but not the wallet.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the run: the distance run while scoring is on, score, kills, coins, and the wallet that
/// the earned coins go into.
/// </summary>
public class ScoreManagerScript : MonoBehaviour
{
    public Text scoreText;
    public Text highScoreText;
    public Transform thePlayer;

    public float scoreCount;
    public float HighScoreCount;
    public bool scoreIncreasing;
    public bool shouldDouble;
    public float MoneyGainMultipler = 1;

    float distance;
    float lastPlayerX;
    bool counting;
    float killPoints;
    int kills;
    int coins;
    int wallet;

    void Start()
    {
        HighScoreCount = SaveManager.HighScore.getValue();
        wallet = SaveManager.Currency.getValue();
    }

    void Update()
    {
        if (scoreIncreasing)
        {
            float x = thePlayer.position.x;
            // The first counted frame of a run only records the starting x, so the jump to the
            // respawn point never counts as distance.
            if (!counting)
            {
                counting = true;
                lastPlayerX = x;
            }
            // Moving left adds nothing. For example, x going from 10 to 12.5 adds 2.5 to distance,
            // and 5 to score under double points.
            float step = Mathf.Max(0, x - lastPlayerX);
            lastPlayerX = x;
            distance += step;
            scoreCount += shouldDouble ? step * 2 : step;
        }

        if (scoreCount > HighScoreCount)
        {
            HighScoreCount = Mathf.Round(scoreCount);
            SaveManager.HighScore.setValue((int)HighScoreCount);
        }
        scoreText.text = "Score: " + Mathf.Round(scoreCount);
        highScoreText.text = "High Score: " + Mathf.Round(HighScoreCount);
    }

    /// <summary>Clears this run's counts for a new run.</summary>
    public void ResetScore()
    {
        scoreIncreasing = false;
        counting = false;
        shouldDouble = false;
        distance = 0;
        scoreCount = 0;
        killPoints = 0;
        kills = 0;
        coins = 0;
    }

    public void AddScore(int points)
    {
        float added = shouldDouble ? points * 2 : points;
        killPoints += added;
        scoreCount += added;
    }

    public void Addkill(int amount)
    {
        kills += amount;
    }

    public void AddCoin(int amount)
    {
        coins += amount;
    }

    public float GetKillPoints()
    {
        return killPoints;
    }

    public float getDistanceDuringRun()
    {
        return Mathf.Round(distance);
    }

    public int getKillsDuringRun()
    {
        return kills;
    }

    public int getCoinsDuringRun()
    {
        return coins;
    }

    /// <summary>One coin per 50 distance, two per kill, one per coin picked up, times the multiplier.</summary>
    public float getTotalEarnedCoins()
    {
        // For example, distance 260 gives Mathf.Round(5.2) = 5; adding 3 kills (6) and 4 coins
        // makes 15, and a multiplier of 1.5 makes 22.5.
        return (Mathf.Round(getDistanceDuringRun() / 50f) + kills * 2 + coins) * MoneyGainMultipler;
    }

    public int getPlayerWallet()
    {
        return wallet;
    }

    public void setPlayerWallet(int amount)
    {
        wallet = amount;
    }

    public void AddRewardToWallet(int amount)
    {
        wallet += amount;
    }

    /// <summary>Keeps the wallet as the saved currency.</summary>
    public void UpdateWalletBalance()
    {
        SaveManager.Currency.setValue(wallet);
    }
}
