/*
 * Pulls any overlapping object whose name (not tag) contains coinTag toward this object's
 * position, with a force that grows as the object gets closer.
 */
using UnityEngine;

public class MagnetField : MonoBehaviour
{
    [SerializeField]
    private CircleCollider2D c2d;
    [Range(1f,100f)]
    public float power = 1f;
    public string coinTag = "coin";

    void OnTriggerStay2D(Collider2D collision)
    {
        GameObject other = collision.gameObject;
        if (other.name.Contains(coinTag))
        {
            Rigidbody2D rb = other.GetComponent<Rigidbody2D>();
            Vector3 diff = transform.position - other.transform.position;
            float dist = diff.magnitude;
            // The force scale is the field radius over the distance: radius 4, dist 2 and power 3
            // give a pull of 6 toward the center.
            float graph = Mathf.Abs(c2d.radius/ dist );
            Vector3 normalDir = diff/dist;

            rb.AddForce(normalDir * graph * power);
        }
    }
}
