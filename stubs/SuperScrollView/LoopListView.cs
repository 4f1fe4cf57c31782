// Stand-in for SuperScrollView's LoopListView: a scroll list that keeps only the items near its viewport.
// InitListView takes the item count and a callback that makes the item for an index (the callback gets its
// items from NewListViewItem, which reuses recycled clones of the named prefab). Items follow one another
// along the scroll axis; dragging moves the list, and each frame the items that left the viewport by more
// than the recycle distance are recycled and the gaps near it filled. With snapping on, the list eases the
// nearest item (or the target item) to the viewport's snap point once it is let go.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LoopListView : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public List<ItemPrefabConfData> mItemPrefabDataList = new List<ItemPrefabConfData>();
    public Action<PointerEventData> mOnBeginDragAction;
    public Action<PointerEventData> mOnDragingAction;
    public Action<PointerEventData> mOnEndDragAction;
    public Action<LoopListView, LoopListViewItem> mOnSnapItemFinished;
    public Action<LoopListView, LoopListViewItem> mOnSnapNearestChanged;
    public Vector2 mViewPortSnapPivot = Vector2.zero;

    readonly List<LoopListViewItem> mItemList = new List<LoopListViewItem>();
    readonly Dictionary<string, Stack<LoopListViewItem>> mPools = new Dictionary<string, Stack<LoopListViewItem>>();
    Func<LoopListView, int, LoopListViewItem> mOnGetItemByIndex;
    LoopListViewInitParam mParam = new LoopListViewInitParam();
    ScrollRect mScrollRect;
    bool mListViewInited;
    int mItemTotalCount;
    float mScrollPos;
    int mCurSnapNearestItemIndex = -1;
    int mSnapTargetIndex = -1;
    bool mSnapping;

    public ListItemArrangeType ArrangeType { get; set; } = ListItemArrangeType.TopToBottom;
    public bool IsVertList => ArrangeType == ListItemArrangeType.TopToBottom || ArrangeType == ListItemArrangeType.BottomToTop;
    public int ItemTotalCount => mItemTotalCount;
    public ScrollRect ScrollRect => mScrollRect != null ? mScrollRect : (mScrollRect = GetComponent<ScrollRect>());
    public RectTransform ContainerTrans => ScrollRect != null && ScrollRect.content != null ? ScrollRect.content : transform as RectTransform;
    public bool IsDraging { get; private set; }
    public bool ItemSnapEnable { get; set; }
    /// <summary>
    /// SupportScrollBar is not read in this stub, and the content's size is never changed here.
    /// SuperScrollView sizes the ScrollRect content to the list's estimated full length so that a
    /// scroll bar can track it.
    /// </summary>
    public bool SupportScrollBar { get; set; } = true;
    public int ShownItemCount => mItemList.Count;
    public float ViewPortSize => IsVertList ? ViewPortHeight : ViewPortWidth;
    public float ViewPortWidth => ViewPort.rect.width;
    public float ViewPortHeight => ViewPort.rect.height;
    public int CurSnapNearestItemIndex => mCurSnapNearestItemIndex;

    RectTransform ViewPort => ScrollRect != null && ScrollRect.viewport != null ? ScrollRect.viewport : (RectTransform)transform;
    // +1 when the list grows towards positive x/y, -1 when it grows towards negative.
    float Dir => ArrangeType == ListItemArrangeType.TopToBottom || ArrangeType == ListItemArrangeType.RightToLeft ? -1f : 1f;

    public ItemPrefabConfData GetItemPrefabConfData(string prefabName)
    {
        return mItemPrefabDataList.Find(d => d.mItemPrefab != null && d.mItemPrefab.name == prefabName);
    }

    // The prefab changed: its pooled clones are out of date and are dropped.
    public void OnItemPrefabChanged(string prefabName)
    {
        if (!mPools.TryGetValue(prefabName, out Stack<LoopListViewItem> pool)) return;
        while (pool.Count > 0)
        {
            LoopListViewItem item = pool.Pop();
            if (item != null) Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// In this stub a negative itemTotalCount shows no items, because FillFrom and
    /// MovePanelToItemIndex stop at a count of zero or less and MakeItem rejects every index. In
    /// SuperScrollView a negative count makes an endless list.
    /// </summary>
    public void InitListView(int itemTotalCount, Func<LoopListView, int, LoopListViewItem> onGetItemByIndex, LoopListViewInitParam initParam = null)
    {
        if (initParam != null) mParam = initParam;
        mOnGetItemByIndex = onGetItemByIndex;
        mItemTotalCount = itemTotalCount;
        mListViewInited = true;
        ResetListView();
    }

    public void ResetListView()
    {
        RecycleAll();
        mScrollPos = 0;
        FillFrom(0, 0);
    }

    public void SetListItemCount(int itemCount, bool resetPos = true)
    {
        mItemTotalCount = itemCount;
        if (resetPos)
        {
            MovePanelToItemIndex(0, 0);
            return;
        }
        while (mItemList.Count > 0 && mItemList[mItemList.Count - 1].ItemIndex >= itemCount)
            RecycleAt(mItemList.Count - 1);
        if (mItemList.Count == 0) FillFrom(Mathf.Max(0, itemCount - 1), mScrollPos);
        else RefreshAllShownItem();
    }

    public LoopListViewItem GetShownItemByItemIndex(int itemIndex)
    {
        return mItemList.Find(i => i.ItemIndex == itemIndex);
    }

    public LoopListViewItem GetShownItemByIndex(int index)
    {
        return index >= 0 && index < mItemList.Count ? mItemList[index] : null;
    }

    public LoopListViewItem GetShownItemByIndexWithoutCheck(int index)
    {
        return mItemList[index];
    }

    public int GetIndexInShownItemList(LoopListViewItem item)
    {
        return item == null ? -1 : mItemList.IndexOf(item);
    }

    public void DoActionForEachShownItem(Action<LoopListViewItem, object> action, object param)
    {
        if (action == null) return;
        foreach (LoopListViewItem item in mItemList.ToArray()) action(item, param);
    }

    public LoopListViewItem NewListViewItem(string itemPrefabName)
    {
        return NewListViewItemById(itemPrefabName, -1);
    }

    public LoopListViewItem NewListViewItemById(string itemPrefabName, int itemId)
    {
        LoopListViewItem item = null;
        if (mPools.TryGetValue(itemPrefabName, out Stack<LoopListViewItem> pool))
            while (item == null && pool.Count > 0) item = pool.Pop();
        if (item == null)
        {
            // This stub makes clones one at a time as they are asked for and never reads
            // mInitCreateCount. SuperScrollView creates that many clones of each prefab up front
            // when the list is set up.
            ItemPrefabConfData conf = GetItemPrefabConfData(itemPrefabName);
            if (conf == null)
            {
                Debug.LogError("LoopListView: no item prefab named " + itemPrefabName);
                return null;
            }
            GameObject go = Instantiate(conf.mItemPrefab, ContainerTrans);
            go.name = itemPrefabName;
            item = go.GetComponent<LoopListViewItem>() ?? go.AddComponent<LoopListViewItem>();
            item.ItemPrefabName = itemPrefabName;
            item.Padding = conf.mPadding;
            item.StartPosOffset = conf.mStartPosOffset;
            item.ItemCreatedCheckFrameCount = Time.frameCount;
        }
        item.ItemId = itemId;
        item.ParentListView = this;
        item.gameObject.SetActive(true);
        return item;
    }

    public void OnItemSizeChanged(int itemIndex)
    {
        Relayout();
    }

    public void RefreshItemByItemIndex(int itemIndex)
    {
        int at = mItemList.FindIndex(i => i.ItemIndex == itemIndex);
        if (at < 0) return;
        float start = mItemList[at].StartPos;
        RecycleAt(at);
        LoopListViewItem item = MakeItem(itemIndex);
        if (item == null) return;
        item.StartPos = start;
        mItemList.Insert(at, item);
        Relayout();
    }

    public void MovePanelToItemIndex(int itemIndex, float offset)
    {
        RecycleAll();
        if (mItemTotalCount <= 0) return;
        itemIndex = Mathf.Clamp(itemIndex, 0, mItemTotalCount - 1);
        float start = itemIndex * mParam.mItemDefaultWithPaddingSize;
        mScrollPos = start - offset;
        FillFrom(itemIndex, start);
    }

    public void RefreshAllShownItem()
    {
        if (mItemList.Count == 0) return;
        RefreshAllShownItemWithFirstIndex(mItemList[0].ItemIndex);
    }

    public void RefreshAllShownItemWithFirstIndex(int firstItemIndex)
    {
        float start = mItemList.Count > 0 ? mItemList[0].StartPos : mScrollPos;
        RecycleAll();
        FillFrom(firstItemIndex, start);
    }

    public void RefreshAllShownItemWithFirstIndexAndPos(int firstItemIndex, Vector3 pos)
    {
        RecycleAll();
        FillFrom(firstItemIndex, Dir * (IsVertList ? pos.y : pos.x));
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        IsDraging = true;
        mSnapping = false;
        mOnBeginDragAction?.Invoke(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Only drag deltas move the list here, one to one, with no inertia and no elastic pull
        // past the ends (ClampScroll stops at the first and last items). SuperScrollView lets the
        // ScrollRect move its content, with the ScrollRect's own inertia and movement type.
        mScrollPos -= Dir * (IsVertList ? eventData.delta.y : eventData.delta.x);
        ClampScroll();
        UpdateListView();
        mOnDragingAction?.Invoke(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        IsDraging = false;
        mSnapping = ItemSnapEnable;
        mOnEndDragAction?.Invoke(eventData);
    }

    public Vector3 GetItemCornerPosInViewPort(LoopListViewItem item, ItemCornerEnum corner = ItemCornerEnum.LeftBottom)
    {
        Rect r = item.CachedRectTransform.rect;
        Vector2 at = item.CachedRectTransform.anchoredPosition + ContainerTrans.anchoredPosition;
        switch (corner)
        {
            case ItemCornerEnum.LeftTop: return new Vector3(at.x + r.xMin, at.y + r.yMax, 0);
            case ItemCornerEnum.RightTop: return new Vector3(at.x + r.xMax, at.y + r.yMax, 0);
            case ItemCornerEnum.RightBottom: return new Vector3(at.x + r.xMax, at.y + r.yMin, 0);
            default: return new Vector3(at.x + r.xMin, at.y + r.yMin, 0);
        }
    }

    // Distance of each shown item's centre from the viewport's snap point, along the scroll axis.
    public void UpdateAllShownItemSnapData()
    {
        float frac = IsVertList ? 1f - mViewPortSnapPivot.y : mViewPortSnapPivot.x;
        if (ArrangeType == ListItemArrangeType.BottomToTop || ArrangeType == ListItemArrangeType.RightToLeft) frac = 1f - frac;
        float snap = mScrollPos + frac * ViewPortSize;
        foreach (LoopListViewItem item in mItemList)
            item.DistanceWithViewPortSnapCenter = snap - (item.StartPos + item.ItemSize * 0.5f);
    }

    public void ClearSnapData()
    {
        mSnapTargetIndex = -1;
        mSnapping = false;
    }

    public void SetSnapTargetItemIndex(int itemIndex)
    {
        mSnapTargetIndex = itemIndex;
        mSnapping = true;
    }

    // Snapping is on, or an item was named to snap to.
    bool SnapWanted => ItemSnapEnable || mSnapTargetIndex >= 0;

    public void ForceSnapUpdateCheck()
    {
        mSnapping = SnapWanted;
    }

    public void FinishSnapImmediately()
    {
        if (!mSnapping) return;
        UpdateAllShownItemSnapData();
        LoopListViewItem target = SnapTarget();
        if (target != null) mScrollPos -= target.DistanceWithViewPortSnapCenter;
        FinishSnap(target);
    }

    public void UpdateListView(float distanceForRecycle0, float distanceForRecycle1, float distanceForNew0, float distanceForNew1)
    {
        float viewStart = mScrollPos;
        float viewEnd = mScrollPos + ViewPortSize;
        while (mItemList.Count > 1 && mItemList[0].StartPos + mItemList[0].ItemSizeWithPadding < viewStart - distanceForRecycle0)
            RecycleAt(0);
        while (mItemList.Count > 1 && mItemList[mItemList.Count - 1].StartPos > viewEnd + distanceForRecycle1)
            RecycleAt(mItemList.Count - 1);
        while (mItemList.Count > 0 && mItemList[0].ItemIndex > 0 && mItemList[0].StartPos > viewStart - distanceForNew0)
        {
            LoopListViewItem item = MakeItem(mItemList[0].ItemIndex - 1);
            if (item == null) break;
            item.StartPos = mItemList[0].StartPos - item.ItemSizeWithPadding;
            mItemList.Insert(0, item);
        }
        while (mItemList.Count > 0 && mItemList[mItemList.Count - 1].ItemIndex < mItemTotalCount - 1)
        {
            LoopListViewItem last = mItemList[mItemList.Count - 1];
            if (last.StartPos + last.ItemSizeWithPadding >= viewEnd + distanceForNew1) break;
            LoopListViewItem item = MakeItem(last.ItemIndex + 1);
            if (item == null) break;
            item.StartPos = last.StartPos + last.ItemSizeWithPadding;
            mItemList.Add(item);
        }
        Place();
    }

    // UpdateListView with the recycle and fill distances of the init param.
    void UpdateListView()
    {
        UpdateListView(mParam.mDistanceForRecycle0, mParam.mDistanceForRecycle1, mParam.mDistanceForNew0, mParam.mDistanceForNew1);
    }

    void Update()
    {
        if (!mListViewInited) return;
        UpdateListView();
        UpdateSnap();
    }

    void UpdateSnap()
    {
        if (mItemList.Count == 0 || !SnapWanted) return;
        UpdateAllShownItemSnapData();
        LoopListViewItem nearest = mItemList[0];
        foreach (LoopListViewItem item in mItemList)
            if (Mathf.Abs(item.DistanceWithViewPortSnapCenter) < Mathf.Abs(nearest.DistanceWithViewPortSnapCenter)) nearest = item;
        if (nearest.ItemIndex != mCurSnapNearestItemIndex)
        {
            mCurSnapNearestItemIndex = nearest.ItemIndex;
            mOnSnapNearestChanged?.Invoke(this, nearest);
        }
        if (!mSnapping || IsDraging) return;
        LoopListViewItem target = SnapTarget();
        if (target == null) return;
        float dist = target.DistanceWithViewPortSnapCenter;
        if (Mathf.Abs(dist) <= mParam.mSnapFinishThreshold)
        {
            mScrollPos -= dist;
            FinishSnap(target);
            return;
        }
        // Each frame this stub moves the list a fixed share of the remaining distance, deltaTime
        // over mSmoothDumpRate capped at 1. SuperScrollView eases the snap with Mathf.SmoothDamp,
        // using mSmoothDumpRate as the smoothing time.
        mScrollPos -= dist * Mathf.Clamp01(Time.deltaTime / Mathf.Max(mParam.mSmoothDumpRate, 0.0001f));
        Place();
    }

    LoopListViewItem SnapTarget()
    {
        if (mSnapTargetIndex >= 0) return GetShownItemByItemIndex(mSnapTargetIndex);
        return GetShownItemByItemIndex(mCurSnapNearestItemIndex);
    }

    void FinishSnap(LoopListViewItem target)
    {
        mSnapping = false;
        mSnapTargetIndex = -1;
        Place();
        if (target != null) mOnSnapItemFinished?.Invoke(this, target);
    }

    LoopListViewItem MakeItem(int itemIndex)
    {
        if (mOnGetItemByIndex == null || itemIndex < 0 || itemIndex >= mItemTotalCount) return null;
        LoopListViewItem item = mOnGetItemByIndex(this, itemIndex);
        if (item == null) return null;
        item.ItemIndex = itemIndex;
        item.ParentListView = this;
        return item;
    }

    void FillFrom(int itemIndex, float startPos)
    {
        if (mItemTotalCount <= 0) return;
        LoopListViewItem item = MakeItem(Mathf.Clamp(itemIndex, 0, mItemTotalCount - 1));
        if (item == null) return;
        item.StartPos = startPos;
        mItemList.Add(item);
        UpdateListView();
    }

    // After a size change: each item starts where the one before it ends.
    void Relayout()
    {
        for (int i = 1; i < mItemList.Count; i++)
            mItemList[i].StartPos = mItemList[i - 1].StartPos + mItemList[i - 1].ItemSizeWithPadding;
        Place();
    }

    void ClampScroll()
    {
        if (mItemList.Count == 0) return;
        LoopListViewItem first = mItemList[0];
        LoopListViewItem last = mItemList[mItemList.Count - 1];
        if (last.ItemIndex == mItemTotalCount - 1)
            mScrollPos = Mathf.Min(mScrollPos, Mathf.Max(first.StartPos, last.StartPos + last.ItemSize - ViewPortSize));
        if (first.ItemIndex == 0) mScrollPos = Mathf.Max(mScrollPos, first.StartPos);
    }

    void Place()
    {
        RectTransform container = ContainerTrans;
        if (container != null)
            container.anchoredPosition = IsVertList ? new Vector2(container.anchoredPosition.x, -Dir * mScrollPos) : new Vector2(-Dir * mScrollPos, container.anchoredPosition.y);
        foreach (LoopListViewItem item in mItemList)
        {
            RectTransform rt = item.CachedRectTransform;
            if (rt == null) continue;
            rt.anchoredPosition = IsVertList ? new Vector2(item.StartPosOffset, Dir * item.StartPos) : new Vector2(Dir * item.StartPos, item.StartPosOffset);
        }
    }

    void RecycleAt(int at)
    {
        LoopListViewItem item = mItemList[at];
        mItemList.RemoveAt(at);
        if (item == null) return;
        item.gameObject.SetActive(false);
        string name = item.ItemPrefabName ?? "";
        if (!mPools.TryGetValue(name, out Stack<LoopListViewItem> pool)) mPools[name] = pool = new Stack<LoopListViewItem>();
        pool.Push(item);
    }

    void RecycleAll()
    {
        while (mItemList.Count > 0) RecycleAt(mItemList.Count - 1);
    }
}
