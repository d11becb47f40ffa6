/*
 * Grants a one-time currency reward for a given save key. OpenPanel shows the panel only when that
 * key is still 0. GetReward pays out, marks the key as 1, raises rewardChangeEvent and closes the
 * panel after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class RewardPanel : MonoBehaviour
{
    public Button confirm_button;
    public Text currency_text;
    public Text amount_text;

    public AudioSource reward_sound;

    [SerializeField] 
    private int rewardAmount;
    string webID;
    private ScoreManagerScript theScoreManager;
    [SerializeField]
    private int panelCloseTime;

    /// <summary>
    /// RewardGraphic subscribes here to refresh itself.
    /// </summary>
    public static Action rewardChangeEvent;

    private void Awake()
    {
        theScoreManager = FindObjectOfType<ScoreManagerScript>();
    }

    public void OpenPanel(string id)
    {
        webID = id;
        // A key already set to 1 leaves the panel closed and does nothing.
        if (SaveManager.Saves[webID] == 0) { //not yet redeemed
            confirm_button.interactable = true;
            currency_text.text = SaveManager.Currency.getValue().ToString();
            gameObject.SetActive(true);
            amount_text.text = rewardAmount.ToString();

        }
    }
    
    public void GetReward()
    {
        reward_sound.Play();
        confirm_button.interactable = false;
        // The reward goes both into the saved currency and into the score manager's wallet.
        int newBalance = SaveManager.Currency.getValue() + rewardAmount;
        SaveManager.Currency.setValue(newBalance);
        currency_text.text = newBalance.ToString();
        theScoreManager.setPlayerWallet((int)Mathf.Round(theScoreManager.getPlayerWallet() + rewardAmount));
        theScoreManager.UpdateWalletBalance();

        // The key is marked before the event fires, so listeners read the redeemed state.
        SaveManager.Saves[webID] = 1; //set reward status to reedemed

        StartCoroutine(ClosePanel());
        if(rewardChangeEvent != null) rewardChangeEvent();
    }


    IEnumerator ClosePanel()
    {
        // The delay counts in scaled seconds.
        yield return new WaitForSeconds(panelCloseTime);
        gameObject.SetActive(false);
    }


    public void ResetReward() {
        // Only these three keys are reset, and the event then lets graphics reappear.
        SaveManager.Saves["web1"] = 0;
        SaveManager.Saves["web2"] = 0;
        SaveManager.Saves["web3"] = 0;
        if(rewardChangeEvent != null) rewardChangeEvent();
    }
}
