/*
 * Base for spawn markers: QueueNext stores an object from the subclass, and DeployQueuedToMarker
 * places it at this marker and activates it, so QueueNext must run first.
 */
using UnityEngine;

using WelveDor.Utilities;

public abstract class MarkerBase : MonoBehaviour
{
    protected GameObject next;

    public abstract GameObject GetTargetObject();

    public GameObject QueueNext() {
        return next = GetTargetObject();
    }

    public GameObject GetQueued() {
        return next;
    }

    public void DeployQueuedToMarker() {
        next.transform.placeAt(transform);
        next.SetActive(true);
    }
}
