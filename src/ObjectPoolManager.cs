using System.Collections.Generic;
using WelveDor.Utilities;

/// <summary>
/// The pools the markers draw from; every pool registers here so a new run resets them all.
/// </summary>
public class ObjectPoolManager : Singleton<ObjectPoolManager>
{
    [System.Serializable]
    public class ObjectPoolPair
    {
        public string name;
        public A_ObjectPool pool;
    }

    public ObjectPoolPair[] powerupPools;
    public ObjectPoolPair[] dumbEnemiesPools;
    public ObjectPoolPair[] waypointEnemies;
    public A_ObjectPool platformPools;

    readonly List<A_ObjectPool> pools = new List<A_ObjectPool>();

    public void Register(A_ObjectPool pool)
    {
        if (!pools.Contains(pool))
        {
            pools.Add(pool);
        }
    }

    public void ResetPools()
    {
        pools.RemoveAll(pool => !pool);
        pools.ForEach(pool => pool.ResetPooledObjects());
    }
}
