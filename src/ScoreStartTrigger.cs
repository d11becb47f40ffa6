/*
 * Turns on score counting in the assigned score manager once an object on a player layer enters
 * this trigger or collides with it.
 */
using WelveDor.Utilities;
using UnityEngine;
public class ScoreStartTrigger : MonoBehaviour
{
    public ScoreManagerScript scoreManager;
    public LayerMask whatIsPlayer;

    private void OnTriggerEnter2D(Collider2D other)
    {
      if(whatIsPlayer.IsInMask(other.gameObject)) {
        scoreManager.scoreIncreasing = true;
      }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
      if(whatIsPlayer.IsInMask(collision.gameObject)) {
        scoreManager.scoreIncreasing = true;
      }
    }

};
