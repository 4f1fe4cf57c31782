// Stand-in for SuperScrollView's ItemPrefabConfData: one item prefab a LoopListView clones, with the padding
// after each item and the offset across the scroll axis.
using System;
using UnityEngine;

[Serializable]
public class ItemPrefabConfData
{
    public GameObject mItemPrefab = null;
    public float mPadding = 0;
    public int mInitCreateCount = 0;
    public float mStartPosOffset = 0;
}
