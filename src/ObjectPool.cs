using System.Collections.Generic;
using UnityEngine;
using WelveDor.Utilities;

public class ObjectPool : A_ObjectPool
{
	public GameObject pooledObject;
	public int pooledAmount;

	List<GameObject> pooledObjectList;            // List of all pooled object in this instance
	bool initialized;

	protected void Awake()
	{
		Initialize();
	}

	/// <summary>
	/// Runs only once; also called from GetPooledObjectCopy so a request made before this Awake
	/// still finds a filled list.
	/// </summary>
	protected void Initialize()
	{
		if ( initialized )
		{
			return;
		}

		ObjectPoolManager.Instance.Register( this );

		pooledObjectList = new List<GameObject>();

		for ( int i = 0; i < pooledAmount; i++ )
		{
			// Spawn in and store our pooled objects here
			GameObject obj = Instantiate( pooledObject );
			obj.SetActive( false );
			pooledObjectList.Add( obj );
		}

		initialized = true;
	}

	public override void ResetPooledObjects()
	{
		// Makes every pooled object available again.
		pooledObjectList.ForEach( go => go.SetActive( false ) );
	}

	/// <summary>
	/// Returns the first inactive object without activating it; callers must activate it before the
	/// next request. When all are active the pool grows by one and never shrinks.
	/// </summary>
	public override GameObject GetPooledObjectCopy()
	{
		Initialize();

		// Cycle through our list of objects and return the first one that's not active
		for ( int i = 0; i < pooledObjectList.Count; i++ )
		{
			if ( !pooledObjectList[i].activeInHierarchy )
			{
				return pooledObjectList[i];
			}
		}

		GameObject newObj = Instantiate( pooledObject );
		newObj.SetActive( false );
		pooledObjectList.Add( newObj );

		return newObj;
	}

	public override GameObject[] GetAllPooledObjects()
	{
		Initialize();
		return pooledObjectList.ToArray();
	}
}
