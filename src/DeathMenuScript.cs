/*
 * Each time the death menu is enabled, it finds the score, ad and shop components, fills the
 * result texts from the run's figures, and adds the run's earned coins to the wallet. Update keeps
 * the wallet text current and shows an overlay on the ad button while the reward ad is
 * unavailable. Show saves and reloads player prefs before toggling the menu. RestartGame may play
 * an ad, handles the first run, then resets the game.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DeathMenuScript : MonoBehaviour {

  public Text score_txt;
  public Text highscore_txt;
  public Text coingain_txt;
  public Text coinWallet_txt;
  public Text killgain_txt;
  public Text runDistance_txt;
  public Text totalCoins_txt;

  public string mainMenuLevel = "Main Menu";

  // --- For object unlocks ---
  ScoreManagerScript theScoreManager;
  ShopItemLoader theShopItemLoader;
  SuperStateTriggers theSuperStateTriggers;

  // ad script
  PlayAd adScript;
  RewardAdAvailability theRewardScript;
  public GameObject DisableAdButtonOverlap;

  void OnEnable() {
    adScript = FindObjectOfType<PlayAd>();
    theRewardScript = FindObjectOfType<RewardAdAvailability>();
    theScoreManager = FindObjectOfType<ScoreManagerScript>();
    theShopItemLoader = FindObjectOfType<ShopItemLoader>();
    theSuperStateTriggers = FindObjectOfType<SuperStateTriggers>();

    score_txt.text = "0";

    highscore_txt.text = ((int)theScoreManager.HighScoreCount).ToString();
    runDistance_txt.text = "Distance: " + ((int)theScoreManager.getDistanceDuringRun()).ToString();
    coingain_txt.text = "Coins: " + theScoreManager.getCoinsDuringRun().ToString();
    killgain_txt.text = "Kills: " + theScoreManager.getKillsDuringRun().ToString();

    totalCoins_txt.text = "0";

    // The float sum is rounded to whole coins, so a wallet of 120 plus 14.6 earned becomes 135.
    theScoreManager.setPlayerWallet(Mathf.RoundToInt(theScoreManager.getPlayerWallet() + theScoreManager.getTotalEarnedCoins()));
    theScoreManager.UpdateWalletBalance();
  }

  public void Show(bool visible)
  {
    SaveManager.SaveToPlayerPrefs();
    SaveManager.LoadPlayerPrefs();
    gameObject.SetActive(visible);
  }

  public void RestartGame()
  {
    // Play an ad, 15 percent chance.
    if(UnityEngine.Random.value > 0.85f && !SettingsManager.PreventFirstAd)
    {
       adScript.ShowAd();
    }
    if(SettingsManager.PreventFirstAd)
    {
      SettingsManager.PreventFirstAd = false;
    }
    // A stored 0 marks the first run, so the tutorial is forced once and the flag becomes 1.
    if(SaveManager.isFirstEverRun.getValue() == 0) {
      FindObjectOfType<TutorialLoader>().ForceDoLoadTutorial();
      SaveManager.isFirstEverRun.setValue(1);
    }
    FindObjectOfType<GameManager>().Reset();
  }

  void Update()
  {
    coinWallet_txt.text = (theScoreManager.getPlayerWallet()).ToString();

    if (theRewardScript.checkAvailablity() == false)
    {
      DisableAdButtonOverlap.SetActive(true);
    }else
    {
      DisableAdButtonOverlap.SetActive(false);
    }
  }

  public void quitToMain() {
    SceneManager.LoadScene(mainMenuLevel);
  }
}
