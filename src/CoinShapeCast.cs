/*
 * Holds sets of coin-shape points and, on Start, computes each shape's bounding box from its
 * points.
 */
using UnityEngine;

public class CoinShapeCast : MonoBehaviour
{
	[System.Serializable]
	public struct StarShapes
	{
		public Vector2[] points;
		[System.NonSerialized]
		public Bounds bounds;
	}

	public StarShapes[] shapes;

	void Start() {
		for ( int i = 0; i < shapes.Length; i++ ) {
			// Bounds begin as a zero-size box at the origin, so the result always includes (0,0),
			// even when every point lies to one side of it.
			shapes[i].bounds = new Bounds( Vector3.zero, Vector3.zero );
			for ( int j = 0; j < shapes[i].points.Length; j++ ) {
				shapes[i].bounds.Encapsulate( shapes[i].points[j] );
			}
		}
	}
}
