using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The shop's upgrades. The name is also the save key of the upgrade's tier, and of the buff
/// duration (or passive value) that the upgrade sets.
/// </summary>
public class Upgrades
{
    public static int maxTier = 3;

    public string upgradeName;
    public bool isPowerUp;
    public string general_description;
    public string[] descriptions;
    int[] costs;
    float[] values;

    /// <summary>costs[t] buys tier t; values[t] is what the upgrade gives at tier t.</summary>
    Upgrades(string upgradeName, bool isPowerUp, string general_description, string tierFormat, int[] costs, float[] values)
    {
        this.upgradeName = upgradeName;
        this.isPowerUp = isPowerUp;
        this.general_description = general_description;
        this.costs = costs;
        this.values = values;
        descriptions = values.Select(v => string.Format(tierFormat, v)).ToArray();
    }

    public int getCostAtTier(int tier)
    {
        return costs[tier];
    }

    public float getValueAtTier(int tier)
    {
        return values[tier];
    }

    public static List<Upgrades> UpgradesList = new List<Upgrades>
    {
        new Upgrades("Magnet", true, "Pulls nearby coins to you.", "Lasts {0} s", new[] { 0, 100, 250, 500 }, new[] { 5f, 7f, 9f, 12f }),
        new Upgrades("Double Points", true, "Doubles score and coins.", "Lasts {0} s", new[] { 0, 100, 250, 500 }, new[] { 5f, 7f, 9f, 12f }),
        new Upgrades("Infinite Slash", true, "Slash without limit.", "Lasts {0} s", new[] { 0, 150, 300, 600 }, new[] { 3f, 4f, 5f, 6f }),
        new Upgrades("Slow Motion", true, "Slows the world down.", "Lasts {0} s", new[] { 0, 150, 300, 600 }, new[] { 4f, 5f, 6f, 8f }),
        new Upgrades("Super Duration", false, "Longer super slash.", "Lasts {0} s", new[] { 0, 200, 400, 800 }, new[] { 5f, 6f, 7f, 8f }),
        new Upgrades("Super FillRate", false, "More points for every enemy slashed.", "{0} points a kill", new[] { 0, 200, 400, 800 }, new[] { 10f, 15f, 20f, 30f }),
    };
}
