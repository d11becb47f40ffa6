/*
 * Extends BasicEnemyDeath so that the WaypointSeeker comes back on when the enemy is enabled. On
 * death the seeker is stopped and its Rigidbody2D velocity is tweened down to a tenth over one
 * second with an OutExpo ease.
 */
using DG.Tweening;
using UnityEngine;

public class WaypointEnemyDeath : BasicEnemyDeath
{
    [SerializeField] protected WaypointSeeker seeker;

    private void OnEnable() 
    {
        base.OnEnable();
        seeker.enabled = true;
    }
    public override void DoDeath(GameObject killer, Vector2 direction)
    {
        base.DoDeath(killer, direction);
        seeker.enabled = false;
        var rb = seeker.GetComponent<Rigidbody2D>();
        DOTween.To(() => rb.velocity, e => rb.velocity = e, rb.velocity * 0.1f, 1f)
        .SetEase(Ease.OutExpo);
        
    }

}
