/*
 * Checks where coins are placed and how they are collected, and what each power-up does and when
 * it ends, on a fresh run seeded through GameTest. Each test starts a run and moves game time on
 * with host.Wait or WaitUntil. The power-up tests drop a pooled pick-up 1.5 units ahead of the
 * player with PlaceAhead, so the runner reaches it within the next 0.3 s. Results are read from
 * the score manager, the power-up manager and the player controller, and from state the stub
 * components record, such as isPlaying or an emitted particle count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Coins and power-ups.</summary>
public class ItemTests : GameTest
{
    /// <summary>
    /// Collected coins must drop out of this count: the first test expects it to fall by exactly
    /// the five coins picked up.
    /// </summary>
    static int ActiveCoins => Object.FindObjectsOfType<PickUpPoint>().Length;

    [Fact]
    public void ThePlacedPlatformPutsCoinsOutThatThePlayerCollectsWithSoundAndEffect()
    {
        StartRun();
        host.Frame();
        var coins = Object.FindObjectsOfType<PickUpPoint>().Select(c => c.transform.position).ToList();
        // Rows are matched by height within 0.1 units, so a coin at y -2.25 counts for the -2.2
        // row because |-2.25 + 2.2| = 0.05. Five coins lie at -2.2 between x 18 and 22, three at
        // -0.65 and three at 0.35 before x 30.
        Assert.Equal(5, coins.Count(p => Mathf.Abs(p.y + 2.2f) < 0.1f && p.x >= 18 && p.x <= 22));
        Assert.Equal(3, coins.Count(p => Mathf.Abs(p.y + 0.65f) < 0.1f && p.x < 30));
        Assert.Equal(new[] { 17f, 20f, 23f }, coins.Where(p => Mathf.Abs(p.y - 0.35f) < 0.1f && p.x < 30).Select(p => p.x).OrderBy(x => x));

        WaitUntil(() => Player.transform.position.x > 24);

        Assert.Equal(5, Score.getCoinsDuringRun());
        Assert.Equal(coins.Count - 5, ActiveCoins);
        Assert.True(Find<AudioSource>("CoinSound").isPlaying);
        // The stub's particleCount only adds up Emit calls, so 50 is all that CoinParticles has
        // emitted so far, over the five pick-ups.
        Assert.Equal(50, Find<ParticleSystem>("CoinParticles").particleCount);
    }

    [Fact]
    public void AreasAndRowsPutCoinsOutEachTimeTheirPlatformIsPlacedAndReusedCoinsStartAtRest()
    {
        StartRun();
        for (int run = 0; run < 2; run++)
        {
            Bounds area = Find<CoinSpawnArea>().GetComponent<BoxCollider2D>().bounds;
            var coins = Object.FindObjectsOfType<PickUpPoint>().Select(c => c.transform.position).Where(p => p.x < 30).ToList();
            // Assert.Contains takes the count first, so the spawn area must hold either three or
            // four coins.
            Assert.Contains(coins.Count(p => p.x >= area.min.x && p.x <= area.max.x && p.y >= area.min.y && p.y <= area.max.y), new[] { 3, 4 });
            Assert.Equal(3, coins.Count(p => Mathf.Abs(p.y + 0.65f) < 0.1f));
            Assert.Equal(3, coins.Count(p => Mathf.Abs(p.y - 0.35f) < 0.1f));
            // On the second pass these coins were handed out again after the reset, so a zero
            // velocity shows that reused coins start at rest.
            Assert.All(Object.FindObjectsOfType<PickUpPoint>(), c => Assert.Equal(Vector2.zero, c.GetComponent<Rigidbody2D>().velocity));
            foreach (PickUpPoint coin in Object.FindObjectsOfType<PickUpPoint>())
            {
                coin.GetComponent<Rigidbody2D>().velocity = Vector2.up;
            }
            host.Wait(0.5f);
            GameManager.Instance.Reset();
        }
    }

    [Fact]
    public void DoublePointsRunsForItsDurationThenEnds()
    {
        StartRun();
        host.Wait(0.5f);
        GameObject pickUp = PlaceAhead("DoublePointsPowerUpPool");
        host.Wait(0.5f);

        Assert.False(pickUp.activeSelf);
        Assert.True(Score.shouldDouble);
        Assert.Equal(Color.red, Score.scoreText.color);
        Assert.Equal(2, Find<ScoreObjectGenerator>().CoinMultiplier);
        // With no tier bought, the buff must end within these five seconds, while the tier-2 buff
        // in the next test still holds after six.
        host.Wait(5);
        Assert.False(Score.shouldDouble);
        Assert.Equal(Color.white, Score.scoreText.color);
        Assert.Equal(1, Find<ScoreObjectGenerator>().CoinMultiplier);
    }

    [Fact]
    public void AnUpgradedTierLengthensTheBuff()
    {
        StartRun();
        // The tier is set after the run has started, so the longer buff only shows if the tier is
        // read when the buff begins.
        SaveManager.Saves["Double Points"] = 2;
        host.Wait(0.5f);
        PlaceAhead("DoublePointsPowerUpPool");
        host.Wait(6);
        Assert.True(Score.shouldDouble);
        host.Wait(3.5f);
        Assert.False(Score.shouldDouble);
    }

    [Fact]
    public void ABuffOfTheSameTypeCompletesTheRunningOne()
    {
        StartRun();
        host.Wait(0.5f);
        PlaceAhead("MagnetPowerUpPool");
        host.Wait(0.3f);
        Assert.True(PowerUpManager.Instance.MagnetField.gameObject.activeSelf);

        PlaceAhead("DoublePointsPowerUpPool");
        host.Wait(0.3f);

        Assert.False(PowerUpManager.Instance.MagnetField.gameObject.activeSelf);
        Assert.True(Score.shouldDouble);
    }

    [Fact]
    public void TheMagnetPullsNearbyCoinsTowardThePlayer()
    {
        StartRun();
        host.Wait(0.5f);
        PlaceAhead("MagnetPowerUpPool");
        host.Wait(0.3f);
        Assert.Same(Player.transform, PowerUpManager.Instance.MagnetField.transform.parent);
        GameObject coin = Find<ObjectPool>("CoinPool").GetPooledObjectCopy();
        coin.transform.position = Player.transform.position + new Vector3(0, 3);
        coin.SetActive(true);

        host.Wait(0.3f);

        // The coin was placed three units above the player, so a downward velocity means the field
        // pulls it toward the player.
        Assert.True(coin.GetComponent<Rigidbody2D>().velocity.y < 0);
    }

    [Fact]
    public void InfiniteSlashLiftsTheSlashLimitThenRestoresIt()
    {
        StartRun();
        host.Wait(0.5f);
        PlaceAhead("InfiniteSlashPowerUpPool");
        host.Wait(0.3f);
        Assert.Equal(9999, Controller.currentPlayerState.maxSlashes);
        Assert.Equal(9999, Find<SlashBehaviour>().availableSlashes);

        host.Wait(3);

        Assert.Equal(1, Controller.currentPlayerState.maxSlashes);
        Assert.Equal(1, Find<SlashBehaviour>().maxSlashes);
    }

    [Fact]
    public void SlowMotionLowersTimeAndMusicThenBringsThemBack()
    {
        StartRun();
        // The first enemy is switched off so that the player does not run into it and die while
        // the slowed time is measured.
        GameObject.Find("DumbEnemy(Clone)").SetActive(false);
        host.Wait(0.5f);
        PlaceAhead("SlowMotionPowerUpPool");
        host.Wait(2);
        // A precision of 2 compares values rounded to two decimals: two seconds after the pick-up
        // is placed, time must run at half speed and the music pitch must be 0.875.
        Assert.Equal(0.5f, Time.timeScale, 2);
        Assert.Equal(0.875f, GameManager.Instance.repeatingBGMsample.pitch, 2);

        WaitUntil(() => Time.timeScale == 1, 8);

        Assert.Equal(1, GameManager.Instance.repeatingBGMsample.volume, 2);
    }
}
