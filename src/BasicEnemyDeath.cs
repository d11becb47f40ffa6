using UnityEngine;

/// <summary>
/// Knocks the enemy along the killing direction and plays its death, which disables it.
/// </summary>
public class BasicEnemyDeath : DeathScript
{
    public float knockbackSpeed = 4f;

    /// <summary>A pooled enemy that comes back is alive again, and at rest.</summary>
    protected void OnEnable()
    {
        Consigned = false;
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        if (body)
        {
            body.velocity = Vector2.zero;
        }
    }

    public override void DoDeath(GameObject killer, Vector2 direction)
    {
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        if (body)
        {
            body.velocity = direction.normalized * knockbackSpeed;
        }
        GetComponentInChildren<Animator>().SetTrigger("Die");
    }
}
