// Stand-in for Unity's UnityEngine.RectTransform: a Transform placed in its parent's rectangle by anchors,
// pivot, size delta and anchored position. The anchored position is held; the local position follows from it
// and from the parent's rect.
using System;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// Declared only. This stub has no reapplyDrivenProperties event, which Unity's class has.
        /// </summary>
        public delegate void ReapplyDrivenProperties(RectTransform driven);
        private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        private Vector2 m_AnchoredPosition;

        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
        public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Vector2 anchoredPosition { get { return m_AnchoredPosition; } set { m_AnchoredPosition = value; } }

        public Vector3 anchoredPosition3D
        {
            get { return new Vector3(m_AnchoredPosition.x, m_AnchoredPosition.y, m_LocalPosition.z); }
            set
            {
                m_AnchoredPosition = new Vector2(value.x, value.y);
                m_LocalPosition.z = value.z;
            }
        }

        private Rect ParentRect
        {
            get
            {
                var p = m_Parent as RectTransform;
                return p != null ? p.rect : Rect.zero;
            }
        }

        /// <summary>The point in the parent's space that anchoredPosition is measured from.</summary>
        private Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                Vector2 anchor = new Vector2(Mathf.LerpUnclamped(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x),
                    Mathf.LerpUnclamped(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
                return pr.min + Vector2.Scale(pr.size, anchor);
            }
        }

        public override Vector3 localPosition
        {
            get
            {
                Vector2 p = AnchorReference + m_AnchoredPosition;
                return new Vector3(p.x, p.y, m_LocalPosition.z);
            }
            set
            {
                m_AnchoredPosition = new Vector2(value.x, value.y) - AnchorReference;
                m_LocalPosition = value;
            }
        }

        /// <summary>The rectangle in this transform's own space, its origin at the pivot.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = Vector2.Scale(ParentRect.size, m_AnchorMax - m_AnchorMin) + m_SizeDelta;
                return new Rect(-Vector2.Scale(m_Pivot, size), size);
            }
        }

        public Vector2 offsetMin
        {
            get { return m_AnchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
            set
            {
                Vector2 delta = value - offsetMin;
                m_SizeDelta -= delta;
                m_AnchoredPosition += Vector2.Scale(delta, Vector2.one - m_Pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return m_AnchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
            set
            {
                Vector2 delta = value - offsetMax;
                m_SizeDelta += delta;
                m_AnchoredPosition += Vector2.Scale(delta, m_Pivot);
            }
        }

        /// <summary>Bottom-left, top-left, top-right, bottom-right, in local space.</summary>
        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("Calling GetLocalCorners with an array that is null or has less than 4 elements.");
                return;
            }
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("Calling GetWorldCorners with an array that is null or has less than 4 elements.");
                return;
            }
            GetLocalCorners(fourCornersArray);
            Matrix4x4 m = localToWorldMatrix;
            for (int i = 0; i < 4; i++) fourCornersArray[i] = m.MultiplyPoint3x4(fourCornersArray[i]);
        }
    }
}
