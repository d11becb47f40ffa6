using UnityEngine;
using UnityEngine.Advertisements;

public class PlayAd : MonoBehaviour
{

  private ScoreManagerScript theScoreManager;
  private RewardAdAvailability theRewardAdAvailability;

  void Start()
  {
    //find the script that stores the amount of coins you have obtained from the current gameplay
    theScoreManager = FindObjectOfType<ScoreManagerScript>();

    //find the script that checks for the bool status that validates if you should or shouldn't be able ot access the ad
    theRewardAdAvailability = FindObjectOfType<RewardAdAvailability>();
  }

  // Play a simple ad
  public void ShowAd()
  {
    if (Advertisement.IsReady())
    {
      Advertisement.Show("video", new ShowOptions());
      DebugLogAdState();
    }
    else
    {
      Debug.Log("Advert was not ready");
    }
  }

  //play a non-skippable ad (only available once per play through)
  public void ShowNonSkippableAd()
  {
    //check for availability and if ready
    if (Advertisement.IsReady())
    {
      // The rewarded ad is offered once per run; the flag is cleared before showing, so a second
      // tap cannot show it again.
      if (theRewardAdAvailability.checkAvailablity() == true)
      {
        //set to false to prevent further attempted access
        theRewardAdAvailability.isAvailable(false);
        Advertisement.Show("rewardedVideo", new ShowOptions() { resultCallback = HandleAdResult });
        DebugLogAdState();
      }
    }
    else
    {
      Debug.Log("AdvertNonSkip was not ready");
      // Logs the placement state when the ad is not ready, to show why it was not shown.
      DebugLogAdState();
    }
  }

  private void HandleAdResult(ShowResult result)
  {
    switch (result)
    {
      //entire video watched, give reward
      case ShowResult.Finished:
        // The reward equals the coins earned this run and is added on top of what the death menu
        // already put in the wallet. For example, 40 earned coins make the wallet grow by 80 in
        // total.
        theScoreManager.AddRewardToWallet((int)theScoreManager.getTotalEarnedCoins());
        theScoreManager.UpdateWalletBalance();
        Debug.Log("Entire Video Watched, " + theScoreManager.getTotalEarnedCoins() + " coins");
        break;

      // Skipped and failed ads give no reward.
      case ShowResult.Skipped:
        Debug.Log("5 second skip ad");
        break;

      //failed Ad
      case ShowResult.Failed:
        Debug.Log("User failed to launch the ad.");
        break;
    }
  }

  //printing to log the Ad State after usage
  private void DebugLogAdState()
  {
    // With no placement id this reports the default placement, not necessarily the one just shown.
    switch (Advertisement.GetPlacementState())
    {
      case PlacementState.Ready:
        Debug.Log("Ready, " + "Placement is ready to be shown an advertisement from");
        break;
      case PlacementState.NotAvailable:
        Debug.Log("NotAvailable, " + "Placement is not available");
        break;
      case PlacementState.Disabled:
        Debug.Log("Disabled, " + "Placement has been disabled");
        break;
      case PlacementState.Waiting:
        Debug.Log("Waiting, " + "Placement is waiting to be ready");
        break;
      case PlacementState.NoFill:
        Debug.Log("NoFill, " + "Placement has no advertisements to show");
        break;
    }
  }
}
