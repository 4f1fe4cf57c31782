/*
 * Holds one floating text while it is shown. Init stores where and how long it lives, and SetValue
 * turns the string into one pooled vertex per glyph, laid left to right, then hands the list to a
 * FlyTextMesh. The manager links entries through next into its active and free lists. It calls
 * UpdateFlyTextEntry every frame until isFinish is set, then calls ReleaseVertex to give the
 * vertices back. Init calls Reset first, so a reused entry starts with no vertices, no width and
 * no slot.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElteVex.FlyText
{
    public class FlyTextEntry
    {
        public FlyTextManagerImpl hudMgr;
        public FlyTextEntry next; //下个节点
        public float duration = 0.5f; // 动画时间
        public List<FlyTextVertex> hudVertexList = new List<FlyTextVertex>(); //给mesh的数据
        public float totalTime; //总时间
        public int totalWidth; //总宽度
        public int totalHeight; //总高度
        public float scale;
        public Font font;
        public FlyTextMesh hudMesh; //hudText容器
        public float time; //记录开始时间
        public Vector3 worldPos; //HUD在世界坐标系里面的位置
        public Vector3 moveDir;
        public bool isFinish;
        public int settingIndex;
        public int index;

        public void Reset()
        {
            totalTime = 0;
            totalWidth = 0;
            totalHeight = 0;
            hudMesh = null;
            isFinish = false;
            // No slot until the mesh gives one: a text it turns away has none to release.
            index = -1;
            hudVertexList.Clear();
        }
        public void Init(string value, FlyTextManagerImpl hudMgr, FlyTextMesh hudMesh, Vector3 worldPos, float duration, Vector3 moveDir, int index, float scale)
        {
            Reset();
            this.worldPos = worldPos;
            this.duration = duration;
            this.hudMesh = hudMesh;
            time = Time.time;
            this.moveDir = moveDir;
            settingIndex = index;
            this.hudMgr = hudMgr;
            this.font = hudMgr.font;
            this.scale = scale;
            SetValue(value);
        }
        public void ChangeContext(string prefix, string value)
        {
            // Restarts the timer before rebuilding, so a changed text plays its full duration
            // again.
            ResetState();
            SetValue(value);
        }
        public void ResetState()
        {
            this.time = Time.time;
            this.totalTime = 0;
        }

        public void UpdateFlyTextEntry(FlyTextManagerImpl hudMgr)
        {
            this.totalTime += Time.deltaTime;
            // Progress is elapsed time over duration, clamped to 0..1. With duration 0.5 and 0.016
            // s frames it reaches 1 on the 32nd update (0.512), when the entry is marked finished
            // and left for the manager to remove.
            float lerp = Mathf.Clamp01(this.totalTime / this.duration);
            if (lerp >= 1)
            {
                this.isFinish = true;
                return;
            }
        }

        public void SetValue(string value)
        {
            // A finished entry keeps its text: it is waiting to be removed, so its vertices are
            // not rebuilt.
            if (isFinish) return;

            // Old glyphs go first, so the new string is laid out again from width 0.
            ReleaseVertex();
            foreach (char c in value)
            {
                AddVertex(c);
            }

            this.hudMesh.AddVerticesByString(this.hudVertexList, this);
        }
        static private char ConverStr2Char(string str)
        {
            return (char)(str.GetHashCode() % 65535);
        }

        private void AddVertex(char c)
        {
            FlyTextCharInfo charInfo;
            // Glyphs seen once are cached on the manager and shared by all its entries, so the
            // font is asked only on the first use of each char.
            if (hudMgr.charInfoCache.TryGetValue(c, out charInfo))
            {
                var uvIndex = hudMgr.GetUvIndex(charInfo.index);
                var v = FlyTextVertex.GetVertex();
                v.InitChar(charInfo, this.totalWidth, uvIndex);
                v.hudEntry = this;
                hudVertexList.Add(v);
                // Each glyph is placed at the width so far, then the pen moves right by its width.
                this.totalWidth += v.width;
            }
            else
            {
                CharacterInfo cInfo;
                // A char the font has no glyph for gets no vertex and adds no width, so it is
                // dropped from the shown text.
                if (font.GetCharacterInfo(c, out cInfo))
                {
                    var v = FlyTextVertex.GetVertex();
                    int uvIndex = hudMgr.GetUvIndex(cInfo.index);
                    v.InitChar(cInfo, this.totalWidth, uvIndex);
                    v.hudEntry = this;
                    hudVertexList.Add(v);
                    this.totalWidth += v.width;

                    charInfo = new FlyTextCharInfo(cInfo);
                    hudMgr.charInfoCache.Add(c, charInfo);
                }
            }
        }

        /// <summary>
        /// 中心点对齐
        /// </summary>
        private void MakeCenter()
        {
            var center = new Vector2(this.totalWidth * 0.5f, -this.totalHeight * 0.5f);
            foreach (var i in this.hudVertexList)
            {
                i.offsetLd -= center;
                i.offsetLu -= center;
                i.offsetRd -= center;
                i.offsetRu -= center;
            }
        }

        /// <summary>
        /// 没法preset了,注意涉及到TEXT的操作
        /// </summary>
        public void ReleaseVertex()
        {
            if (this.hudVertexList.Count > 0)
            {
                if (hudMesh != null)
                {
                    // The mesh is told which vertices to drop while they still belong to this
                    // entry, before they go back to the shared pool.
                    this.hudMesh.DelVertexs(this.hudVertexList);
                }
                foreach (var i in this.hudVertexList)
                {
                    // Clearing the back-pointer keeps a pooled vertex from leading to an entry
                    // that may be reused.
                    i.hudEntry = null;
                    FlyTextVertex.ReleaseVertex(i);
                }
                this.hudVertexList.Clear();
            }
            this.totalWidth = 0;
            this.totalHeight = 0;
        }
    }
}
