using UnityEngine;

/// <summary>
/// What a death of the player does; the player controller holds one at a time.
/// </summary>
public abstract class A_DeathImplementation : MonoBehaviour
{
    PlayerController playerController;

    public PlayerController PlayerController
    {
        get { return playerController; }
        set { playerController = value; }
    }

    /// <summary>Falls back to the game's player, for an implementation that lives in another scene.</summary>
    protected PlayerController _playerController
    {
        get
        {
            if (!playerController)
            {
                playerController = GameManager.Instance.thePlayer.GetComponent<PlayerController>();
            }
            return playerController;
        }
    }

    public abstract bool EndsPlay { get; }
    public abstract void DoDeath();
    public abstract void CheckBeforeDeath(GameObject collidedObject);
    public abstract Vector3 RespawnLocation { get; }
}
