/*
 * Puts this object's trail renderer on the sorting layer named by layerName at start.
 */
using UnityEngine;

public class TrailLayer : MonoBehaviour {

    public string layerName;

    TrailRenderer renderer;

    void Start()
    {
        renderer = GetComponent<TrailRenderer>();
        renderer.sortingLayerName = layerName;
    }

}
