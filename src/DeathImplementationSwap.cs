/*
 * When an object in the player mask touches this collider, either by collision or by trigger, the
 * configured death behaviour is handed to the scene's PlayerController.
 */
using WelveDor.Utilities;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class DeathImplementationSwap : MonoBehaviour
{
    public A_DeathImplementation DeathBehaviourToSwap;
    public LayerMask whatIsPlayer;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        SwapImplementation(collision.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        SwapImplementation(collider.gameObject);
    }

    private void SwapImplementation(GameObject collisionObject)
    {
        if (whatIsPlayer.IsInMask(collisionObject))
        {
            PlayerController player = FindObjectOfType<PlayerController>();
            // The behaviour gets its player reference before the swap, so it is ready when the
            // player starts using it.
            DeathBehaviourToSwap.PlayerController = player;
            player.ChangeDeathImplementations(DeathBehaviourToSwap);
        }
    }
}
