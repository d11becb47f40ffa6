/*
 * Spawn marker that takes a copy from a random waypoint-enemy pool and points its WaypointSeeker
 * at this marker's target. It can also replace the material on all of the copy's skinned meshes.
 */
using UnityEngine;

public class EM_Waypoint : MarkerBase
{
    public Waypoint target;
    public Material overrideMateral;

    public override GameObject GetTargetObject() {
        
        ObjectPoolManager.ObjectPoolPair[] pool = ObjectPoolManager.Instance.waypointEnemies;
        var enemy = pool[Random.Range(0, pool.Length)].pool.GetPooledObjectCopy();
        var move_script = enemy.GetComponent<WaypointSeeker>();
        move_script.SetTarget(target);

        // A null overrideMateral leaves the prefab's materials unchanged; the true argument also
        // reaches inactive children.
        if(overrideMateral) {
            var mesh_renderers = enemy.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            foreach(var mesh_renderer in mesh_renderers) {
                mesh_renderer.material = overrideMateral;
            }
        }

        return enemy;
    }
}
