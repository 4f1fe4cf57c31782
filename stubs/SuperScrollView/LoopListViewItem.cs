// Stand-in for SuperScrollView's LoopListViewItem: an item a LoopListView shows; its index in the list, the
// prefab it was cloned from, the user's data and its place along the list's scroll axis.
using UnityEngine;

public class LoopListViewItem : MonoBehaviour
{
    RectTransform mCachedRectTransform;

    public object UserObjectData { get; set; }
    public int UserIntData1 { get; set; }
    public int UserIntData2 { get; set; }
    public string UserStringData1 { get; set; }
    public string UserStringData2 { get; set; }
    public float DistanceWithViewPortSnapCenter { get; set; }
    public float StartPosOffset { get; set; }
    public int ItemCreatedCheckFrameCount { get; set; }
    public float Padding { get; set; }
    public string ItemPrefabName { get; set; }
    public int ItemIndex { get; set; } = -1;
    public int ItemId { get; set; } = -1;
    public int Identifier { get; set; }
    public string ItemTag { get; set; }
    public bool IsInitHandlerCalled { get; set; }
    public LoopListView ParentListView { get; set; }

    // Distance of the item's start from the start of the list along the scroll axis (set by the list).
    internal float StartPos { get; set; }

    public RectTransform CachedRectTransform
    {
        get
        {
            if (mCachedRectTransform == null) mCachedRectTransform = GetComponent<RectTransform>();
            return mCachedRectTransform;
        }
    }

    public float ItemSize
    {
        get
        {
            Rect r = CachedRectTransform != null ? CachedRectTransform.rect : default(Rect);
            return ParentListView == null || ParentListView.IsVertList ? r.height : r.width;
        }
    }

    public float ItemSizeWithPadding => ItemSize + Padding;

    // Edges in the list's container: a vertical list runs down from y = 0, a horizontal one right from x = 0.
    public float TopY => -StartPos;
    public float BottomY => -StartPos - ItemSize;
    public float LeftX => StartPos;
    public float RightX => StartPos + ItemSize;
}
