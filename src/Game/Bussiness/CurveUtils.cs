/*
 * Evaluates Bézier curves at parameter t. Curve1, Curve2 and Curve4 give the same quadratic point
 * from three control points, and Curve3 gives a cubic one from four. t is not clamped: 0 gives the
 * first point, 1 the last, and values outside that range extrapolate.
 */
namespace Game.Bussiness
{
    using UnityEngine;
    public class CurveUtils
    {
        //抛物线（二次贝塞尔曲线公式公式）
        public static Vector3 Curve1(float t, Vector3 beginPos, Vector3 centerPos, Vector3 endPos)
        {
            float tSquared = t * t;
            float oneMinusT = 1f - t;
            float oneMinusTSquared = oneMinusT * oneMinusT;
            float x1 = beginPos.x;
            float y1 = beginPos.y;
            float z1 = beginPos.z;
            float x2 = centerPos.x;
            float y2 = centerPos.y;
            float z2 = centerPos.z;
            float x3 = endPos.x;
            float y3 = endPos.y;
            float z3 = endPos.z;
            Vector3 curve2 = new Vector3();
            // E.g. t = 0.5 weights begin, center and end by 0.25, 0.5 and 0.25, so the curve bends
            // toward centerPos.
            curve2.x = oneMinusTSquared * x1 + 2f * t * oneMinusT * x2 + tSquared * x3;
            curve2.y = oneMinusTSquared * y1 + 2f * t * oneMinusT * y2 + tSquared * y3;
            curve2.z = oneMinusTSquared * z1 + 2f * t * oneMinusT * z2 + tSquared * z3;
            return curve2;
        }
    
        public static Vector3 Curve2(Vector3 beginPos, Vector3 centerPos, Vector3 endPos, float t)
        {
            return beginPos * (1 - t) * (1 - t) + centerPos * 2 * t * (1 - t) + endPos * t * t;
        }
    
        public static Vector3 Curve3(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            // Nested linear interpolation: each level blends adjacent points by t until one point
            // remains.
            return (1 - t) * ((1 - t) * ((1 - t) * p0 + t * p1) + t * ((1 - t) * p1 + t * p2))
                   + t * ((1 - t) * ((1 - t) * p1 + t * p2) + t * ((1 - t) * p2 + t * p3));
        }
    
    
        public static Vector3 Curve4(Vector3 beginPos, Vector3 centerPos, Vector3 endPos, float t)
        {
            // Gives the same quadratic as Curve2, written as a blend of two linear blends.
            return (beginPos * (1 - t) + centerPos * t) * (1 - t) + (centerPos * (1 - t) + endPos * t) * t;
        }
    }
}
