using UnityEngine;

/// <summary>Steers its body toward the current waypoint at a set speed while enabled.</summary>
public class WaypointSeeker : MonoBehaviour
{
    public Waypoint currentTarget;
    public float speed = 3f;

    public void SetTarget(Waypoint target)
    {
        currentTarget = target;
    }

    void Update()
    {
        if (!currentTarget)
        {
            return;
        }
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        Vector2 toTarget = currentTarget.transform.position - transform.position;
        body.velocity = toTarget.magnitude > 0.05f ? toTarget.normalized * speed : Vector2.zero;
    }
}
