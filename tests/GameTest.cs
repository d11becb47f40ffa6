using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's game on a fresh PlayerPrefs file, as a new player would.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefs = Path.GetTempFileName();
    protected Host host;

    protected GameTest()
    {
        UnityEngine.Random.InitState(1);
    }

    /// <summary>With the tutorial done, unless a test wants a first launch.</summary>
    protected Host Launch(bool tutorialDone = true)
    {
        if (tutorialDone)
        {
            File.WriteAllText(prefs, "IsTutorialDone\t1\nisFirstEverRun\t1\n");
        }
        return host = new Host(prefs);
    }

    protected Host StartRun()
    {
        Launch();
        host.Click("TapToStart");
        return host;
    }

    protected static T Find<T>(string name = null) where T : Component
        => UnityEngine.Object.FindObjectsOfType<T>().First(c => name == null || c.name == name);

    protected static string TextOf(string name) => Find<Text>(name).text;
    protected static GameObject Player => GameManager.Instance.thePlayer;
    protected static PlayerController Controller => Player.GetComponent<PlayerController>();
    protected static ScoreManagerScript Score => GameManager.Instance.TheScoreManager;

    /// <summary>Runs frames until the condition holds, at most the given seconds of game time.</summary>
    protected void WaitUntil(Func<bool> condition, float seconds = 10)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++)
        {
            host.Frame();
        }
        Assert.True(condition(), "timed out");
    }

    /// <summary>Puts a pooled power-up a little ahead of the running player.</summary>
    protected static GameObject PlaceAhead(string pool)
    {
        GameObject item = Find<ObjectPool>(pool).GetPooledObjectCopy();
        item.transform.position = Player.transform.position + new Vector3(1.5f, 0);
        item.SetActive(true);
        return item;
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(prefs);
    }
}
