/*
 * On enable, spawns a line of coins from this position along direction, either from this position
 * as the start or centred on it.
 */
using UnityEngine;

public class CoinVector : MonoBehaviour
{
	public enum PathOrigin
	{
		NORMAL,
		CENTRED
	}

	public ScoreObjectGenerator generator;
	public PathOrigin pathOrigin;
	public int count;
	public float length;
	public Vector3 direction;

	void OnEnable() {
		switch ( pathOrigin ) {
			case PathOrigin.NORMAL:
				// Spacing is length / count, so length 6 with count 3 gives 2. A count of 0 yields
				// an infinite spacing.
				generator.SpawnExternal( transform.position, count, length / count, direction );
				break;

			case PathOrigin.CENTRED:
				generator.SpawnCentred( transform.position, 3, count, -1, direction, 0 );
				break;
		}
	}
}
