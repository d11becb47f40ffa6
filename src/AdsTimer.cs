/*
 * Grants a 1000-currency reward for watching an ad, then locks the ad button for six hours. The
 * start time of that cooldown is kept in PlayerPrefs, so it outlasts a restart. Awake sets the
 * cooldown length and finds the helpers before OnEnable uses them. OnEnable reloads any stored
 * timestamp and decides whether the button stays locked. Update counts down each frame and unlocks
 * the button once nothing remains.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AdsTimer : MonoBehaviour
{
    //counter to count down the remaining time
    TimeSpan coolDownTime;
    TimeSpan counter;
    string counterString;
    string adsCDTimeStamp_string;
    DateTimeOffset adsCDTimeStamp;

    public Text counterText;
    private bool counterOn=false;
    private int rewardAmount = 1000;
    public Button playAdsButton;
    public Text currency_text;
    PlayAd adScript;
    ScoreManagerScript theScoreManager;
    private void OnEnable()
    {
        // Check if there are any previous cooldown session
        if (PlayerPrefs.HasKey("adsCDTimeStamp"))
        {
           
            // The stamp is written with ToString and read back with DateTimeOffset.Parse, both
            // using the current culture's format.
            adsCDTimeStamp_string = PlayerPrefs.GetString("adsCDTimeStamp");
            adsCDTimeStamp = DateTimeOffset.Parse(adsCDTimeStamp_string);
            // Remaining time is six hours minus the time elapsed. A stamp two hours old gives
            // 04:00:00. One seven hours old gives a negative span, so the button is left as it is.
            counter = coolDownTime - DateTimeOffset.Now.Subtract(adsCDTimeStamp);
            //still in CD
            if (counter > TimeSpan.Zero)
            {
                counterOn = true;
                playAdsButton.interactable = false;
                counterText.enabled = true;
            }
            else
            {
                counterText.enabled = false;
            }

        }

        currency_text.text = SaveManager.Currency.getValue().ToString();

    }
    void Awake()
    {
        coolDownTime = new TimeSpan(6, 0, 0);
        theScoreManager = FindObjectOfType<ScoreManagerScript>();
        adScript = FindObjectOfType<PlayAd>();
        
    }

    // Update is called once per frame
    void Update()
    {
        currency_text.text = SaveManager.Currency.getValue().ToString();
        if (counterOn)
        {
            counter = coolDownTime - DateTimeOffset.Now.Subtract(adsCDTimeStamp);

            if (counter <= TimeSpan.Zero)
            {
                // Clamping to zero keeps the text at exactly "00:00:00" instead of a negative
                // span, which would start with a minus sign.
                counter = TimeSpan.Zero;
                counterOn = false;
                playAdsButton.interactable = true;
                counterText.enabled = false;
            }

            // TimeSpan text looks like "05:59:59.1234567", and the first eight characters keep
            // only hours, minutes and seconds.
            counterString = counter.ToString().Substring(0,8);
            counterText.text = counterString;
        }
    

    }
    public void StartCounter()
    {
        adScript.ShowNonSkippableAd();

        adsCDTimeStamp = DateTimeOffset.Now;
        adsCDTimeStamp_string = adsCDTimeStamp.ToString();
      
        PlayerPrefs.SetString("adsCDTimeStamp",adsCDTimeStamp_string);
        counterOn = true;
        playAdsButton.interactable = false;
        counterText.enabled = true;
        // The reward is added both to the saved currency and, separately, to the score manager's
        // wallet.
        int newBalance = SaveManager.Currency.getValue() + rewardAmount;
        SaveManager.Currency.setValue(newBalance);
        currency_text.text = newBalance.ToString();
        theScoreManager.setPlayerWallet((int)Mathf.Round(theScoreManager.getPlayerWallet() + rewardAmount));
        theScoreManager.UpdateWalletBalance();

    }
    public void GetReward() { }


}
