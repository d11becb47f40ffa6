/*
 * Spawn marker returning a pooled copy from a randomly chosen powerup pool.
 */
using UnityEngine;

public class PUM_Basic : MarkerBase
{
    public override GameObject GetTargetObject() {
        ObjectPoolManager.ObjectPoolPair[] pool = ObjectPoolManager.Instance.powerupPools;
        return pool[Random.Range(0, pool.Length)].pool.GetPooledObjectCopy();
    }
}
