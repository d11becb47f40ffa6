/*
 * A death implementation that ends play. Dying restarts the game through the player's GameManager,
 * nothing is checked before death, and respawn uses the GameManager start point.
 */
using WelveDor.Utilities;
using UnityEngine;

public class PlayerKilledCheck : A_DeathImplementation {
    
    private bool CantDie 
    {
        get
        {
            return _playerController.IsSlashing || _playerController.IsImmortal;
        }
    }

    public override bool EndsPlay => true;

    public override void DoDeath()
    {
        _playerController.theGameManager.RestartGame();
    }

    public override void CheckBeforeDeath(GameObject collidedObject)
    {
    }

    public override Vector3 RespawnLocation 
    {
        get 
        {
            return GameManager.Instance.PlayerStartPoint;
        }
    }
}
