/*
 * On enable, aims the seeker at the Waypoint of the object tagged PlayerWaypoint, when one exists.
 */
using UnityEngine;

[RequireComponent(typeof(WaypointSeeker))]
public class AutoAquirePlayer : MonoBehaviour {
  void OnEnable() {
    GameObject player = GameObject.FindGameObjectWithTag("PlayerWaypoint");
    if(player) {
      GetComponent<WaypointSeeker>().SetTarget(player.GetComponent<Waypoint>());
    }
  }
}
