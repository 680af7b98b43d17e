using UnityEngine;

namespace Tween
{
    public class TweenMath
    {
        /// <summary>
        /// The point at t (0..1) on the Catmull-Rom span from p1 to p2, with p0 and p3 as the outer
        /// neighbours: t 0 gives p1 and t 1 gives p2.
        /// </summary>
        public static Vector3 CatmullRomPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t;
            float t3 = t2 * t;

            return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}
