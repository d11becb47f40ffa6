using UnityEngine;

/// <summary>A tutorial checkpoint; the lowest priority is the first.</summary>
public class CheckPointInfo : MonoBehaviour
{
    public int CheckPointPriority;
}
