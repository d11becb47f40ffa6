/*
 * Places three pooled coins in a horizontal row centred on a start position.
 */
using UnityEngine;

public class CoinGeneratorScript : MonoBehaviour
{
	public ObjectPool coinPool;
	public float distanceBetweenCoins;

	/// <summary>
	/// Takes three coins from coinPool and places them at x, x - distanceBetweenCoins and x +
	/// distanceBetweenCoins. For example, start x 5 with spacing 1 gives 5, 4 and 6, all at the
	/// start y and z.
	/// </summary>
	public void SpawnCoins(Vector3 startPosition)
	{
		GameObject coin = coinPool.GetPooledObjectCopy();
		coin.transform.position = startPosition;
		coin.SetActive( true );

		GameObject coin2 = coinPool.GetPooledObjectCopy();
		coin2.transform.position = new Vector3( startPosition.x - distanceBetweenCoins, startPosition.y, startPosition.z );
		coin2.SetActive( true );

		GameObject coin3 = coinPool.GetPooledObjectCopy();
		coin3.transform.position = new Vector3( startPosition.x + distanceBetweenCoins, startPosition.y, startPosition.z );
		coin3.SetActive( true );
	}
}
