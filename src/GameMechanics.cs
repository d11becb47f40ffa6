/*
 * Declares a combo-count callback interface and a serializable pairing of a pool with its pool
 * info.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public interface IComboListener
{
    void apply(int currentCombo);
}

[System.Serializable]
public struct PoolObjectResourceDetails
{
    public ObjectPool pool;
    public ObjectPoolInfo poolInfo;
}
