/*
 * On reset, switches each ResetForTutorial object found active at Awake off and on, re-firing its
 * OnDisable and OnEnable.
 */
using UnityEngine;

public class ResetTutorial : A_SceneDeathActions {
  ResetForTutorial[] resetables = null;
  public override void DoReset() {
    foreach(ResetForTutorial resetable in resetables) {
      // these two calls just reset the object.
      resetable.gameObject.SetActive(false);
      resetable.gameObject.SetActive(true);
    }
  }
  void Awake() {
    resetables = FindObjectsOfType<ResetForTutorial>();
  }
}
