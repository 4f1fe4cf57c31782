/*
 * Holds one glyph quad: four corner offsets, a glyph index, a size and an owning entry. Instances
 * are recycled through a static singly linked free list that reuses next as its link. InitChar
 * fills a quad from font glyph metrics shifted horizontally by a pen offset.
 */
using UnityEngine;

namespace ElteVex.FlyText
{
    public class FlyTextVertex
    {
        public FlyTextVertex next;
        public Vector2 offsetRu;
        public Vector2 offsetRd;
        public Vector2 offsetLu;
        public Vector2 offsetLd;
        //---------------------------------
        //GPU Instance数据
        public int uvIndex;

        public int width;
        public int height;

        public FlyTextEntry hudEntry;

        public static FlyTextVertex inactiveVertexList;
        public int index;

        /// <summary>
        /// Pops the head of the free list or allocates a new node. A reused node keeps its old
        /// fields, including next, so callers must overwrite whatever they use.
        /// </summary>
        public static FlyTextVertex GetVertex()
        {
            FlyTextVertex hv;
            hv = inactiveVertexList;
            if (hv != null)
            {
                inactiveVertexList = hv.next;
            }

            if (hv == null)
            {
                hv = new FlyTextVertex();
            }

            return hv;
        }


        // 释放列表
        public static void ReleaseVertex(FlyTextVertex node)
        {
            // Pushes node onto the head of the list; pushing the same node twice links it to
            // itself.
            if (node != null)
            {
                node.next = inactiveVertexList;
                inactiveVertexList = node;
            }
        }

        /// <summary>
        /// Width is glyphWidth unless maxX exceeds it: glyphWidth 10, minX -2, maxX 12 gives 14,
        /// and minX 1, maxX 12 gives 13.
        /// </summary>
        public static int GetCharWidth(CharacterInfo cInfo)
        {
            int charWidth = cInfo.glyphWidth;
            if (cInfo.maxX > charWidth)
            {
                if (cInfo.minX < 0)
                {
                    charWidth = cInfo.maxX - cInfo.minX;
                }
                else
                {
                    charWidth = cInfo.maxX + cInfo.minX;
                }
            }

            return charWidth;
        }

        /// <summary>
        /// Same width rule as GetCharWidth. Corners store min and max x shifted by offsetX with y
        /// unchanged, so minX 1, maxX 9, offsetX 20 place the quad at x 21..29.
        /// </summary>
        public void InitChar(FlyTextCharInfo charInfo, int offsetX, int uvIndex)
        {
            this.uvIndex = uvIndex;
            var minX = charInfo.minX;
            var maxX = charInfo.maxX;
            var minY = charInfo.minY;
            var maxY = charInfo.maxY;

            width = charInfo.glyphWidth;
            if (maxX > width)
            {
                if (minX < 0)
                    width = maxX - minX;
                else
                    width = maxX + minX;
            }

            height = charInfo.glyphHeight;
            minX += offsetX;
            maxX += offsetX;
            offsetLu.Set(minX, maxY);
            offsetLd.Set(minX, minY);
            offsetRu.Set(maxX, maxY);
            offsetRd.Set(maxX, minY);
        }

        /// <summary>
        /// Identical to the overload above but reads Unity's CharacterInfo directly.
        /// </summary>
        public void InitChar(CharacterInfo charInfo, int offsetX, int uvIndex)
        {
            this.uvIndex = uvIndex;
            var minX = charInfo.minX;
            var maxX = charInfo.maxX;
            var minY = charInfo.minY;
            var maxY = charInfo.maxY;

            width = charInfo.glyphWidth;
            if (maxX > width)
            {
                if (minX < 0)
                    width = maxX - minX;
                else
                    width = maxX + minX;
            }

            height = charInfo.glyphHeight;
            minX += offsetX;
            maxX += offsetX;
            offsetLu.Set(minX, maxY);
            offsetLd.Set(minX, minY);
            offsetRu.Set(maxX, maxY);
            offsetRd.Set(maxX, minY);
        }
    }
}
