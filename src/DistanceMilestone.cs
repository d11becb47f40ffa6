using UnityEngine;

/// <summary>Difficulty grows by one for each milestone distance run this run.</summary>
public class DistanceMilestone : MonoBehaviour
{
    public ScoreManagerScript scoreManager;
    public float milestoneDistance = 100f;

    public int GetCurrentDifficulty()
    {
        return (int)(scoreManager.getDistanceDuringRun() / milestoneDistance);
    }
}
