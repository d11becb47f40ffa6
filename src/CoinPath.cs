/*
 * Each time the object is enabled, asks a ScoreObjectGenerator to spawn coin lines between this
 * transform and endPoint.
 */
using UnityEngine;

public class CoinPath : MonoBehaviour
{
	public ScoreObjectGenerator generator;
	public Transform endPoint;
	public float padding;
	public int lines;

	void Start() {
		if ( generator == null ) {
			generator = FindObjectOfType<ScoreObjectGenerator>();
		}
	}

	/// <summary>
	/// If generator is not set in the Inspector, the first OnEnable runs before Start has searched
	/// for it, so that first enable spawns nothing.
	/// </summary>
	void OnEnable() {
		if ( !generator ) {
			return;
		}

		generator.Spawn( transform.position, endPoint.transform.position, lines, -1, padding );
	}
}
