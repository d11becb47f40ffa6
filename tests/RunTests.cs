/*
 * Covers a run from the blinking main menu through running, jumping, slashing and the super meter,
 * up to death and the death menu's tally. Input goes through host taps, swipes and clicks in
 * pixels on the stub's 1280 by 720 screen: a tap at (1180, 100) jumps, and a swipe from x 400 to
 * 700 across the middle slashes. The waits follow the level's fixed layout: at 3.8 s the first
 * enemy is in reach of a swipe, and with no input the runner hits it and dies.
 */
using UnityEngine;
using Xunit;

/// <summary>Starting, running, jumping, slashing, super slash and death.</summary>
public class RunTests : GameTest
{
    [Fact]
    public void TapToStartStartsARunFromTheBlinkingMainMenu()
    {
        Launch();
        Assert.False(Player.activeSelf);
        float alpha = Find<UnityEngine.UI.Text>("TapToStartText").color.a;
        host.Wait(0.5f);
        Assert.NotEqual(alpha, Find<UnityEngine.UI.Text>("TapToStartText").color.a, 2);

        host.Click("TapToStart");

        Assert.Null(GameObject.Find("MainMenu"));
        Assert.True(Player.activeSelf);
        Assert.Equal(-4, Player.transform.position.x, 0);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheRunnerSpeedsUpAtCheckpointsAndCameraKillZoneAndScoreFollow()
    {
        StartRun();
        WaitUntil(() => Player.transform.position.x > 16);

        float x = Player.transform.position.x;
        // Past x 16 the speed must already be 7.7, with the next speed-up due at x 30.
        Assert.Equal(7.7f, Controller.currentPlayerState.speed, 3);
        Assert.Equal(30, Controller.currentPlayerState.speedUpCheckpoint);
        // The camera leads the player by 3.8 to 4 units, and the kill zone matches the camera's x
        // to one decimal.
        Assert.InRange(Camera.main.transform.position.x, x + 3.8f, x + 4);
        Assert.Equal(Camera.main.transform.position.x, GameObject.Find("KillZone").transform.position.x, 1);
        Assert.InRange(Score.getDistanceDuringRun(), x, x + 3.5f);
        Assert.Equal("Score: " + Mathf.Round(Score.scoreCount), TextOf("ScoreText"));
    }

    [Fact]
    public void TheJumpButtonJumpsAndLandingGivesTheJumpsBack()
    {
        StartRun();
        host.Wait(0.5f);

        host.Tap(1180, 100);
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y > 0);
        host.Tap(1180, 100);
        // Two taps spend both jumps, and the jump button is gone while none are left; one frame
        // after landing both jumps and the button are back.
        Assert.Equal(0, Controller.currentPlayerState.availableJumps);
        Assert.Null(GameObject.Find("JumpButton"));

        WaitUntil(() => Controller.currentPlayerState.grounded, 3);
        host.Frame();
        Assert.Equal(2, Controller.currentPlayerState.availableJumps);
        Assert.NotNull(GameObject.Find("JumpButton"));
    }

    [Fact]
    public void ASwipeSlashesThroughAnEnemyForAKillPointsASlashAndSuperMeter()
    {
        StartRun();
        host.Wait(3.8f);

        // If the camera keeps the stub's default orthographicSize of 5, a pixel is 10 / 720 ≈
        // 0.0139 units, so this 300-pixel swipe spans about 4.2 units.
        host.Swipe(400, 360, 700, 360);
        host.Wait(1.2f);

        Assert.True(Player.activeSelf);
        Assert.Equal(1, Score.getKillsDuringRun());
        // One kill gives 10 kill points and 10 meter, and the spent slash is back within 1.2 s.
        Assert.Equal(10, Score.GetKillPoints());
        Assert.Equal(1, Find<SlashBehaviour>().availableSlashes);
        Assert.Equal(10, Find<SuperSystemScript>().currentMeter, 1);
        Assert.Null(GameObject.Find("DumbEnemy(Clone)"));
    }

    [Fact]
    public void TapModeSlashesTowardTheTappedPoint()
    {
        StartRun();
        SettingsManager.Instance.TapSlashToggle = true;
        host.Wait(0.5f);
        float x = Player.transform.position.x;

        // Tap mode slashes toward (900, 500), up and right of the screen centre, so within 0.25 s
        // the player rises above y -1 and gains over three units.
        host.Tap(900, 500);

        Assert.True(Controller.IsSlashing);
        host.Wait(0.25f);
        Assert.True(Player.transform.position.y > -1);
        Assert.True(Player.transform.position.x > x + 3);
    }

    [Fact]
    public void AFullMeterShowsTheSuperButtonThatGivesEndlessSlashesWhileTheMeterDrains()
    {
        StartRun();
        PlaceAhead("SuperFillPowerUpPool");
        host.Wait(1.5f);
        Assert.NotNull(GameObject.Find("SuperButton"));

        host.Click("SuperButton");

        Assert.Null(GameObject.Find("SuperButton"));
        Assert.True(PowerUpManager.Instance.superIsActive);
        Assert.Equal(9999, Find<SlashBehaviour>().maxSlashes);
        host.Wait(2.5f);
        // Two and a half seconds after the press the meter is draining but not yet empty. Three
        // more seconds end the super, set the slash limit back to 1 and empty the meter.
        Assert.InRange(Find<SuperSystemScript>().currentMeter, 1, 98);
        host.Wait(3);
        Assert.False(PowerUpManager.Instance.superIsActive);
        Assert.Equal(1, Player.GetComponent<SlashBehaviour>().maxSlashes);
        Assert.Equal(0, Find<SuperSystemScript>().currentMeter);
    }

    [Fact]
    public void OnePressRightAfterASuperFillPickUpGivesOneSuper()
    {
        StartRun();
        PlaceAhead("SuperFillPowerUpPool");
        WaitUntil(() => GameObject.Find("SuperButton") != null, 0.5f);

        host.Click("SuperButton");
        host.Wait(1.5f);

        Assert.Null(GameObject.Find("SuperButton"));
        // The single press must start just one super: 1.5 s later the button is still gone and the
        // meter is only partly drained.
        Assert.InRange(Find<SuperSystemScript>().currentMeter, 1, 98);
    }

    [Fact]
    public void ANewRunEndsTheLastRunsBuffsAndMeter()
    {
        StartRun();
        GameObject.Find("DumbEnemy(Clone)").SetActive(false);
        host.Wait(0.5f);
        PlaceAhead("SlowMotionPowerUpPool");
        host.Wait(1.5f);
        PowerUpManager.Instance.ActivateSuperSlash();
        host.Wait(1);

        host.Click("PauseButton");
        host.Click("PauseRestartButton");
        host.Wait(1);

        Assert.Equal(1, Time.timeScale);
        Assert.False(PowerUpManager.Instance.superIsActive);
        Assert.Equal(1, Find<SlashBehaviour>().maxSlashes);
        Assert.Equal(0, Find<SuperSystemScript>().currentMeter);
    }

    [Fact]
    public void HittingAnEnemySlowsTimeThenTheDeathMenuTalliesTheRunIntoTheWallet()
    {
        StartRun();
        WaitUntil(() => Time.timeScale < 1);
        Assert.Equal(0.1f, Time.timeScale, 3);

        WaitUntil(() => GameObject.Find("DeathMenu") != null);

        Assert.Equal(1, Time.timeScale);
        Assert.False(Player.activeSelf);
        Assert.False(Score.scoreIncreasing);
        Assert.Equal("Coins: 5", TextOf("DeathCoins"));
        Assert.Equal("Kills: 0", TextOf("DeathKills"));
        Assert.Equal("Distance: " + (int)Score.getDistanceDuringRun(), TextOf("DeathDistance"));
        int earned = (int)Score.getTotalEarnedCoins();
        // Earned coins are the distance over 50, rounded, plus the five coins collected: a
        // distance of 27.4 gives round(0.548) = 1, so 6 coins. Fresh prefs hold no currency, so
        // the saved wallet equals the earnings.
        Assert.Equal(Mathf.Round(Score.getDistanceDuringRun() / 50) + 5, earned);
        Assert.Equal(earned, SaveManager.Currency.getValue());
        host.Wait(12);
        Assert.Equal(earned.ToString(), TextOf("DeathTotalCoins"));
        Assert.Equal(earned.ToString(), TextOf("DeathWallet"));
        Assert.Equal(Mathf.Round(Score.scoreCount).ToString(), TextOf("DeathScore"));
        Assert.Equal("High Score: " + TextOf("DeathHighScore"), TextOf("HighScoreText"));
        Assert.Equal(TextOf("DeathHighScore"), SaveManager.HighScore.getValue().ToString());
    }

    [Fact]
    public void TheKillZoneKillsEvenAnImmortalSlasher()
    {
        StartRun();
        host.Wait(0.5f);
        host.Swipe(400, 360, 700, 360);
        // The swipe starts a slash, and mid-slash the player is moved to (91.5, -2.2); the run
        // must still end with the death menu.
        Player.transform.position = new Vector3(91.5f, -2.2f);

        WaitUntil(() => GameObject.Find("DeathMenu") != null);
    }
}
