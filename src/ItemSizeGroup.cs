/// <summary>
/// The sizes of a run of list items (at most ItemMaxCountInGroup of them, the group mGroupIndex),
/// their start positions within the group and the group's total size, so a list of items of
/// different sizes finds where an item starts, and which item lies at a position, without adding
/// up every size before it. A size change marks the start positions from that item on dirty; they
/// are brought up to date when next asked for. Positions here are measured from the group's start.
/// </summary>
public class ItemSizeGroup
{
    public const int ItemMaxCountInGroup = 100;

    public float[] mItemSizeArray;
    public float[] mItemStartPosArray;
    public int mItemCount;
    public float mGroupSize;
    public float mGroupStartPos;
    public float mGroupEndPos;
    public int mGroupIndex;

    private readonly float mItemDefaultSize;
    private int mDirtyBeginIndex;

    public bool IsDirty
    {
        get { return mDirtyBeginIndex < mItemCount; }
    }

    public ItemSizeGroup(int index, float itemDefaultSize)
    {
        mGroupIndex = index;
        mItemDefaultSize = itemDefaultSize;
        Init();
    }

    /// <summary>Fills the group with ItemMaxCountInGroup items of the default size.</summary>
    public void Init()
    {
        mItemSizeArray = new float[ItemMaxCountInGroup];
        mItemStartPosArray = new float[ItemMaxCountInGroup];
        for (int i = 0; i < ItemMaxCountInGroup; i++)
        {
            mItemSizeArray[i] = mItemDefaultSize;
            mItemStartPosArray[i] = i * mItemDefaultSize;
        }
        mItemCount = ItemMaxCountInGroup;
        mDirtyBeginIndex = mItemCount;
        RecalcGroupSize();
    }

    public float GetItemStartPos(int index)
    {
        UpdateAllItemStartPos();
        return mItemStartPosArray[index];
    }

    /// <summary>Sets the size of the item at index; returns by how much the group grew (negative when it shrank).</summary>
    public float SetItemSize(int index, float size)
    {
        float old = mItemSizeArray[index];
        if (old == size)
        {
            return 0f;
        }
        mItemSizeArray[index] = size;
        if (index >= mItemCount)
        {
            return 0f;
        }
        if (index < mDirtyBeginIndex)
        {
            mDirtyBeginIndex = index;
        }
        float change = size - old;
        mGroupSize += change;
        return change;
    }

    public void SetItemCount(int count)
    {
        if (count == mItemCount)
        {
            return;
        }
        if (count > mItemCount && mItemCount < mDirtyBeginIndex)
        {
            mDirtyBeginIndex = mItemCount;
        }
        mItemCount = count;
        RecalcGroupSize();
    }

    public void RecalcGroupSize()
    {
        float size = 0f;
        for (int i = 0; i < mItemCount; i++)
        {
            size += mItemSizeArray[i];
        }
        mGroupSize = size;
    }

    /// <summary>The index of the item covering pos; -1 when no item does.</summary>
    public int GetItemIndexByPos(float pos)
    {
        UpdateAllItemStartPos();
        int low = 0;
        int high = mItemCount - 1;
        while (low <= high)
        {
            int mid = (low + high) / 2;
            float start = mItemStartPosArray[mid];
            if (pos < start)
            {
                high = mid - 1;
            }
            else if (pos >= start + mItemSizeArray[mid])
            {
                low = mid + 1;
            }
            else
            {
                return mid;
            }
        }
        return -1;
    }

    public void UpdateAllItemStartPos()
    {
        if (!IsDirty)
        {
            return;
        }
        int begin = mDirtyBeginIndex;
        float pos = begin == 0 ? 0f : mItemStartPosArray[begin - 1] + mItemSizeArray[begin - 1];
        for (int i = begin; i < mItemCount; i++)
        {
            mItemStartPosArray[i] = pos;
            pos += mItemSizeArray[i];
        }
        mDirtyBeginIndex = mItemCount;
    }
}
