/*
 * Grows a caller's Bounds to cover every 2D collider under a GameObject, including inactive and
 * disabled ones. It activates the object, then turns each collider on just long enough to read its
 * bounds and puts its enabled state back. CleanUP destroys the object only when wasNull was set.
 */
using System.Linq;
using UnityEngine;

namespace WelveDor.Utilities
{
    public static class BoundsUtils
    {

        public static void AddAllBounds(GameObject objectToCheck, ref Bounds bounds)
        {
            bool wasNull;
            if (wasNull = !objectToCheck)
            {
                objectToCheck = GameObject.Instantiate(objectToCheck);
            }
            objectToCheck.SetActive(true);
            var colliders = objectToCheck.GetComponentsInChildren<Collider2D>();

            // With no colliders, the caller's bounds stay as they were.
            if (colliders.Length == 0)
            {
                CleanUP(objectToCheck, wasNull);
                return;
            }

            var firstCollider = colliders.First();
            var wasEnabled = firstCollider.enabled;

            firstCollider.enabled = true;
            var tempBounds = firstCollider.bounds;

            firstCollider.enabled = wasEnabled;
            // Zero extents count as empty bounds and are replaced by the first collider's.
            // Encapsulating into a default box at the origin would stretch it: a collider centred
            // at (10,10) would give bounds that reach back to (0,0).
            if (bounds.extents == Vector3.zero)
            {
                bounds = tempBounds;
            }

            // The first collider is visited again here, which leaves the bounds unchanged.
            foreach (var col in colliders)
            {
                // Each of the others is enabled for a moment too.
                wasEnabled = col.enabled;
                col.enabled = true;
                bounds.Encapsulate(col.bounds);
                col.enabled = wasEnabled;
            }

            CleanUP(objectToCheck, wasNull);
        }

        private static void CleanUP(GameObject objectToCheck, bool wasNull)
        {
            if (wasNull)
            {
                GameObject.Destroy(objectToCheck);
            }
        }
    }
}
