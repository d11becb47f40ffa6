/*
 * Takes an enemy from EnemyPool, moves it to the given position and activates it.
 */
using UnityEngine;
using DG.Tweening;
public class EnemySpawner : MonoBehaviour
{
	public ObjectPool EnemyPool;

	public void SpawnEnemy(Vector3 startPosition)
	{
		GameObject enemy = EnemyPool.GetPooledObjectCopy();
		enemy.transform.position = startPosition;
		enemy.SetActive( true );
	}
}
