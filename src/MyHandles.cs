/*
 * Draws a smooth path through nodePoints as scene gizmos by sampling
 * Tween.TweenMath.CatmullRomPoint along each span between consecutive points and joining the
 * samples with lines. LimitRangeInt clamps neighbour indices so spans at either end reuse the end
 * point.
 */
using UnityEngine;

public class MyHandles : MonoBehaviour {

    public Vector3[] nodePoints;

    private void OnDrawGizmos()
    {

        var selectPos = Vector3.zero;
        var selectPos2 = Vector3.zero;

        float step = 20f;

        // One span per pair of points, so fewer than two points draw nothing; with 4 points, span
        // 0 reads indices 0,0,1,2 and span 2 reads 1,2,3,3.
        for (int i = 0; i < (nodePoints.Length - 1); i++)
        {
            selectPos = Tween.TweenMath.CatmullRomPoint(
               nodePoints[LimitRangeInt(i - 1, nodePoints.Length - 1)],
               nodePoints[LimitRangeInt(i, nodePoints.Length - 1)],
               nodePoints[LimitRangeInt(i + 1, nodePoints.Length - 1)],
               nodePoints[LimitRangeInt(i + 2, nodePoints.Length - 1)], 0f);

           
            // Twenty samples per span, t = 0.05 to 1, each line starting where the last ended.
            for (int j = 1; j <= step; j++)
            {
                selectPos2 = Tween.TweenMath.CatmullRomPoint(
                   nodePoints[LimitRangeInt(i - 1, nodePoints.Length - 1)],
                   nodePoints[LimitRangeInt(i, nodePoints.Length - 1)],
                   nodePoints[LimitRangeInt(i + 1, nodePoints.Length - 1)],
                   nodePoints[LimitRangeInt(i + 2, nodePoints.Length - 1)],
                   j / step);

                Gizmos.DrawLine(selectPos, selectPos2);

                selectPos = selectPos2;
            }


        }



    }


    /// <summary>
    /// Gives 0 for negative t or non-positive max, max for t above it, otherwise t.
    /// </summary>
    int LimitRangeInt(int t, int max , int min = 0)
    {
        if (t < 0 | max <= 0)
        {
            return 0;
        }
        else
        {
            if (t > max)
            {
                return max;
            }

            return t;
        }
    }

}
