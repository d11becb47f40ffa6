/*
 * Death handler that does not end play and instead revives the player at the last checkpoint
 * touched. Touching an object on a checkpoint layer records it, and RespawnLocation falls back to
 * the game's start point when none is recorded.
 */
using WelveDor.Utilities;
using UnityEngine;

public class PlayerCheckpointCheck : A_DeathImplementation {
  public LayerMask  whatIsCheckpoint;
  [SerializeField]
  private Transform lastCheckpoint;

  private void Awake() {
    // If the tutorial flag is missing or zero, checkpoint respawns stay active; otherwise the
    // player's default death handling takes over.
    if(SaveManager.IsTutorialDone.tryGetValue(out int val)) {
      if(val != 0) {
        DisableImplementation();
      }
    }
  }

  private void DisableImplementation() {
    _playerController.DefaultDeathImplementation();
  }

  private bool CantDie => _playerController.IsSlashing || _playerController.IsImmortal;
  public override bool EndsPlay => false;

  public void SetCheckpoint(Transform checkpoint) {
    lastCheckpoint = checkpoint;
  }
  private void SendToCheckpoint() {
    _playerController.OnPlayerRevive();
  }

  public override void DoDeath() {
    SendToCheckpoint();
  }

  public override void CheckBeforeDeath(GameObject collidedObject) {
    if(whatIsCheckpoint.IsInMask(collidedObject.layer)) {
      lastCheckpoint = collidedObject.transform;
    }
  }

  public override Vector3 RespawnLocation =>
    lastCheckpoint ? lastCheckpoint.position : GameManager.Instance.PlayerStartPoint;
}
