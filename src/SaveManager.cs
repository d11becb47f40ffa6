using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The saved values, kept in memory in Saves and written to PlayerPrefs; every key the game reads
/// has a default.
/// </summary>
public class SaveManager : MonoBehaviour
{
    public class SaveData
    {
        readonly string key;

        public SaveData(string key)
        {
            this.key = key;
        }

        public int getValue()
        {
            return Saves[key];
        }

        public void setValue(int value)
        {
            Saves[key] = value;
        }

        public bool tryGetValue(out int value)
        {
            return Saves.TryGetValue(key, out value);
        }
    }

    public static Dictionary<string, int> Saves = Defaults();
    public static bool startFinished;

    public static readonly SaveData Currency = new SaveData("Currency");
    public static readonly SaveData HighScore = new SaveData("HighScore");
    public static readonly SaveData SoundOn = new SaveData("SoundOn");
    public static readonly SaveData MusicOn = new SaveData("MusicOn");
    public static readonly SaveData IsTutorialDone = new SaveData("IsTutorialDone");
    public static readonly SaveData isFirstEverRun = new SaveData("isFirstEverRun");

    static Dictionary<string, int> Defaults()
    {
        var defaults = new Dictionary<string, int>
        {
            { "Currency", 0 }, { "HighScore", 0 }, { "SoundOn", 1 }, { "MusicOn", 1 },
            { "IsTutorialDone", 0 }, { "isFirstEverRun", 0 }, { "web1", 0 }, { "web2", 0 }, { "web3", 0 },
        };
        foreach (Upgrades upgrade in Upgrades.UpgradesList)
        {
            defaults[upgrade.upgradeName] = 0;
        }
        return defaults;
    }

    /// <summary>The scene builds this first, so the saved values are loaded before any script reads them.</summary>
    void Awake()
    {
        startFinished = false;
        Saves = Defaults();
        LoadPlayerPrefs();
    }

    void Start()
    {
        PreferenceValueApplier.ReapplyPreferences();
        startFinished = true;
    }

    void OnApplicationQuit()
    {
        SaveToPlayerPrefs();
    }

    /// <summary>A scene change saves too, since the next scene's SaveManager loads the saved values.</summary>
    void OnDestroy()
    {
        SaveToPlayerPrefs();
    }

    public static void SaveToPlayerPrefs()
    {
        foreach (var save in Saves)
        {
            PlayerPrefs.SetInt(save.Key, save.Value);
        }
        PlayerPrefs.Save();
    }

    public static void LoadPlayerPrefs()
    {
        foreach (string key in Saves.Keys.ToList())
        {
            if (PlayerPrefs.HasKey(key))
            {
                Saves[key] = PlayerPrefs.GetInt(key);
            }
        }
    }

    /// <summary>Sets the field to the upgrade's value at its saved tier; a key that is no upgrade leaves it alone.</summary>
    public static void ApplyToField(ref float field, string key)
    {
        Upgrades upgrade = Upgrades.UpgradesList.FirstOrDefault(u => u.upgradeName == key);
        if (upgrade != null)
        {
            field = upgrade.getValueAtTier(Saves[key]);
        }
    }
}
