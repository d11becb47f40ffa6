using UnityEngine;
namespace WelveDor.Utilities
{
    /// <summary>
    /// A layer is in the mask when ORing in its bit leaves the mask unchanged.
    /// </summary>
    public static class LayerMaskExtensions
    {
        /// <summary>
        /// Check if an integer value is inside a LayerMask
        /// </summary>
        public static bool IsInMask(this LayerMask layerMask,int layer)
        {
            // Layer 3 gives bit 8; a mask of 9 contains it, a mask of 1 does not.
            return layerMask == (layerMask | (1 << layer));
        }
        public static bool IsInMask(this LayerMask layerMask,GameObject gameObject)
        {
            return layerMask == (layerMask | (1 << gameObject.layer));
        }
    }
}
