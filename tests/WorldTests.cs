/*
 * Drives the game through a host in integration tests. Each fact launches the game or starts a
 * run, acts with clicks, swipes, taps, waits or direct player moves, then checks scene objects,
 * save values or the prefs file. The facts share the inherited host, player and prefs path. The
 * currency fact replaces the host with a new one over the same prefs file to see what survived
 * quitting. Two facts test Distribution on its own, with no scene.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using WelveDor.Utilities;
using Xunit;

/// <summary>The tutorial, saving, enemies, level pieces and effects.</summary>
public class WorldTests : GameTest
{
    [Fact]
    public void OnFirstLaunchTheTutorialLoadsAndADeathReturnsToTheCheckpointWithItsObjectsReset()
    {
        // With tutorialDone false the launch takes the first-launch path, so the tutorial hint
        // must exist after a short wait.
        Launch(tutorialDone: false);
        host.Wait(0.1f);
        Assert.NotNull(GameObject.Find("TutorialHint"));
        host.Click("TapToStart");
        // After starting, the player must stand at the tutorial start, between x -300 and -299.5.
        Assert.InRange(Player.transform.position.x, -300, -299.5f);
        GameObject enemy = GameObject.Find("TutorialEnemy");
        // Deactivating the enemy lets the test check later that the checkpoint return reactivates
        // it.
        enemy.SetActive(false);

        // The test expects this spot to kill the player. The wait passes only once the player is
        // back left of x -290, with 5 as the time limit.
        Player.transform.position = new Vector3(-248.5f, -2.2f);
        WaitUntil(() => Player.transform.position.x < -290, 5);

        Assert.True(enemy.activeSelf);
        // No death menu may appear: the tutorial checkpoint takes the death instead of ending the
        // run.
        Assert.Null(GameObject.Find("DeathMenu"));
    }

    [Fact]
    public void TheSwapZoneHandsDeathsToTheTutorialCheckpoints()
    {
        Launch(tutorialDone: false);
        host.Wait(0.1f);
        host.Click("TapToStart");
        // A default death comes first. After it, the same fatal spot must still return the player
        // to the checkpoint without a death menu.
        Controller.DefaultDeathImplementation();
        host.Wait(2);

        Player.transform.position = new Vector3(-248.5f, -2.2f);
        WaitUntil(() => Player.transform.position.x < -290, 5);
        Assert.Null(GameObject.Find("DeathMenu"));
    }

    [Fact]
    public void TheTutorialEndRestoresNormalDeathsAndIsSaved()
    {
        Launch(tutorialDone: false);
        host.Wait(0.1f);
        host.Click("TapToStart");

        // The test expects x -22 to be past the tutorial end. Half a second later the tutorial
        // objects are gone and the completion flag reads 1.
        Player.transform.position = new Vector3(-22, -2.2f);
        host.Wait(0.5f);

        Assert.Null(GameObject.Find("TutorialRoot"));
        Assert.Null(GameObject.Find("TutorialHint"));
        Assert.Equal(1, SaveManager.IsTutorialDone.getValue());
        // With the tutorial done, a death at x 91.5 must now end the run with the death menu.
        Player.transform.position = new Vector3(91.5f, -2.2f);
        WaitUntil(() => GameObject.Find("DeathMenu") != null);
        host.Run("quit");
        // Each line in the prefs file holds a tab-separated name and value, so quitting must have
        // written the flag there.
        Assert.Contains("IsTutorialDone\t1", File.ReadAllLines(prefs));
    }

    [Fact]
    public void CurrencyHighScoreTiersAndSettingsOutliveTheProgram()
    {
        StartRun();
        WaitUntil(() => GameObject.Find("DeathMenu") != null);
        // The high score is read after the first death, so it already includes this run's score.
        int highScore = (int)Score.HighScoreCount;
        host.Click("MenuButton");
        host.Click("WatchAdButton");
        host.Click("ShopButton");
        host.Click("Magnet");
        host.Click("BuyButton");
        host.Click("CloseShop");
        host.Click("SettingsButton");
        host.Click("MusicButton");
        int currency = SaveManager.Currency.getValue();
        host.Run("quit");

        // A fresh host over the same prefs file acts as a restart. Every value checked below must
        // come from what the quit wrote.
        host = new Host(prefs);

        Assert.Equal(currency, SaveManager.Currency.getValue());
        Assert.Equal(highScore, SaveManager.HighScore.getValue());
        Assert.Equal(1, SaveManager.Saves["Magnet"]);
        // A single press of the music button must leave the background music muted after the
        // reload.
        Assert.True(GameManager.Instance.repeatingBGMsample.mute);
    }

    [Fact]
    public void WaypointEnemiesChaseDieSlowDisableAndComeBackAlive()
    {
        StartRun();
        var spawner = Find<EnemySpawner>();
        // A spawn at (10, 2) must place a chaser clone exactly there.
        spawner.SpawnEnemy(new Vector3(10, 2));
        GameObject chaser = GameObject.Find("ChaserEnemy(Clone)");
        Assert.Equal(new Vector3(10, 2), chaser.transform.position);
        var seeker = chaser.GetComponent<WaypointSeeker>();
        // A spawned chaser targets the player waypoint, while the placed seeker targets a plain
        // Waypoint.
        Assert.Equal("PlayerWaypoint", seeker.currentTarget.name);
        host.Wait(0.5f);
        // A positive dot product means the velocity points toward the player waypoint.
        Assert.True(Vector2.Dot(chaser.GetComponent<Rigidbody2D>().velocity, GameObject.Find("PlayerWaypoint").transform.position - chaser.transform.position) > 0);
        GameObject placed = GameObject.Find("SeekerEnemy(Clone)");
        Assert.Equal("Waypoint", placed.GetComponent<WaypointSeeker>().currentTarget.name);

        Vector2 before = chaser.GetComponent<Rigidbody2D>().velocity;
        // The kill comes from the right. After 0.3 s the seeker must be disabled and the body
        // slower, and after another 0.5 s the whole object inactive.
        chaser.GetComponent<DeathScript>().DoDeath(Player, Vector2.right);
        host.Wait(0.3f);
        Assert.False(seeker.enabled);
        Assert.True(chaser.GetComponent<Rigidbody2D>().velocity.magnitude < before.magnitude);
        host.Wait(0.5f);
        Assert.False(chaser.activeSelf);

        // Spawning again reuses the same object. The held reference becomes active, its seeker is
        // enabled again and Consigned is cleared.
        spawner.SpawnEnemy(new Vector3(10, 2));
        Assert.True(chaser.activeSelf);
        Assert.True(seeker.enabled);
        Assert.False(chaser.GetComponent<DeathScript>().Consigned);
    }

    [Fact]
    public void AnEnemyKilledJustBeforeARestartStandsAtItsPlaceInTheNextRunAndCanBeSlashed()
    {
        StartRun();
        // At 3.8 s a swipe across the middle of the screen must kill the enemy just before the
        // restart.
        host.Wait(3.8f);
        host.Swipe(400, 360, 700, 360);
        host.Wait(0.3f);

        host.Click("PauseButton");
        host.Click("PauseRestartButton");
        host.Wait(3.7f);

        // In the new run, 3.7 s in, the enemy stands at (30, -2.2). A swipe kills it, counting as
        // 1 kill for this run.
        Assert.Equal(new Vector3(30, -2.2f), GameObject.Find("DumbEnemy(Clone)").transform.position);
        host.Swipe(400, 360, 700, 360);
        host.Wait(1.2f);
        Assert.Equal(1, Score.getKillsDuringRun());
    }

    [Fact]
    public void AnEnemyWithoutATargetHeadsForTheNearestWaypoint()
    {
        StartRun();
        GameObject enemy = Find<ObjectPool>("SeekerEnemyPool").GetPooledObjectCopy();
        // The target is cleared before activation. One frame later the seeker must have picked the
        // nearest waypoint from (70, 0).
        enemy.GetComponent<WaypointSeeker>().currentTarget = null;
        enemy.transform.position = new Vector3(70, 0);
        enemy.SetActive(true);
        host.Frame();
        Assert.Equal("Waypoint", enemy.GetComponent<WaypointSeeker>().currentTarget.name);
    }

    [Fact]
    public void MarkersPlacePooledPiecesAndPoolsGrow()
    {
        StartRun();
        foreach (var marker in Object.FindObjectsOfType<MarkerBase>())
        {
            // Each marker's queued piece must sit within 0.1 of the marker and be active.
            Assert.True((marker.transform.position - marker.GetQueued().transform.position).magnitude < 0.1f);
            Assert.True(marker.GetQueued().activeSelf);
        }
        Assert.Equal(new Vector3(20, -3.25f), Find<PlatformMarker>("PlatformMarker").GetQueued().transform.position);

        var pool = Find<ObjectPool>("ChaserEnemyPool");
        // The first copy is activated, so the next call must return a different object. The second
        // stays inactive, so the third call returns it again.
        GameObject first = pool.GetPooledObjectCopy();
        first.SetActive(true);
        GameObject second = pool.GetPooledObjectCopy();
        Assert.NotSame(first, second);
        Assert.Same(second, pool.GetPooledObjectCopy());
        Assert.Contains(first, pool.GetAllPooledObjects());
        Assert.Contains(second, pool.GetAllPooledObjects());

        int active = Object.FindObjectsOfType<PickUpPoint>().Length;
        // One SpawnCoins call must add exactly three pick-up points.
        Find<CoinGeneratorScript>().SpawnCoins(new Vector3(5, 3));
        Assert.Equal(active + 3, Object.FindObjectsOfType<PickUpPoint>().Length);
    }

    [Fact]
    public void WeightedPicksKeepToTheirUsageLimits()
    {
        var distribution = new Distribution();
        distribution.AddSet(new DistributionChunk { id = 1, weight = 1, limit = new DistributionLimit { interval = 2, maxUsages = 1 } });
        distribution.AddSet(new DistributionChunk { id = 2, weight = 0, limit = new DistributionLimit { interval = 2, maxUsages = 5 } });

        // Chunk 1 is picked first because chunk 2 has weight 0. Its one usage per interval of 2 is
        // then spent.
        Assert.True(distribution.GetNextId(out int first));
        Assert.Equal(1, first);
        // Only the chunk of weight 0 is under its limit.
        Assert.False(distribution.GetNextId(out _));
        Assert.False(distribution.GetNextIdLimited(out _, 5));
        Assert.False(distribution.GetNextIdLimitedArial(out _, 5));
        // After removing chunk 1, only the weight-0 chunk is left, so no pick succeeds.
        distribution.RemoveSet(1);
        // Past the interval the first chunk would be free again.
        Assert.False(distribution.GetNextId(out _));
    }

    [Fact]
    public void APickAmongMoreChunksThanThereAreStillGoesByWeight()
    {
        var distribution = new Distribution();
        distribution.AddSet(new DistributionChunk { id = 1, weight = 0, limit = new DistributionLimit { interval = 2, maxUsages = 5 } });
        distribution.AddSet(new DistributionChunk { id = 2, weight = 1, limit = new DistributionLimit { interval = 2, maxUsages = 5 } });

        // The weight-0 chunk is never chosen, so both limited variants must return id 2 even with
        // a limit of 5 over 2 chunks.
        Assert.True(distribution.GetNextIdLimited(out int limited, 5));
        Assert.True(distribution.GetNextIdLimitedArial(out int arial, 5));

        Assert.Equal(2, limited);
        Assert.Equal(2, arial);
    }

    [Fact]
    public void BoundsCoverEveryColliderOfAPiece()
    {
        StartRun();
        GameObject platform = Find<PlatformMarker>("PlatformMarker").GetQueued();
        // The last child collider is disabled, yet the bounds must still cover it. AddAllBounds
        // must leave it disabled.
        var area = platform.GetComponentsInChildren<Collider2D>().Last();
        area.enabled = false;
        // The default Bounds sit at the origin. A min x of 17 shows the origin is not kept in the
        // result.
        var bounds = new Bounds();

        BoundsUtils.AddAllBounds(platform, ref bounds);

        // The expected span is x 17 to 23 and y -3.5 to 3.75, checked to three decimals.
        Assert.Equal(17, bounds.min.x, 3);
        Assert.Equal(23, bounds.max.x, 3);
        Assert.Equal(-3.5f, bounds.min.y, 3);
        Assert.Equal(3.75f, bounds.max.y, 3);
        Assert.False(area.enabled);
        Assert.True(((LayerMask)(1 << Scenes.GroundLayer)).IsInMask(platform));
        // With the same arguments (5, 10, 3), constrain yields 3 while Clamp yields 10.
        Assert.Equal(3, MathSP.constrain(5, 10, 3));
        Assert.Equal(10, MathSP.Clamp(5, 10, 3));
    }

    [Fact]
    public void SlashEffectsFollowTheSlashAndTheSuperState()
    {
        StartRun();
        // The enemy is hidden so the swipe hits nothing and only the effects are measured.
        GameObject.Find("DumbEnemy(Clone)").SetActive(false);
        host.Wait(0.5f);
        Quaternion standing = Player.transform.rotation;
        // An up-right swipe must tilt the player so that its right vector has y above 0.5. The
        // line effect must be gone within 0.6 s, and the rotation restored.
        host.Swipe(400, 360, 700, 660);

        Assert.True(Player.transform.right.y > 0.5f);
        Assert.NotNull(GameObject.Find("LineTemplate(Clone)"));
        host.Wait(0.6f);
        Assert.Null(GameObject.Find("LineTemplate(Clone)"));
        Assert.Equal(standing.z, Player.transform.rotation.z, 3);

        var background = Find<CanvasRenderer>("Background");
        // The super slash dims the background alpha to 0.3 and plays the lightning. After 5.5 s
        // more, alpha is back to 1 and the trail has been cleared.
        PowerUpManager.Instance.ActivateSuperSlash();
        host.Wait(0.2f);
        Assert.Equal(0.3f, background.GetColor().a, 3);
        Assert.True(Find<ParticleSystem>("Lightning").isPlaying);
        host.Wait(5.5f);
        Assert.Equal(1, background.GetColor().a);
        Assert.True(Find<TrailRenderer>("SuperTrail").clears > 0);
    }

    [Fact]
    public void TouchesLeaveImpactsParticlesFollowAndTheWorldMoves()
    {
        StartRun();
        var spinner = Object.FindObjectsOfType<PowerUpSpinner>().First();
        Quaternion spin = spinner.transform.rotation;
        float bob = spinner.transform.position.y;
        float uv = Find<UnityEngine.UI.RawImage>("Background").uvRect.x;

        // A tap at the screen centre must leave an impact and move the touch particles to the
        // camera's x.
        host.Tap(640, 360);

        Assert.NotNull(GameObject.Find("TouchImpact(Clone)"));
        Assert.Equal(Camera.main.transform.position.x, Find<ParticleSystem>("TouchParticles").transform.position.x, 3);
        host.Wait(1.2f);
        Assert.Null(GameObject.Find("TouchImpact(Clone)"));
        // After 1.2 s the spinner has turned and bobbed, and the background texture has scrolled
        // forward.
        Assert.NotEqual(spin.y, spinner.transform.rotation.y);
        Assert.NotEqual(bob, spinner.transform.position.y);
        Assert.True(Find<UnityEngine.UI.RawImage>("Background").uvRect.x > uv);
    }

    [Fact]
    public void ADeathShakesTheCamera()
    {
        StartRun();
        // A time scale below 1 marks the death. One frame later the camera stops following the
        // player and shakes by 0.2.
        WaitUntil(() => Time.timeScale < 1);
        host.Frame();
        Assert.False(Find<CameraController>().followPlayer);
        Assert.Equal(0.2f, Find<CamShake>().shakeAmount);
    }
}
