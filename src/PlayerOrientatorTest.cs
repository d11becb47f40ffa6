/*
 * Keeps this object's PlayerOrientator orientation-locked exactly while this component is enabled.
 */
using UnityEngine;

public class PlayerOrientatorTest : MonoBehaviour {
  private void OnEnable() {
    GetComponent<PlayerOrientator>().OrientationLocked = true;
  }
  private void OnDisable() {
    GetComponent<PlayerOrientator>().OrientationLocked = false;
  }

}
