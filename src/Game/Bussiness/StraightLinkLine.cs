/*
 * Draws a straight link line as a cloned line prefab, stretched along z from the start point
 * toward the target, with its texture scrolled by a tween. OnCreate builds the object, its
 * material and the tween from const config 77. OnUpdatePos uses lineObj, so it must come after
 * OnCreate. __delete stops the tween and destroys the object and the material.
 */
using System;
using UnityEngine;
using Game;
using Game.Bussiness;
using Game.Logic;
using Game.BussinessData;
using static Game.BussinessData.DT;

namespace Game.Bussiness
{
    public class StraightLinkLine : LinkLineBase
    {
        GameObject lineObj;
        LineRenderer lineRender;
        /// <summary>
        /// Renderer.material returns a per-renderer instance, so colour and offset changes stay on
        /// this line, and __delete destroys it.
        /// </summary>
        Material lineMat;
        CSLeanBase lineAnim;
        /// <summary>
        /// Shared by every straight line; only x is written, so y stays 0.
        /// </summary>
        static Vector2 lineAnimVec2 = Vector2.zero;
        protected override void __delete()
        {
            RemoveLineAnim();
            if (lineObj != null)
            {
                GameObject.Destroy(lineObj);
                lineObj = null;
            }

            if (lineMat != null)
            {
                GameObject.Destroy(lineMat);
                lineMat = null;
            }
        }

        protected override void OnCreate()
        {
            lineObj = AssetMgrProxy.Instance.CloneGameObject(BattleDefine.rangeLine, false);
            CustomUnityUtils.SetParentNormalized(lineObj.transform, BattleDefine.rangeNode.transform);
            lineRender = CustomUnityUtils.GetLineRendererGameObject(lineObj);
            lineMat = lineRender.material;

            // Entry 1 gives the line width and the tween duration. Entry 2 gives how often the
            // texture repeats along the line.
            var data = DT.BattleData.data_const[77].GetArrayInt();
            lineRender.startWidth = data[1];
            lineRender.endWidth = data[1];
            lineMat.SetTextureScale("_MainTex", new Vector2(data[2], 1));
            lineAnim = new CSToFloatValueTween(0, -20, data[1], OnLineAnim);
            lineAnim.Play();
        }

        protected void OnLineAnim(float value)
        {
            lineAnimVec2.x = value;
            lineMat.SetTextureOffset("_MainTex", lineAnimVec2);
        }

        protected void RemoveLineAnim()
        {
            if (lineAnim != null)
            {
                lineAnim.Destroy();
                lineAnim = null;
            }
        }

        protected override void OnUpdatePos(Vector3 beginPos, Vector3 targetPos)
        {
            var line = targetPos - beginPos;
            // Shortens the line by the drag radius, which is kept in thousandths, and clamps at 0.
            // A 5-unit gap with radius 1500 gives 3.5.
            float distance = line.magnitude - param.dragRange.radius * 0.001f;

            if (distance < 0) { distance = 0; }

            lineObj.transform.forward = line.normalized;
            CustomUnityUtils.SetLocalScale(lineObj.transform, 1, 1, distance);
            CustomUnityUtils.SetLocalPosition(lineObj.transform, beginPos.x, beginPos.y, beginPos.z);
        }

        /// <summary>
        /// Turns on the _COLORENABLED_ON keyword and sets _Color from a hex string. ResetColor
        /// turns the keyword off but leaves _Color as set.
        /// </summary>
        protected override void SetColor(String color)
        {
            if (lineMat == null) { return; }

            lineMat.EnableKeyword("_COLORENABLED_ON");
            lineMat.SetColor("_Color", ColorHelper.HexToColor(color));
        }

        protected override void ResetColor()
        {
            if (lineMat == null) { return; }

            lineMat.DisableKeyword("_COLORENABLED_ON");
        }
    }
}
