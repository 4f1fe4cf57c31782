/*
 * Draws one curved link between two positions with its own cloned line prefab and material
 * instance. OnCreate must run before the other methods, since OnUpdatePos uses lineRender without
 * a null check while the color methods return early until the material exists. __delete destroys
 * both, after which the color calls do nothing.
 */
using UnityEngine;

namespace Game.Bussiness
{
    /// 曲线连接线
    public class CurveLinkLine : LinkLineBase
    {
        private GameObject lineObj;
        private LineRenderer lineRender;
        private Material lineMat;

        /// <summary>
        /// The cloned line object and its material instance are destroyed along with this link.
        /// The shared material is left alone.
        /// </summary>
        protected override void __delete()
        {
            base.__delete();

            if (lineObj != null)
            {
                Object.Destroy(lineObj);
                lineObj = null;
            }

            if (lineMat != null)
            {
                Object.Destroy(lineMat);
                lineMat = null;
            }
        }

        protected override void OnCreate()
        {
            // The prefab is cloned under BattleDefine.rangeNode and moved to customLayer3. The
            // renderer that the color and position methods use is taken from the clone.
            lineObj = AssetMgrProxy.Instance.CloneGameObject(BattleDefine.curveLinkLine, false);
            lineObj.transform.SetParentNormalized(BattleDefine.rangeNode.transform);
            lineObj.ChangeLayers(KvData.Layer.customLayer3);
            lineRender = lineObj.GetLineRendererGameObject();
            // material gives this renderer its own instance, so color and grey changes affect
            // only this line.
            lineMat = lineRender.material;

            // Width is fixed at 0.8 at both ends, so the line never tapers.
            lineRender.startWidth = 0.8f;
            lineRender.endWidth = 0.8f;
        }

        protected override void SetColor(string color)
        {
            if (lineMat == null)
            {
                return;
            }

            // The _COLORENABLED_ON keyword has to be on for _Color to apply. ResetColor turns only
            // the keyword off and leaves the stored color on the material.
            lineMat.EnableKeyword("_COLORENABLED_ON");
            lineMat.SetColor("_Color", ColorHelper.HexToColor(color));
        }

        protected void SetGrey(bool flag)
        {
            if (lineMat == null)
            {
                return;
            }

            // The shader float takes exactly 1 for grey and 0 for normal.
            lineMat.SetFloat("_Grey", flag ? 1 : 0);
        }

        protected override void ResetColor()
        {
            if (lineMat == null)
            {
                return;
            }

            lineMat.DisableKeyword("_COLORENABLED_ON");
        }

        protected override void OnUpdatePos(Vector3 beginPos, Vector3 targetPos)
        {
            var dir = targetPos - beginPos;
            var mag = dir.magnitude;
            // The midpoint sits halfway along the straight segment and is then raised in z by half
            // the distance. For begin (0,0,0) and target (10,0,0), mag is 10 and middlePos is
            // (5,0,5). When the two points are equal, Normalize gives a zero vector, so middlePos
            // is just beginPos.
            var middlePos = beginPos + Vector3.Normalize(dir) * (mag * 0.5f);
            middlePos.z += mag * 0.5f;
            var pointCount = 30;
            var pointList = new Vector3[pointCount];
            // The loop runs i from 1 to 30, giving ratios 1/30 up to 1.0 stored at indices 0 to
            // 29. A sample at ratio 0 is never taken, so the first point lies one step along the
            // curve.
            for (int i = 1; i <= pointCount; i++)
            {
                float vRatio = i * (1 / (float) pointCount);
                Vector3 pixelPos = CurveUtils.Curve2(beginPos, middlePos, targetPos, vRatio);
                pointList[i - 1] = pixelPos;
            }

            lineRender.positionCount = pointCount;
            lineRender.SetPositions(pointList);
        }
    }
}
