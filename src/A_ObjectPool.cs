/*
 * Abstract base for pools that reset, hand out and list their pooled GameObjects.
 */
using UnityEngine;

public abstract class A_ObjectPool : MonoBehaviour
{
	public abstract void ResetPooledObjects();
	public abstract GameObject GetPooledObjectCopy();
	public abstract GameObject[] GetAllPooledObjects();
}
