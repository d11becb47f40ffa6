/*
 * Turns this object's 2D collisions and trigger entries into player deaths. Each contact first
 * goes to the player's death implementation through PlayerController. It then kills the player if
 * the object is in whatWillKill, or if it carries enemyTag while the player is neither slashing
 * nor immortal.
 */
using WelveDor.Utilities;
using UnityEngine;

public class GeneralPlayerKilledCheck : MonoBehaviour
{

    [SerializeField, WelveDor.Utilities.TagSelector]
    private string enemyTag = "Enemy";
    public PlayerController playerController;
    public LayerMask whatWillKill;

    private bool CantDie 
    {
        get
        {
            return playerController.IsSlashing || playerController.IsImmortal;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The death implementation sees the object before any kill can be triggered for it.
        DoPreDeathCheck(collision.gameObject);
        DoDeathCheck(collision.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        DoPreDeathCheck(collision.gameObject);
        DoDeathCheck(collision.gameObject);
    }

    private void DoPreDeathCheck(GameObject gameObject)
    {
        if (gameObject)
        {
            playerController.DoPreDeathCheck(gameObject);
        }
    }

    private void DoDeathCheck(GameObject go)
    {
        // Mask hits are checked before CantDie, so they kill even mid-slash or while immortal.
        if (whatWillKill.IsInMask(go))
        {
            playerController.KillPlayer();
            return;
        }
        if (CantDie)
        {
            return;
        }
        if (enemyTag == go.tag)
        {
            playerController.KillPlayer();
        }
    }
}
