/*
 * Spawn marker returning a copy from ObjectPoolManager's platform pool.
 */
using UnityEngine;

public class PlatformMarker : MarkerBase
{
    public override GameObject GetTargetObject() {
        return ObjectPoolManager.Instance.platformPools.GetPooledObjectCopy();
    }
}
