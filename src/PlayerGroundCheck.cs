/*
 * Counts ground-layer trigger overlaps on this object. It reports grounded while any overlap
 * remains and flags ground entered during the current frame.
 */
using WelveDor.Utilities;
using UnityEngine;

public class PlayerGroundCheck : MonoBehaviour
{

    public LayerMask whatIsGround;
    /// <summary>
    /// Counting entries and exits keeps the player grounded while moving from one overlapping
    /// ground collider to the next.
    /// </summary>
    int groundedCount;
    int newGround;
    Collider2D col;
    public bool IsGrounded 
    {
        get 
        {
            return groundedCount > 0;
        }
        set 
        {
            // Setting forces the count to 1 for true or to 0 for false.
            groundedCount = System.Convert.ToInt32(value);
        }
    }

    public bool HasNewGround 
    {
        get 
        {
            return newGround > 0;
        }
    }

    void Start()
    {
        col = GetComponent<Collider2D>();
    }

    void LateUpdate()
    {
        // Cleared after Update, so HasNewGround is true only in the frame in which an entry
        // happened.
        newGround = 0;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (whatIsGround.IsInMask(collision.gameObject.layer))
        {
            newGround++;
            groundedCount++;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (whatIsGround.IsInMask(collision.gameObject.layer))
        {
            groundedCount--;
        }
    }
}
