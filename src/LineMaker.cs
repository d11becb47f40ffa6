/*
 * Draws short-lived two-point lines by cloning a template LineRenderer, shifting the endpoints
 * first and destroying each clone after a given time or at the end of the frame. Awake puts the
 * template on the named sorting layer and keeps the component across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LineMaker : MonoBehaviour
{
    [SerializeField] private bool showLines;
    [SerializeField] private LineRenderer lineRenderer;
    [SerializeField] private string layerName;
    [SerializeField] private float lineWidth = 0.1f;

    private void Awake()
    {
        lineRenderer.sortingLayerName = layerName;
        DontDestroyOnLoad(this);
    }

    public void DrawLine(Vector3 start, Vector3 end, Color color, float duration, float depth = 0f)
    {
        Vector3 offset1 = new Vector3(0, 0.5f, 0);
        // Start moves 20% of the way toward end, and both points rise by 0.5: start (0,0,0) and
        // end (10,0,0) give offset2 (2,0,0), so the line runs from (2,0.5,0) to (10,0.5,0).
        Vector3 offset2 = (start - end);
        offset2 *= -0.2f;
        start += offset1 + offset2;
        end += offset1;

        if (!showLines)
            return;

        // depth only shifts z, so it can push a line in front of or behind other sprites without
        // changing its x and y.
        var offset      = new Vector3(0,0,depth);
		// Clones keep the sorting layer that Awake set on the template.
		var tempLine = Instantiate(lineRenderer);
        tempLine.positionCount = 2;
        tempLine.SetPositions(new Vector3[2] {start + offset, end + offset});
        tempLine.useWorldSpace = true;
		tempLine.endColor = Color.white;
        tempLine.endWidth = lineWidth*0.1f;
        tempLine.startWidth = lineWidth*0.5f;
        tempLine.startColor = color;
        // A duration of zero or less keeps the line for just the current frame, through the
        // coroutine below.
        if (duration > 0)
        {
		    Destroy(tempLine.gameObject, duration);
        }
        else
        {
            StartCoroutine(DestroyJustLater(tempLine.gameObject));
        }
	}

    private IEnumerator DestroyJustLater(GameObject go)
    {
        yield return new WaitForEndOfFrame();
        Destroy(go);
    }
}
