/*
 * Whenever its platform is enabled, picks a shape set by the current distance-milestone
 * difficulty. It then spawns CoinMultiplier randomly chosen shapes from that set at random offsets
 * from the platform's position. The offsets are narrowed by the gap between the platform's
 * BoxCollider2D extents and each shape's bounds.
 */
using UnityEngine;

public class CoinSpawnArea : MonoBehaviour
{
	private ScoreObjectGenerator _scoreObjectGenerator;
    private DistanceMilestone _distanceMilestone;

    /// <summary>
    /// Both lookups happen once here; if either is missing, OnEnable returns without spawning.
    /// </summary>
    void Awake() {
        if ( _scoreObjectGenerator == null ) {
			_scoreObjectGenerator = FindObjectOfType<ScoreObjectGenerator>();
		}
        if (!_distanceMilestone)
        {
            _distanceMilestone = FindObjectOfType<DistanceMilestone>();
        }
    }

	/// <summary>
	/// Puts a shape out each time the platform is placed.
	/// </summary>
	void OnEnable() {
		if ( !_scoreObjectGenerator ) {
			return;
		}


        if (!_distanceMilestone)
        {
            return;
        }

        Bounds bounds = GetComponent<BoxCollider2D>().bounds;

        int currentDiff = _distanceMilestone.GetCurrentDifficulty();
        int castIndex = 0;

        // Walks the casts from index 1 and stops at the first whose milestoneRequirement is at or
        // above the current difficulty, so castIndex lands on the entry just before it. For
        // example, requirements 0, 2, 5 give castIndex 1 at difficulty 3, 2 at difficulty 9 and 0
        // at difficulty 2. Entry 0's requirement is never checked.
        for ( int i = 1; i < _scoreObjectGenerator.coinShapeCasts.Length; i++ )
        {
            if ( _scoreObjectGenerator.coinShapeCasts[i].milestoneRequirement >= currentDiff )
            {
                break;
            }
            castIndex++;
        }

        // CoinMultiplier sets how many shapes spawn per enable; the double-point buff raises it to
        // 2 and later returns it to 1.
        for ( int i = 0; i < _scoreObjectGenerator.CoinMultiplier; i++ )
        {
            int index = Random.Range( 0, _scoreObjectGenerator.coinShapeCasts[castIndex].coinShapeCast.shapes.Length );
            Bounds shapeBounds = _scoreObjectGenerator.coinShapeCasts[castIndex].coinShapeCast.shapes[index].bounds;
            // Padding is the box half-size minus the shape half-size. For example, a box
            // half-width of 3 and a shape half-width of 1 allow an x offset from -2 to 2 around
            // transform.position.
            float xPadding = bounds.extents.x - shapeBounds.extents.x;
            float yPadding = bounds.extents.y - shapeBounds.extents.y;
            float randomX = Random.Range( -xPadding, xPadding );
            float randomY = Random.Range( -yPadding, yPadding );

            Vector3 spawnPos = transform.position + new Vector3( randomX, randomY );

            _scoreObjectGenerator.SpawnShape( spawnPos, index, castIndex );
        }
	}
}
