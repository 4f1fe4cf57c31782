/*
 * Builds a list by cloning a template for each item into content and stacking the clones along the
 * scroll axis, then moves content on drag and scroll-wheel input. RefreshList does the building:
 * it grows, trims, activates and positions clones, gathers each item's data, and resizes content.
 * Scrolling is stored as content.anchoredPosition, and the normalized positions divide that offset
 * by ScrollRange. SetCloner must run first, or RefreshList returns without building anything.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A scroll view whose items are clones of a template, kept in a pool: only the items the list
    /// holds are active, surplus clones are deactivated and reused by the next refresh. Items are laid
    /// out one after another along the scroll axis, m_ContentSpacing apart.
    /// </summary>
    public class LScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        public class ScrollRectEvent : UnityEvent<Vector2> { }

        /// <summary>
        /// Extra clones kept beyond the shown count when RefreshList trims the list.
        /// </summary>
        public int cacheExtendCount;
        public float m_ContentSpacing;
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public float elasticity = 0.1f;
        public bool inertia = true;
        public float decelerationRate = 0.135f;
        public float scrollSensitivity = 1f;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        /// <summary>
        /// Speed in units per second of the last drag step while inertia is on; StopMovement and a
        /// new potential drag set it back to zero.
        /// </summary>
        public Vector2 velocity;

        private int m_PoolSize;
        private string m_PoolName;
        private LPoolDataAction m_GetData;
        private LuaTable m_Owner;
        private LuaTable m_Data;
        /// <summary>
        /// Templates by kind; RefreshList clones kind 0 if present, otherwise whichever entry the
        /// enumeration yields first.
        /// </summary>
        private readonly Dictionary<int, GameObject> m_Cloners = new Dictionary<int, GameObject>();
        private readonly List<GameObject> m_Items = new List<GameObject>();
        private readonly List<object> m_ItemData = new List<object>();
        private int m_ItemCount;
        private bool m_Dragging;

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }

        public float horizontalNormalizedPosition
        {
            // Content scrolls as anchoredPosition.x goes negative. With content 1000 wide and a
            // view 400 wide the range is 600, so x = -300 reads 0.5; content no wider than the
            // view reads 0.
            get { float range = ScrollRange(0); return range <= 0 ? 0 : Mathf.Clamp01(-content.anchoredPosition.x / range); }
            set { SetNormalized(0, value); }
        }

        public float verticalNormalizedPosition
        {
            // The vertical offset is positive as content moves up, so y equal to the range reads
            // 1.
            get { float range = ScrollRange(1); return range <= 0 ? 0 : Mathf.Clamp01(content.anchoredPosition.y / range); }
            set { SetNormalized(1, value); }
        }

        /// <summary>Pool settings: how many clones to keep, the pool's name, where item data comes from, and the script owner.</summary>
        public void SetPoolInfo(int poolSize, string poolName, LPoolDataAction getData, LuaTable owner)
        {
            m_PoolSize = poolSize;
            m_PoolName = poolName;
            m_GetData = getData;
            m_Owner = owner;
        }

        /// <summary>The template cloned for items of the given kind.</summary>
        public void SetCloner(GameObject cloner, int kind)
        {
            m_Cloners[kind] = cloner;
            // The template is hidden so it does not show among the items; clones made from it
            // start inactive until RefreshList activates them.
            if (cloner != null) cloner.SetActive(false);
        }

        /// <summary>Shows count items, reusing pooled clones, and asks for each item's data.</summary>
        public void RefreshList(int count)
        {
            m_ItemCount = count < 0 ? 0 : count;
            GameObject cloner;
            if (!m_Cloners.TryGetValue(0, out cloner))
                foreach (GameObject c in m_Cloners.Values) { cloner = c; break; }
            // Without a template or content nothing is built or hidden, though m_ItemCount already
            // holds the new count.
            if (cloner == null || content == null) return;
            while (m_Items.Count < m_ItemCount)
            {
                GameObject item = Object.Instantiate(cloner, content);
                // A clone's name is the pool name (or the template name) plus its index, e.g. pool
                // "Bag" gives Bag0, Bag1 and so on.
                item.name = (m_PoolName ?? cloner.name) + m_Items.Count;
                m_Items.Add(item);
            }
            // Clones beyond what the pool keeps are destroyed; the rest wait deactivated.
            int keep = Mathf.Max(m_ItemCount + cacheExtendCount, m_PoolSize);
            // The keep size is the larger of count plus cacheExtendCount and m_PoolSize. Count 5,
            // extend 2 and pool 10 keep 10, so twenty earlier clones lose the last ten; clones
            // past the count but within the keep size stay deactivated for reuse.
            while (m_Items.Count > keep)
            {
                Object.Destroy(m_Items[m_Items.Count - 1]);
                m_Items.RemoveAt(m_Items.Count - 1);
            }
            m_ItemData.Clear();
            Vector2 size = Vector2.zero;
            for (int i = 0; i < m_Items.Count; i++)
            {
                GameObject item = m_Items[i];
                bool shown = i < m_ItemCount;
                item.SetActive(shown);
                if (!shown) continue;
                RectTransform rt = item.transform as RectTransform;
                Vector2 itemSize = rt != null ? rt.sizeDelta : Vector2.zero;
                // Items stack downward when vertical is set, even if horizontal is set too, and
                // rightward otherwise, each at the running total of sizes plus spacing.
                if (rt != null) rt.anchoredPosition = vertical ? new Vector2(0, -size.y) : new Vector2(size.x, 0);
                size += itemSize + new Vector2(m_ContentSpacing, m_ContentSpacing);
                m_ItemData.Add(m_GetData != null ? m_GetData(i) : null);
            }
            // Drops the spacing added after the last item. Three items 100 high with spacing 10
            // sit at 0, -110 and -220, and the content ends 320 high, not 330.
            if (m_ItemCount > 0) size -= new Vector2(m_ContentSpacing, m_ContentSpacing);
            content.sizeDelta = new Vector2(vertical ? content.sizeDelta.x : size.x, vertical ? size.y : content.sizeDelta.y);
        }

        /// <summary>Takes a new data table and shows one item per entry.</summary>
        public void RefreshData(LuaTable data)
        {
            m_Data = data;
            // data is dereferenced for its length, so a null table throws here.
            RefreshList(data.Length);
        }

        public void Rebuild(CanvasUpdate executing) { }

        public void LayoutComplete() { }

        public void GraphicUpdateComplete() { }

        public override bool IsActive() { return base.IsActive() && content != null; }

        public void StopMovement() { velocity = Vector2.zero; }

        public void OnScroll(PointerEventData data)
        {
            if (!IsActive()) return;
            Vector2 delta = data.scrollDelta;
            // Negating y makes a positive wheel delta move content down, toward the start of a
            // downward-stacked list.
            delta.y *= -1;
            // With a single scroll axis, a wheel delta mostly along the other axis is moved onto
            // the scroll axis, so a sideways wheel still scrolls a vertical list.
            if (vertical && !horizontal) { if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) delta.y = delta.x; delta.x = 0; }
            if (horizontal && !vertical) { if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x)) delta.x = delta.y; delta.y = 0; }
            MoveContent(delta * scrollSensitivity);
        }

        public void OnInitializePotentialDrag(PointerEventData eventData) { velocity = Vector2.zero; }

        public void OnBeginDrag(PointerEventData eventData) { if (IsActive()) m_Dragging = true; }

        public void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || !IsActive()) return;
            Vector2 delta = eventData.delta;
            if (!horizontal) delta.x = 0;
            if (!vertical) delta.y = 0;
            MoveContent(delta);
            // Velocity is this step's delta per second, e.g. 12 units over 0.02 s gives 600.
            if (inertia && Time.unscaledDeltaTime > 0) velocity = delta / Time.unscaledDeltaTime;
        }

        public void OnEndDrag(PointerEventData eventData) { m_Dragging = false; }

        private void MoveContent(Vector2 delta)
        {
            if (content == null) return;
            Vector2 pos = content.anchoredPosition + delta;
            if (movementType == MovementType.Clamped)
            {
                // Clamped keeps x within [-range, 0] and y within [0, range], matching the sign
                // conventions of the normalized positions.
                pos.x = Mathf.Clamp(pos.x, -ScrollRange(0), 0);
                pos.y = Mathf.Clamp(pos.y, 0, ScrollRange(1));
            }
            content.anchoredPosition = pos;
            onValueChanged.Invoke(normalizedPosition);
        }

        private float ScrollRange(int axis)
        {
            if (content == null) return 0;
            RectTransform view = transform as RectTransform;
            float viewSize = view != null ? view.rect.size[axis] : 0;
            return content.sizeDelta[axis] - viewSize;
        }

        private void SetNormalized(int axis, float value)
        {
            if (content == null) return;
            float range = ScrollRange(axis);
            Vector2 pos = content.anchoredPosition;
            pos[axis] = axis == 0 ? -value * range : value * range;
            content.anchoredPosition = pos;
            onValueChanged.Invoke(normalizedPosition);
        }
    }
}
