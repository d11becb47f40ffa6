/*
 * At start, gives a seeker that has no target yet the scene's Waypoint nearest to this object.
 */
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(WaypointSeeker))]
public class AutoAquireWaypoint : MonoBehaviour {
  void Start() {
    var seeker = GetComponent<WaypointSeeker>();
    if(!seeker.currentTarget) {
      seeker.SetTarget(findNearestWaypoint());
    }
  }

  Waypoint findNearestWaypoint() {
    Waypoint[] waypoints = FindObjectsOfType<Waypoint>();
    // Two passes: first the smallest squared distance, then the first waypoint whose distance
    // equals it exactly; with no waypoints in the scene, Min throws.
    float      closest   = waypoints.Min(wp => Vector3.SqrMagnitude(wp.transform.position - transform.position));
    return waypoints.First(wp => closest == Vector3.SqrMagnitude(wp.transform.position - transform.position));
  }
}
