/*
 * Drives the death, pause, shop, ad, link-reward and settings menus by clicking, sliding and
 * toggling named UI objects through the host. It then reads scene objects, Text contents,
 * SaveManager values and the prefs file. Several tests write the tab-separated prefs file
 * themselves before creating a Host, so the game launches with a chosen saved state: a first run,
 * an ad timestamp, a top tier, a short purse or muted music. Die ends a run without any input,
 * because the runner hits the first enemy within WaitUntil's ten seconds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The death, pause, shop, ads, link reward and settings menus, and the small UI parts.</summary>
public class MenuTests : GameTest
{
    void Die()
    {
        StartRun();
        WaitUntil(() => GameObject.Find("DeathMenu") != null);
    }

    [Fact]
    public void RestartStartsAFreshRunWithTheLevelPlacedAgain()
    {
        Die();

        host.Click("RestartButton");

        Assert.Null(GameObject.Find("DeathMenu"));
        Assert.True(Player.activeSelf);
        // After a restart the player is between x -4 and -3.5, near the run's start at -4, and the
        // first enemy is back at exactly (30, -2.2).
        Assert.InRange(Player.transform.position.x, -4, -3.5f);
        Assert.Equal(0, Score.scoreCount);
        Assert.Equal(new Vector3(30, -2.2f), GameObject.Find("DumbEnemy(Clone)").transform.position);
        Assert.Equal(1, Controller.currentPlayerState.maxSlashes);
    }

    [Fact]
    public void RestartAfterTheFirstRunEverLoadsTheTutorial()
    {
        // An isFirstEverRun of 0 marks this as the first run ever, unlike Launch, which writes 1.
        File.WriteAllText(prefs, "IsTutorialDone\t1\nisFirstEverRun\t0\n");
        host = new Host(prefs);
        host.Click("TapToStart");
        WaitUntil(() => GameObject.Find("DeathMenu") != null);

        Engine.SendInput(Find<DeathMenuScript>().RestartGame);
        // RestartGame stops time at once. Within 0.1 s of frames, time runs again with the
        // tutorial hint up, the player near x -299 and isFirstEverRun saved as 1.
        Assert.Equal(0, Time.timeScale);
        host.Wait(0.1f);

        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("TutorialHint"));
        Assert.InRange(Player.transform.position.x, -300, -298);
        Assert.Equal(1, SaveManager.isFirstEverRun.getValue());
    }

    [Fact]
    public void SkipShowsTheTotalsAtOnce()
    {
        Die();

        host.Click("SkipButton");

        // Totals are shown rounded, so a score of 123.6 must read "124" straight after the skip,
        // and the breakdown text is left empty.
        Assert.Equal(Mathf.Round(Score.scoreCount).ToString(), TextOf("DeathScore"));
        Assert.Equal(Mathf.Round(Score.getTotalEarnedCoins()).ToString(), TextOf("DeathTotalCoins"));
        Assert.Equal("", TextOf("ScoreBreakdown"));
    }

    [Fact]
    public void TheRewardAdPaysTheRunsCoinsAgainOnceARun()
    {
        Die();
        int wallet = Score.getPlayerWallet();
        int earned = (int)Score.getTotalEarnedCoins();

        host.Click("RewardAdButton");
        // The second click must pay nothing: the wallet rises by the run's earnings once, not
        // twice, and DisableAdButtonOverlap is shown.
        host.Click("RewardAdButton");

        Assert.Equal(wallet + earned, Score.getPlayerWallet());
        Assert.Equal(wallet + earned, SaveManager.Currency.getValue());
        Assert.NotNull(GameObject.Find("DisableAdButtonOverlap"));

        host.Click("RestartButton");
        WaitUntil(() => GameObject.Find("DeathMenu") != null);
        host.Frame();
        wallet = Score.getPlayerWallet();
        // A new run lifts the once-a-run limit, so the ad pays that run's earnings again.
        host.Click("RewardAdButton");
        Assert.Equal(wallet + (int)Score.getTotalEarnedCoins(), Score.getPlayerWallet());
    }

    [Fact]
    public void TheRestartAdPaysNothing()
    {
        Die();
        int wallet = Score.getPlayerWallet();

        Find<PlayAd>().ShowAd();

        Assert.Equal(wallet, Score.getPlayerWallet());
    }

    [Fact]
    public void TheMainMenuButtonsReloadOrShowTheMenu()
    {
        Die();
        host.Click("MenuButton");
        Assert.NotNull(GameObject.Find("TapToStartText"));
        Assert.Null(GameObject.Find("DeathMenu"));

        host.Click("TapToStart");
        WaitUntil(() => GameObject.Find("DeathMenu") != null);
        host.Click("MainMenuButton");
        host.Frame();

        Assert.NotNull(GameObject.Find("TapToStartText"));
        Assert.False(Player.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndLowersMusicThenResumesRestartsOrQuits()
    {
        StartRun();
        host.Wait(0.5f);
        host.Click("PauseButton");
        float x = Player.transform.position.x;
        host.Wait(1);
        // While paused, a full second of frames must leave the player exactly where it was, and
        // the music drops to a quarter of its volume.
        Assert.Equal(x, Player.transform.position.x);
        Assert.Equal(0.25f, GameManager.Instance.repeatingBGMsample.volume);
        host.Click("PauseButton");
        // A second PauseButton click while paused does not resume: the button keeps its Play
        // sprite until ResumeButton is used.
        Assert.Equal("Play", Find<Image>("PauseButton").sprite.name);

        host.Click("ResumeButton");
        host.Wait(0.5f);
        // Half a second after resuming, the player must be more than three units on, so it runs
        // faster than six units a second.
        Assert.True(Player.transform.position.x > x + 3);
        Assert.Equal(1, GameManager.Instance.repeatingBGMsample.volume);
        Assert.Equal("Pause", Find<Image>("PauseButton").sprite.name);

        host.Click("PauseButton");
        host.Click("PauseRestartButton");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, GameManager.Instance.repeatingBGMsample.volume);
        Assert.Null(GameObject.Find("PauseMenu"));
        Assert.InRange(Player.transform.position.x, -4, -3.5f);

        SaveManager.Currency.setValue(7);
        host.Click("PauseButton");
        host.Click("PauseQuitButton");
        host.Frame();
        Assert.NotNull(GameObject.Find("TapToStartText"));
        // Currency set to 7 just before quitting stays 7, so quitting from the pause menu neither
        // adds this run's coins nor overwrites the saved value.
        Assert.Equal(7, SaveManager.Currency.getValue());
    }

    [Fact]
    public void TheShopBuildsItemsFromTheUpgradesAndSellsATier()
    {
        Launch();
        SaveManager.Currency.setValue(300);
        host.Click("ShopButton");
        host.Wait(0.1f);
        Assert.Equal(4, Find<ShopTab>().transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));

        host.Click("Magnet");
        Assert.Equal("Lasts 5 s", TextOf("InfoTierNow"));
        Assert.Equal("100", TextOf("InfoCost"));
        // Worked through, 300 coins less the tier cost of 100 leaves 200 in both the shop label
        // and the save. The Magnet tier goes from 0 to 1, its text from 5 s to 7 s and its next
        // cost to 250, and its first box is filled.
        host.Click("BuyButton");

        Assert.Equal("200", TextOf("ShopCurrency"));
        Assert.Equal(200, SaveManager.Currency.getValue());
        Assert.Equal(1, SaveManager.Saves["Magnet"]);
        Assert.Equal("Lasts 7 s", TextOf("InfoTierNow"));
        Transform magnet = Find<ShopTab>().transform.Find("Magnet");
        Assert.Equal("250", magnet.Find("Cost").GetComponent<Text>().text);
        Assert.Equal("BoxFilled", magnet.Find("Boxes/Box1").GetComponent<Image>().sprite.name);

        host.Click("PassivesTab");
        Assert.Null(GameObject.Find("Magnet"));
        Assert.NotNull(GameObject.Find("Super FillRate"));
        host.Click("CloseShop");
        Assert.Equal("200", TextOf("MenuCurrency"));
    }

    [Fact]
    public void ASuperFillRateTierBoughtInTheMenuCountsInTheNextRun()
    {
        Launch();
        SaveManager.Currency.setValue(200);
        host.Click("ShopButton");
        host.Click("PassivesTab");
        host.Click("Super FillRate");
        host.Click("BuyButton");
        host.Click("CloseShop");

        host.Click("TapToStart");
        host.Wait(3.8f);
        host.Swipe(400, 360, 700, 360);
        host.Wait(1.2f);

        // Without this tier the same swipe kill scores 10 in RunTests, so the bought tier raises
        // it to 15.
        Assert.Equal(15, Score.GetKillPoints());
    }

    [Fact]
    public void TheTopTierAndAShortPurseCannotBuy()
    {
        File.WriteAllText(prefs, "IsTutorialDone\t1\nisFirstEverRun\t1\nMagnet\t3\nCurrency\t120\n");
        host = new Host(prefs);
        host.Click("ShopButton");
        host.Wait(0.1f);

        host.Click("Magnet");
        // Magnet at tier 3 is the top tier: its cost reads Max, there is no next-tier text and
        // buying is turned off.
        Assert.Equal("Max", Find<ShopTab>().transform.Find("Magnet/Cost").GetComponent<Text>().text);
        Assert.Equal("", TextOf("InfoTierNext"));
        Assert.False(Find<Button>("BuyButton").interactable);

        host.Click("Infinite Slash");
        // Infinite Slash costs 150, more than the 120 saved, so a short purse also turns the Buy
        // button off.
        Assert.Equal("150", TextOf("InfoCost"));
        Assert.False(Find<Button>("BuyButton").interactable);
    }

    [Fact]
    public void AnItemExpandsAndTheArrowSlidesThePanel()
    {
        Launch();
        host.Click("ShopButton");
        host.Wait(0.1f);
        var item = (RectTransform)Find<ShopTab>().transform.Find("Magnet");

        // The Expand button's onClick is invoked directly, and one frame later the item has grown
        // to a height of 160.
        item.Find("Expand").GetComponent<Button>().onClick.Invoke();
        host.Frame();

        Assert.Equal(160, item.sizeDelta.y);
        Assert.True(item.Find("Details").gameObject.activeSelf);
        var side = Find<RectTransform>("SidePanel");
        float x = side.localPosition.x;
        host.Click("ArrowButton");
        host.Wait(1.5f);
        // A precision of 0 compares whole units: after 1.5 s the side panel has slid 190 units
        // left and the arrow shows the Expand sprite.
        Assert.Equal(x - 190, side.localPosition.x, 0);
        Assert.Equal("Expand", Find<Image>("ArrowButton").sprite.name);

        host.Click("ArrowButton");
        host.Wait(1.5f);
        host.Click("ArrowDownButton");
        host.Wait(1.5f);
        Assert.Equal(x, side.localPosition.x, 0);
        Assert.True(side.localPosition.y < -200);
    }

    [Fact]
    public void AnAdForCoinsPaysThenLocksTheButtonForSixHoursAcrossRestarts()
    {
        Launch();
        host.Click("WatchAdButton");

        Assert.Equal("1000", TextOf("MenuCurrency"));
        Assert.Equal(1000, Score.getPlayerWallet());
        Assert.False(Find<Button>("WatchAdButton").interactable);
        // The lock counts down from six hours, so right after the click the counter reads 05:59:
        // followed by the seconds.
        Assert.StartsWith("05:59:", TextOf("AdCounter"));

        host.Run("quit");
        // Quitting and launching a new Host on the same prefs file keeps both the lock and the
        // 1000 coins, so both were written to the file.
        host = new Host(prefs);
        Assert.False(Find<Button>("WatchAdButton").interactable);
        Assert.Equal("1000", TextOf("MenuCurrency"));
    }

    [Fact]
    public void AnAdTakenSevenHoursAgoNoLongerLocks()
    {
        // The timestamp is written with DateTimeOffset's default ToString, so the game must read
        // that format back; seven hours is past the six-hour lock.
        File.WriteAllText(prefs, $"IsTutorialDone\t1\nadsCDTimeStamp\t{DateTimeOffset.Now.AddHours(-7)}\n");
        host = new Host(prefs);
        Assert.True(Find<Button>("WatchAdButton").interactable);
        Assert.False(Find<Text>("AdCounter").enabled);
    }

    [Fact]
    public void ALinkRewardIsClaimedOnceAndItsMarkerHidesUntilReset()
    {
        Launch();
        host.Click("Link1Button");
        Assert.Equal("200", TextOf("RewardAmount"));

        host.Click("ClaimButton");
        Assert.Equal(200, SaveManager.Currency.getValue());
        // Claiming pays 200 and saves web1 as 1, and the reward panel then closes by itself within
        // 1.1 s.
        Assert.Equal(1, SaveManager.Saves["web1"]);
        Assert.Null(GameObject.Find("Link1Marker"));
        host.Wait(1.1f);
        Assert.Null(GameObject.Find("RewardPanel"));

        host.Click("Link1Button");
        Assert.Null(GameObject.Find("RewardPanel"));
        host.Click("ResetRewardsButton");
        Assert.NotNull(GameObject.Find("Link1Marker"));
    }

    [Fact]
    public void SettingsMuteSoundsAndReachThePlayersTouchHandling()
    {
        Launch();
        host.Click("SettingsButton");
        Assert.Equal(3, Find<Slider>("DragThresholdSlider").value);

        host.Click("SoundButton");
        // The sound button mutes effects such as CoinSound, leaves the music source alone and
        // saves SoundOn as 0.
        Assert.True(Find<AudioSource>("CoinSound").mute);
        Assert.False(GameManager.Instance.repeatingBGMsample.mute);
        Assert.Equal(0, SaveManager.SoundOn.getValue());
        Assert.Equal("SoundButtonOff", Find<Image>("SoundButton").sprite.name);

        host.Slide("DragThresholdSlider", 40);
        host.Slide("TouchWindowSlider", 0.2f);
        host.Toggle("TapSlashToggle");
        // The stub Slider clamps to its limits, so reading 40 back shows that the drag threshold
        // slider's range reaches at least 40.
        Assert.Equal("40", TextOf("DragThresholdValue"));
        Assert.Equal(40, SettingsManager.Instance.DragThreshold);
        Assert.Equal(0.2f, SettingsManager.Instance.TouchWindow);
        Assert.True(SettingsManager.Instance.TapSlashToggle);
    }

    [Fact]
    public void SavedSoundSettingsAreAppliedAtLaunch()
    {
        File.WriteAllText(prefs, "IsTutorialDone\t1\nMusicOn\t0\n");
        host = new Host(prefs);
        // A MusicOn of 0 in the prefs mutes only the music at launch, and the effects stay
        // audible.
        Assert.True(GameManager.Instance.repeatingBGMsample.mute);
        Assert.False(Find<AudioSource>("CoinSound").mute);
    }

    [Fact]
    public void SmallPanelsToggleAndTheQuitButtonSaves()
    {
        Launch();
        host.Click("QuestButton");
        Assert.NotNull(GameObject.Find("QuestPanel"));
        host.Click("QuestButton");
        Assert.Null(GameObject.Find("QuestPanel"));

        host.Click("InfoButton");
        host.Click("TapToStart");
        Assert.False(Player.activeSelf);
        Transform info = GameObject.Find("InfoBackground").transform;
        // BlockingPanel sits directly before InfoBackground among their siblings. The stub raycast
        // puts later siblings on top, so the info panel is hit above the blocker.
        Assert.Equal(info.GetSiblingIndex() - 1, GameObject.Find("BlockingPanel").transform.GetSiblingIndex());
        host.Click("CloseInfoButton");
        Assert.Null(GameObject.Find("BlockingPanel"));

        host.Click("ShopButton");
        Assert.Equal("Upgrades", Find<Text>("Text").text);
        host.Click("ShopHelpButton");
        Assert.NotNull(GameObject.Find("InfoBackground"));
        host.Click("CloseShop");
        host.Click("CloseInfoButton");

        SaveManager.Currency.setValue(42);
        host.Click("QuitButton");
        Assert.False(host.Run("screen"));
        // Quit writes the prefs file at once, as one tab-separated key and value per line.
        Assert.Contains("Currency\t42", File.ReadAllLines(prefs));
    }

    [Fact]
    public void DebugTextPrintsOnTheScenesText()
    {
        Launch();
        var label = new GameObject("DebugLabel");
        Text text = label.AddComponent<Text>();
        label.AddComponent<DebugText>();

        // Print must write to the Text on the same object as the DebugText just added.
        DebugText.instance.Print("hello");

        Assert.Equal("hello", text.text);
    }
}
