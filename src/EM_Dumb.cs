/*
 * Spawn marker that picks one of the dumb-enemy pools at random and returns a pooled copy from it.
 */
using UnityEngine;

public class EM_Dumb : MarkerBase
{
    public override GameObject GetTargetObject() {
        ObjectPoolManager.ObjectPoolPair[] pool = ObjectPoolManager.Instance.dumbEnemiesPools;

        return pool[Random.Range(0, pool.Length)].pool.GetPooledObjectCopy();
    }
}
