/*
 * Small float helpers for choosing the lesser or greater of two values and for keeping a value
 * within a range.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace WelveDor.Utilities
{
    public static class MathSP
    {

        /// <summary>
        /// On a tie, or when either value is NaN, the second argument is returned.
        /// </summary>
        public static float lesser(float f, float s)
        {
            if (f < s)
            {
                return f;
            }

            return s;
        }
        public static float greater(float f, float s)
        {
            if (f > s)
            {
                return f;
            }

            return s;
        }
        /// <summary>
        /// With min above max, max wins: value 3 with min 5 and max 1 gives greater(3,5) = 5, then
        /// lesser(5,1) = 1.
        /// </summary>
        public static float constrain(float value, float min, float max)
        {
            return lesser(greater(value, min), max);
        }
        /// <summary>
        /// Unlike constrain, the min check comes first, so the same input (3, min 5, max 1) returns
        /// 5 here.
        /// </summary>
        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;
            return value;
        }
    }
    
}
