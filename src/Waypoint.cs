using UnityEngine;

/// <summary>A point that waypoint seekers head for.</summary>
public class Waypoint : MonoBehaviour
{
}
