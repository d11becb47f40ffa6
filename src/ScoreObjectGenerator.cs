using UnityEngine;

/// <summary>
/// Puts coins from its pool along lines, rows and shapes.
/// </summary>
public class ScoreObjectGenerator : MonoBehaviour
{
    [System.Serializable]
    public struct ShapeCastEntry
    {
        public int milestoneRequirement;
        public CoinShapeCast coinShapeCast;
    }

    public ObjectPool coinPool;
    public ShapeCastEntry[] coinShapeCasts;
    public float distanceBetweenCoins = 1f;

    /// <summary>1, or 2 under double points.</summary>
    public int CoinMultiplier { get; set; } = 1;

    /// <summary>
    /// Coins from start to end; count below 1 puts one every distanceBetweenCoins. With more than
    /// one line, the lines sit padding apart, side by side around the path.
    /// </summary>
    public void Spawn(Vector3 start, Vector3 end, int lines, int count, float padding)
    {
        Vector3 path = end - start;
        int perLine = count > 0 ? count : Mathf.RoundToInt(path.magnitude / distanceBetweenCoins) + 1;
        Vector3 side = new Vector3(-path.y, path.x).normalized * padding;
        int lineCount = Mathf.RoundToInt(Mathf.Max(1, lines));
        for (int line = 0; line < lineCount; line++)
        {
            Vector3 lineStart = start + side * (line - (lineCount - 1) / 2f);
            for (int i = 0; i < perLine; i++)
            {
                Place(lineStart + path * (perLine == 1 ? 0 : i / (float)(perLine - 1)));
            }
        }
    }

    /// <summary>count coins from start, spacing apart along direction.</summary>
    public void SpawnExternal(Vector3 start, int count, float spacing, Vector3 direction)
    {
        for (int i = 0; i < count; i++)
        {
            Place(start + direction.normalized * spacing * i);
        }
    }

    /// <summary>A row of count coins spacing apart centred on centre; lines below 1 make one line.</summary>
    public void SpawnCentred(Vector3 centre, float spacing, int count, int lines, Vector3 direction, float padding)
    {
        Vector3 half = direction.normalized * spacing * (count - 1) / 2f;
        Spawn(centre - half, centre + half, lines, count, padding);
    }

    /// <summary>A coin on each point of the shape, around position.</summary>
    public void SpawnShape(Vector3 position, int shapeIndex, int castIndex)
    {
        foreach (Vector2 point in coinShapeCasts[castIndex].coinShapeCast.shapes[shapeIndex].points)
        {
            Place(position + (Vector3)point);
        }
    }

    void Place(Vector3 position)
    {
        GameObject coin = coinPool.GetPooledObjectCopy();
        coin.transform.position = position;
        coin.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        coin.SetActive(true);
    }
}
