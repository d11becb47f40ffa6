/*
 * Spawn marker returning a copy from PowerUpManager's single powerup pool.
 */
using UnityEngine;

public class PUM_Random : MarkerBase
{
    public override GameObject GetTargetObject() {
        return PowerUpManager.Instance.PowerupPool.GetPooledObjectCopy();
    }
}
