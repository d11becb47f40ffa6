using UnityEngine;

/// <summary>The settings of a pool: the object it copies and how many it starts with.</summary>
[System.Serializable]
public class ObjectPoolInfo
{
    public GameObject pooledObject;
    public int pooledAmount;
}
