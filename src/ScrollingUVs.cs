using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls a RawImage's texture by shifting its uvRect each frame by velocity times speedScale,
/// unless paused.
/// </summary>
public class ScrollingUVs : MonoBehaviour {

	/// <summary>
	/// Defaults to speedScale 1 and not paused; velocity starts at zero, so nothing moves until it
	/// is set.
	/// </summary>
	[SerializeField]
	ScrollingSet ScrollingParametres = new ScrollingSet
	{
		speedScale = 1,
		paused = false
	};

	/// <summary>
	/// ScrollingSet is a struct, so this returns a copy; changing the copy does not affect
	/// scrolling.
	/// </summary>
	public ScrollingSet CurrentScrollingParametres
	{
		get
		{
			return ScrollingParametres;
		}
	}

	public bool Paused
	{
		get
		{
			return ScrollingParametres.paused;
		}

		set
		{
			ScrollingParametres.paused = value;
		}
	}

	public float SpeedScale
	{
		get
		{
			return ScrollingParametres.speedScale;
		}

		internal set
		{
			ScrollingParametres.speedScale = value;
		}
	}

	[System.Serializable]
	public struct ScrollingSet
	{
		public Vector2 velocity;
		public bool paused;
		public float speedScale;
	};

	void LateUpdate()
	{
		if ( !Paused )
		{
			RawImage raw = GetComponent<RawImage>();
			var rect = raw.uvRect;
			// For example, velocity (0.1, 0) at speedScale 2 shifts the UVs by 0.2 per second.
			// Time.deltaTime is scaled, so the scrolling slows with Time.timeScale.
			rect.position += ScrollingParametres.velocity * ScrollingParametres.speedScale * Time.deltaTime;
			raw.uvRect = rect;
		}
	}
}
