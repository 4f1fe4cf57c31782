/*
 * Plain data carriers for LoopScrollView: LoopScrollRectTransData holds one anchor-min, anchor-max
 * and pivot set, and LoopScrollViewSetting holds the layout, template, callback and creation
 * options filled in before LoopScrollView.Create.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Game.Logic;

namespace Game.Bussiness
{
    //存储协程中需要的数据体
    public class LoopScrollRectTransData
    {
        public float minX;
        public float minY;
        public float maxX;
        public float maxY;
        public float pivotX;
        public float pivotY;
    }

    public class LoopScrollViewSetting<T>
    {
        public object targetSelf;
        public Transform root;
        /// <summary>
        /// A zero value is replaced with top by CheckSetting.
        /// </summary>
        public StartCorner startCorner;
        public float paddingTop;
        public float paddingBottom;
        public float paddingLeft;
        public float paddingRight;
        public float cellSizeX;
        public float cellSizeY;
        public float spacingX;
        public float spacingY;
        /// <summary>
        /// Items per line: columns for top and bottom starts, rows for left and right; 0 becomes 1.
        /// </summary>
        public int constraintCount;
        public GameObject template;
        /// <summary>
        /// Called with a view and its data index each time the view is filled.
        /// </summary>
        public Action<T, int> callback;
        public RectTransform content;
        public bool isAsyncLoad;//是否分帧加载
        public int instantInterval;
        /// <summary>
        /// First data index for the first jump; values of 0 or less turn the jump off.
        /// </summary>
        public int startIndex;
        public float firstJumpOffset;
        public bool isFirstJump;
        public PoolDefine.PoolType poolType;
        public string poolKey;
        public Func<object> createFun;
    }
}
