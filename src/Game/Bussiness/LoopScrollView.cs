/*
 * Recycles a fixed pool of item views of type T over a long data list instead of building one view
 * per item. Views are keyed in itemList by data index. ReplaceItem moves a view to a new index,
 * places it with GetIndexCountPos, shows or hides it and calls the setting's callback so the owner
 * fills it. onValueChanged, driven by the ScrollRect and the jump methods, compares the content
 * position with beginIndex and endIndex, which count rows, and moves one row of views from one end
 * to the other. Owners call SetMaxCount and StartLoop before views get filled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Game.Logic;

namespace Game.Bussiness
{
    public class LoopScrollView<T> : BaseView where T : BaseView
    {
        /// <summary>
        /// Anchor and pivot sets per start corner, applied to the content and to every item so item
        /// positions share one origin: top and left use the top-left corner, bottom the bottom-left
        /// and right the top-right.
        /// </summary>
        private Dictionary<StartCorner, LoopScrollRectTransData> RectTransData = new Dictionary<StartCorner, LoopScrollRectTransData>
        {
            {StartCorner.top, new LoopScrollRectTransData()
            {
                minX = 0,
                minY = 1,
                maxX = 0,
                maxY = 1,
                pivotX = 0,
                pivotY = 1,
            }},
            {StartCorner.bottom, new LoopScrollRectTransData()
            {
                minX = 0,
                minY = 0,
                maxX = 0,
                maxY = 0,
                pivotX = 0,
                pivotY = 0,
            }},
            {StartCorner.left, new LoopScrollRectTransData()
            {
                minX = 0,
                minY = 1,
                maxX = 0,
                maxY = 1,
                pivotX = 0,
                pivotY = 1,
            }},
            {StartCorner.right, new LoopScrollRectTransData()
            {
                minX = 1,
                minY = 1,
                maxX = 1,
                maxY = 1,
                pivotX = 1,
                pivotY = 1,
            }},
        };

        /// <summary>
        /// Caller's options, normalised in place by CheckSetting and set to null in __delete.
        /// </summary>
        private LoopScrollViewSetting<T> setting;

        /// <summary>
        /// Scroll component found on root; its onValueChanged drives recycling.
        /// </summary>
        private ScrollRect scrollRect;

        private Type templateType;

        // 存储已创建的ItemList
        private Dictionary<Int32, T> itemList;

        // 存储已创建的ItemState
        private Dictionary<T, ScrollItemState> itemState;

        // Item开始下标
        private Int32 beginIndex;

        // Item结束下标用于替换换行数据
        private Int32 endIndex;

        // 存在Item总数
        private Int32 existItemTotal;

        // 最大值限制
        private Int32 maxCount;

        // 计算替换时的偏移值
        private float replaceValue;

        // 马上在创建Item中
        private bool isCreateting;

        // 计算indexCount
        private Int32 indexCount;

        // contentSize width
        private float contentSizeDeltaX;

        // contentSize height
        private float contentSizeDeltaY;

        // 是否开启循环
        private bool isStartLoop;

        // 增加的size值
        private float addSize;

        public static LoopScrollView<T> Create(LoopScrollViewSetting<T> setting)
        {
            return new LoopScrollView<T>(setting);
        }

        /// <summary>
        /// The steps depend on each other: CheckSetting runs first so constraintCount is at least 1
        /// before any division, the cached rects must exist before listener and layout setup, the
        /// viewport size is read before the page count, and the pool size is known before
        /// CreateLoopItem builds the views.
        /// </summary>
        public LoopScrollView(LoopScrollViewSetting<T> setting)
        {
            this.templateType = typeof(T);
            this.setting = setting;
            // 检查项
            this.CheckSetting();
              // 初始化数据
            this.InitData();
            // 获取组件缓存
            this.GetComponentCache();
            // 监听事项
            this.OnRegisterListener();
            // 初始化条目的位置和锚点位置
            this.InitRectTrans();
            // 初始化替换值
            this.InitReplaceValue();
            // 计算窗口大小
            this.CalSizeDelta();
            // 计算一屏最大数
            this.CalPageMaxCount();
            // 计算加载最大数
            this.CalLoopCount();
            // 创建loopItem
            this.CreateLoopItem();
        }

        protected override void OnSetViewType()
        {
            SetViewType(UIDefine.ViewType.Control);
        }

        private void InitData()
        {
            this.itemList = new Dictionary<Int32, T>();
            this.itemState = new Dictionary<T, ScrollItemState>();
            this.beginIndex = 0;
            this.endIndex = 0;
            this.existItemTotal = 0;
            this.maxCount = 0;
            this.replaceValue = 0;
            this.isCreateting = false;
            this.indexCount = 0;
            this.contentSizeDeltaX = 0;
            this.contentSizeDeltaY = 0;
            this.isStartLoop = false;

            // addSize is the start-side padding later added to the content length, e.g. 8 for a
            // top start with paddingTop 8.
            StartCorner startCorner = this.setting.startCorner;
            switch (startCorner)
            {
                case StartCorner.top:
                    this.addSize = this.setting.paddingTop;
                    break;
                case StartCorner.bottom:
                    this.addSize = this.setting.paddingBottom;
                    break;
                case StartCorner.left:
                    this.addSize = this.setting.paddingLeft;
                    break;
                case StartCorner.right:
                    this.addSize = this.setting.paddingRight;
                    break;
            }
        }

        protected override void __delete()
        {
            this.StopTweenJump();
            this.StopTweenPosJump();
            // A jump tween still moving calls StopTween*Jump at its end; the stopped loop ignores it.
            this.StopLoop();
            // Listeners go first so no scroll event reaches views being destroyed below.
            this.scrollRect.onValueChanged.RemoveAllListeners();
            foreach (var item in this.itemList)
            {
                item.Value.Destroy();
            }

            this.itemState = null;
            this.itemList = null;
            // A non-zero id means an InstantController action may still be delivering views;
            // removing it stops further creations.
            if (instantId != 0)
            {
                InstantController.Instance.Remove(instantId);
            }
            this.setting = null;
            base.__delete();
        }

        //清空item
        private void ClearItems()
        {
            if (this.itemList == null) return;
            foreach (var item in this.itemList)
            {
                item.Value.Destroy();
            }

            this.itemList = null;
        }

        // 检查参数项
        private void CheckSetting()
        {
            LoopScrollViewSetting<T> setting = this.setting;
            // Defaults are written into the caller's setting: a zero corner becomes top, and a
            // zero constraintCount or instantInterval becomes 1.
            if (setting.startCorner == StartCorner.zero)
            {
                this.setting.startCorner = StartCorner.top;
            }
            if (setting.constraintCount == 0)
            {
                this.setting.constraintCount = 1;
            }
            if (!setting.isAsyncLoad)
            {
                this.setting.isAsyncLoad = true;
            }
            if (setting.instantInterval == 0)
            {
                this.setting.instantInterval = 1;
            }
            // A non-positive startIndex turns off the first jump; so does a start pulled to zero
            // or below by firstJumpOffset, e.g. startIndex 4 with offset -4.
            if (setting.startIndex <= 0)
            {
                this.setting.startIndex = 0;
                this.setting.isFirstJump = false;
            }
            if (setting.startIndex + setting.firstJumpOffset <= 0)
            {
                setting.isFirstJump = false;
            }
            // Missing targetSelf or template is only logged; construction carries on.
            if (setting.targetSelf == null)
            {
                Debug.LogError("参数错误,targetSelf为空");
            }
            if (setting.template == null)
            {
                Debug.LogError("参数错误,template为空");
            }
        }

        /// <summary>
        /// Viewport rect: it holds the ScrollRect and gives the visible size used for page count,
        /// content width and jump clamps.
        /// </summary>
        private RectTransform rootTrans;

        /// <summary>
        /// Content rect that views are parented to and that scrolling moves.
        /// </summary>
        private RectTransform itemParentTrans;

        // 获取组件缓存
        private void GetComponentCache()
        {
            this.rootTrans = this.setting.root.GetComponent<RectTransform>();
            // An explicit content wins; otherwise root must have a child named Content with a
            // RectTransform.
            this.itemParentTrans = this.setting.content!=null?this.setting.content:this.setting.root.transform.Find("Content").GetComponent<RectTransform>();
        }

        private void OnRegisterListener()
        {
            scrollRect = this.rootTrans.GetComponent<ScrollRect>();
            scrollRect.isOptimizeScroll = false;
            // Clearing first leaves onValueChanged as the only listener on this ScrollRect.
            this.scrollRect.onValueChanged.RemoveAllListeners();
            this.scrollRect.onValueChanged.AddListener(this.onValueChanged);
        }

        // 初始化条目的位置和锚点位置
        private void InitRectTrans()
        {
            // Content is anchored at the start corner and moved to the origin. Its cross-axis
            // length starts as the viewport width for vertical lists or height for horizontal
            // ones; the scroll-axis length stays 0 until UpdateSizeDelta sets it.
            StartCorner startCorner = this.setting.startCorner;
            LoopScrollRectTransData viewsCache = this.RectTransData[startCorner];

            CustomUnityUtils.SetAnchorMinAndMax(this.itemParentTrans, viewsCache.minX, viewsCache.minY, viewsCache.maxX, viewsCache.maxY);
            CustomUnityUtils.SetPivot(this.itemParentTrans, viewsCache.pivotX, viewsCache.pivotY);
            CustomUnityUtils.SetAnchoredPosition(this.itemParentTrans, 0, 0);

            float contentSizeDeltaX = 0;
            float contentSizeDeltaY = 0;
            if (startCorner == StartCorner.top || startCorner == StartCorner.bottom)
            {
                contentSizeDeltaX = this.rootTrans.rect.width;
            }
            if (startCorner == StartCorner.left || startCorner == StartCorner.right)
            {
                contentSizeDeltaY = this.rootTrans.rect.height;
            }
            this.contentSizeDeltaX = contentSizeDeltaX;
            this.contentSizeDeltaY = contentSizeDeltaY;
        }

        // 初始化替换量
        private void InitReplaceValue()
        {
            // One cell along the scroll axis; used as the distance threshold in both recycle
            // checks.
            StartCorner startCorner = this.setting.startCorner;
            if (startCorner == StartCorner.top || startCorner == StartCorner.bottom)
            {
                this.replaceValue = this.setting.cellSizeY;
            }
            if (startCorner == StartCorner.left || startCorner == StartCorner.right)
            {
                this.replaceValue = this.setting.cellSizeX;
            }
        }

        /// <summary>
        /// Viewport size, read once in the constructor.
        /// </summary>
        private float sizeDeltaX;

        private float sizeDeltaY;

        private void CalSizeDelta()
        {
            this.sizeDeltaX = this.rootTrans.rect.width;
            this.sizeDeltaY = this.rootTrans.rect.height;
        }

        private int pageMaxCount;

        // 计算一屏最大数
        private void CalPageMaxCount()
        {
            LoopScrollViewSetting<T> setting = this.setting;
            float rootSize;
            float cellSize;
            float spacing;
            if (setting.startCorner == StartCorner.top || setting.startCorner == StartCorner.bottom)
            {
                rootSize = this.sizeDeltaY;
                cellSize = setting.cellSizeY;
                spacing = setting.spacingY;
            }
            else
            {
                rootSize = this.sizeDeltaX;
                cellSize = setting.cellSizeX;
                spacing = setting.spacingX;
            }
            // Rows that fit are rounded up: height 500, cellSizeY 100, spacingY 20 gives 500 / 120
            // = 4.17, so 5 rows, and with constraintCount 2 pageMaxCount is 10.
            Int32 pageNum = (Int32)Math.Ceiling((rootSize / (cellSize + spacing)));
            this.pageMaxCount = pageNum * setting.constraintCount;
        }

        private int loopCount;

        // 计算加载最大数
        private void CalLoopCount()
        {
            // The pool adds three spare rows to a page, e.g. 10 + 2 * 3 = 16 views.
            this.loopCount = this.pageMaxCount + this.setting.constraintCount * 3;
        }

        public int GetLoopCount()
        {
            return this.loopCount;
        }

        // 创建默认的Loop数量
        private int instantId;

        /// <summary>
        /// First data index placed by InitReplaceItemList; set by InitOpen for a first jump and by
        /// ResetLoop.
        /// </summary>
        private int startIndex;
        private void CreateLoopItem()
        {
            // While true onValueChanged ignores scrolling; the last created view clears it.
            this.isCreateting = true;

            // With isAsyncLoad, the InstantController path creates one view at once and the rest
            // one per interval.
            int immediate = this.setting.isAsyncLoad ? 1 : this.loopCount;
            if (useInstanceAction)
            {
                // With useInstanceAction true all views are built in this loop; the last one completes it.
                for (int i = 0; i < this.loopCount; i++)
                {
                    GameObject root = UnityEngine.Object.Instantiate(this.setting.template);
                    // T is built by reflection from templateType and bound to the fresh clone.
                    T view = ClassUtils.CreateInstance<T>(this.templateType);
                    view.SetObject(root);
                    // Only the last index passes true, which triggers the index setup in
                    // CreateItemComplete.
                    CreateItemComplete(view, i, i == this.loopCount - 1);
                }
            }
            else
            {
                // Otherwise InstantController spreads creation over FixedUpdate ticks and sends
                // each view to CreateItemComplete; the id lets __delete cancel it.
                instantId = InstantController.Instance.Create(this.loopCount, templateType, this.setting.template, CreateItemComplete, immediate,
                this.setting.instantInterval, this.setting.poolType, this.setting.poolKey, 0, this.setting.createFun);
            }
        }

        private void CreateItemComplete(object obj, int index, bool isComplete, object arg = null)
        {
            // Each new view is shown, named after its creation index, recorded as active in
            // itemState and anchored like the content. Before StartLoop every move is refused, so
            // the ReplaceItem below positions the view, hides it and returns false, and no
            // callback runs yet.
            T view = (T)obj;
            view.Show();
            view.gameObject.name = index.ToString();
            this.itemState.Add(view, new ScrollItemState(view.transform, true));
            RectTransform itemTrans = view.gameObject.GetComponent<RectTransform>();
            LoopScrollRectTransData viewsCache = RectTransData[setting.startCorner];
            CustomUnityUtils.SetAnchorMinAndMax(itemTrans, viewsCache.minX, viewsCache.minY, viewsCache.maxX, viewsCache.maxY);
            CustomUnityUtils.SetPivot(itemTrans, viewsCache.pivotX, viewsCache.pivotY);

            // If the content is gone the view stays in itemState but is not parented, keyed or
            // counted.
            if (BaseUtils.IsNull(this.itemParentTrans))
            {
                return;
            }
            view.transform.SetParent(this.itemParentTrans, false);
            this.existItemTotal++;
            // Keys follow creation order; a first jump shifts them by startIndex, so with
            // startIndex 10 the third view gets key 12.
            int itemIndex = this.existItemTotal - 1;
            if (setting.isFirstJump)
            {
                itemIndex += setting.startIndex;
            }
            this.itemList[itemIndex] = view;
            // Each in-place placement also adds one to indexCount, so without a jump indexCount
            // ends equal to the pool size.
            if (this.ReplaceItem(itemIndex, itemIndex))
            {
                this.UpdateSizeDelta();
            }

            if (!isComplete)
            {
                return;
            }
            isComplete = true;
            // Creation is finished, so __delete has no action to remove.
            instantId = 0;
            this.isCreateting = false;
            // 处理指定初始位置会出现空一格的情况
            if (setting.isFirstJump)
            {
                // With a first jump indexCount becomes the last key, e.g. startIndex 10 and
                // loopCount 16 give 25, and beginIndex the start row, 10 / 2 = 5 with
                // constraintCount 2.
                indexCount = setting.startIndex + loopCount-1;
                this.beginIndex = setting.startIndex / setting.constraintCount;
            }
            else
            {
                this.beginIndex = 0;
            }
            // endIndex is the last occupied row: 16 views in 2 columns without a jump give (16 -
            // 1) / 2 = 7; the jump case above gives (25 - 1) / 2 = 12.
            endIndex = (Int32)Mathf.Floor((indexCount - 1)/setting.constraintCount);
            // Clearing the flag makes later InitOpen calls return without jumping.
            this.setting.isFirstJump = false;
        }

        private void onValueChanged(Vector2 data)
        {
            // Recycling needs finished creation, a started loop and the full pool. Each call moves
            // at most one row per direction.
            if (this.isCreateting)
            {
                return;
            }

            if (!this.isStartLoop)
            {
                return;
            }

            if (this.existItemTotal < this.loopCount)
            {
                return;
            }

            Boolean isReplaceTop = this.IsReplaceTop();
            Boolean isReplaceBottom = this.IsReplaceBottom();
            if (!isReplaceTop && !isReplaceBottom)
            {
                return;
            }
            if (isReplaceTop)
            {
                this.UpdateItem(ReplaceDir.top);
            }
            if (isReplaceBottom)
            {
                this.UpdateItem(ReplaceDir.bottom);
            }
        }

        private bool IsReplaceTop()
        {
            // Nothing to recycle when the pool covers all data or the first shown row is already
            // row 0.
            if (this.maxCount <= this.loopCount)
            {
                return false;
            }
            if (this.beginIndex <= 0)
            {
                return false;
            }
            float contentPosY = 0;
            StartCorner startCorner = this.setting.startCorner;
            // The offset is turned into a scroll distance that grows as the content moves away
            // from its start corner.
            switch (startCorner)
            {
                case StartCorner.top:
                    contentPosY = itemParentTrans.anchoredPosition.y;
                    break;
                case StartCorner.bottom:
                    contentPosY = -this.itemParentTrans.anchoredPosition.y;
                    break;
                case StartCorner.left:
                    contentPosY = -this.itemParentTrans.anchoredPosition.x;
                    break;
                case StartCorner.right:
                    contentPosY = this.itemParentTrans.anchoredPosition.x;
                    break;
            }
            float indexPos = this.GetIndexPos(beginIndex);

            // True once the distance is within one cell of row beginIndex: cell 100, spacing 20,
            // beginIndex 5 gives offset 600, and distance 690 leaves 90 <= 100.
            return contentPosY - indexPos <= this.replaceValue;
        }

        /// <summary>
        /// Offset along the scroll axis of a row; a top or bottom start uses the Y cell size, a
        /// left or right start X.
        /// </summary>
        private float GetIndexPos(int index)
        {
            float cellSize;
            float spacing;
            if (setting.startCorner == StartCorner.top || setting.startCorner == StartCorner.bottom)
            {
                cellSize = setting.cellSizeY;
                spacing = setting.spacingY;
            }
            else
            {
                cellSize = setting.cellSizeX;
                spacing = setting.spacingX;
            }
            // Padding is left out; row 3 with cell 100 and spacing 20 lies at 360.
            return index * cellSize + index * spacing;
        }

        //停止循环
        public void StopLoop()
        {
            // With the flag cleared onValueChanged returns at once and every move is refused, so
            // ReplaceItem hides views without filling them.
            this.isStartLoop = false;
        }

        //开始循环
        public void StartLoop()
        {
            // The flag is set before placement so InitReplaceItemList shows and fills views;
            // InitOpen runs first so a first jump moves the content before they are placed.
            this.isStartLoop = true;
            this.InitOpen();
            this.InitReplaceItemList();
        }

        //重置循环
        public void ResetLoop(bool isStayHere = false)
        {

            // Views are rekeyed, not destroyed; StartLoop must be called again to place and fill
            // them.
            this.isStartLoop = false;
            // 保存itemList的对象
            List<T> itemList = new List<T>();
            if (!isStayHere) // 重置index为 0
            {
                // Index tracking restarts at 0 so StartLoop's placement pass counts indexCount up
                // from zero.
                this.indexCount = 0;
                this.startIndex = 0;
                foreach (var keyValue in this.itemList)
                {
                    itemList.Add(keyValue.Value);
                }
                // itemState的state设置为false
                foreach (var keyValue in this.itemState)
                {
                    // States are cleared directly, so SetItemState below sees no change; the next
                    // enabled ReplaceItem makes them active again.
                    keyValue.Value.state = false;
                }
                this.itemList.Clear();
                for (int i = 0; i < itemList.Count; i++)
                {
                    T item = itemList[i];
                    // Views get keys 0, 1, 2 and so on in the order the dictionary enumerated
                    // them.
                    this.itemList.Add(i, item);
                    ScrollItemState itemData;
                    if (this.itemState.TryGetValue(item, out itemData))
                    {
                        this.SetItemState(itemData, false);
                    }
                    // Content returns to the origin so the list starts at its first row.
                    CustomUnityUtils.SetAnchoredPosition(this.itemParentTrans, 0, 0);
                }
            }
            else // index和当前一致
            {
                foreach (var keyValue in this.itemList)
                {
                    itemList.Add(keyValue.Value);
                }
                // itemState的state设置为false
                foreach (var keyValue in this.itemState)
                {
                    keyValue.Value.state = false;
                }
                this.itemList.Clear();
                // The next placement pass starts at the first shown row's item; the views are
                // keyed from there.
                startIndex = beginIndex * setting.constraintCount;
                for (int i = 0; i < itemList.Count; i++)
                {
                    T item = itemList[i];
                    // With beginIndex 5 and constraintCount 2, startIndex is 10 and 16 views take
                    // keys 10 to 25.
                    this.itemList.Add(startIndex + i, item);
                    ScrollItemState itemData;
                    if (this.itemState.TryGetValue(item, out itemData))
                    {
                        this.SetItemState(itemData, false);
                    }
                }
                // StartLoop's pass adds one per view, so the count is lowered first: 25 - 16 = 9,
                // then 9 + 16 = 25 again.
                indexCount -= existItemTotal;
            }
        }

        // 处理第一次指定初始位置
        private void InitOpen()
        {
            // Acts only while isFirstJump is still set.
            if (!setting.isFirstJump)
            {
                return;
            }
            this.startIndex = setting.startIndex;
            var pos = GetPos();
            // The start item's row, with the Y cell size, spacing and top padding, so this jump
            // position fits a top start.
            float posY = Math.Abs((setting.startIndex / setting.constraintCount + setting.firstJumpOffset) * -(setting.cellSizeY + setting.spacingY) - setting.paddingTop);
            // The x position is kept from the current content position.
            JumpIndexByPos(pos.x, posY);
        }

        // 初始化itemList里的位置
        private void InitReplaceItemList()
        {
            // Views are placed where they are keyed, from startIndex on; with the loop on each is
            // shown, filled and counted until indexCount reaches maxCount, after which the rest
            // are hidden.
            for (int i = startIndex; i < this.existItemTotal+ startIndex; i++)
            {
                this.ReplaceItem(i, i);
            }
            // If nothing was counted, beginIndex, endIndex and the tracked content length keep
            // their old values.
            if (this.indexCount <= 0)
            {
                return;
            }
            this.beginIndex = startIndex / setting.constraintCount;
            this.UpdateSizeDelta();
            this.endIndex = (Int32)Mathf.Floor((indexCount -1) / setting.constraintCount);
        }

        private bool IsReplaceBottom()
        {
            // Nothing to recycle when the pool covers all data or indexCount has already reached
            // the data end.
            if (this.maxCount <= this.loopCount)
            {
                return false;
            }
            if (this.indexCount >= this.maxCount)
            {
                return false;
            }
            float contentPosY = 0;
            float contentSizeDeltaY = 0;
            float sizeDeltaY = 0;
            StartCorner startCorner = this.setting.startCorner;
            switch (startCorner)
            {
                case StartCorner.top:
                    contentPosY = this.itemParentTrans.anchoredPosition.y;
                    contentSizeDeltaY = this.contentSizeDeltaY;
                    sizeDeltaY = this.sizeDeltaY;
                    break;
                case StartCorner.bottom:
                    contentPosY = -this.itemParentTrans.anchoredPosition.y;
                    contentSizeDeltaY = this.contentSizeDeltaY;
                    sizeDeltaY = this.sizeDeltaY;
                    break;
                case StartCorner.left:
                    contentPosY = -this.itemParentTrans.anchoredPosition.x;
                    // The content length is the tracked field from UpdateSizeDelta, not the
                    // RectTransform size set by SetSize.
                    contentSizeDeltaY = this.contentSizeDeltaX;
                    sizeDeltaY = this.sizeDeltaX;
                    break;
                case StartCorner.right:
                    contentPosY = this.itemParentTrans.anchoredPosition.x;
                    contentSizeDeltaY = this.contentSizeDeltaX;
                    sizeDeltaY = this.sizeDeltaX;
                    break;
            }

            // True when the content left past the viewport's far edge is within one cell: length
            // 1900, distance 1350 and viewport 500 leave 50 <= 100.
            return contentSizeDeltaY - (contentPosY + sizeDeltaY) <= this.replaceValue;
        }

        private void UpdateItem(ReplaceDir dir)
        {
            // Each step returns unless dir is its own, so only one acts.
            this.UpdateTop(dir);
            this.UpdateBottom(dir);
        }

        private void UpdateTop(ReplaceDir dir)
        {
            if (dir != ReplaceDir.top)
            {
                return;
            }
            // The last row's views move to the row before the first: with 2 columns, beginIndex 5
            // and endIndex 12, keys 24 and 25 become 8 and 9 and rows 4 to 11 are shown. Each
            // backward move lowers indexCount by one.
            Int32 topIndex = (this.beginIndex - 1) * this.setting.constraintCount;
            Int32 bottomIndex = this.endIndex * this.setting.constraintCount;
            for (int i = 0; i < this.setting.constraintCount; i++)
            {
                this.ReplaceItem(bottomIndex + i, topIndex + i);
            }
            this.beginIndex--;
            this.endIndex--;
            this.UpdateSizeDelta();
        }

        private void UpdateBottom(ReplaceDir dir)
        {
            if (dir != ReplaceDir.bottom)
            {
                return;
            }
            // The first row's views move past the last: with 2 columns, beginIndex 5 and endIndex
            // 12, keys 10 and 11 become 26 and 27, rows 6 to 13 are shown and indexCount rises by
            // 2.
            Int32 topIndex = this.beginIndex * this.setting.constraintCount;
            Int32 bottomIndex = (this.endIndex + 1) * this.setting.constraintCount;
            for (int i = 0; i < this.setting.constraintCount; i++)
            {
                this.ReplaceItem(topIndex + i, bottomIndex + i);
            }
            this.beginIndex++;
            this.endIndex++;
            this.UpdateSizeDelta();
        }

        // 替换数据
        private bool ReplaceItem(Int32 lastIndex, Int32 newIndex)
        {
            // count用于计算sizeDelta
            Vector2 pos = GetIndexCountPos(newIndex);
            // A view must be keyed at lastIndex or the lookup throws KeyNotFoundException;
            // removing before storing lets both indexes be equal.
            T t = this.itemList[lastIndex];
            itemList.Remove(lastIndex);
            CustomUnityUtils.SetAnchoredPosition(t.transform, pos.x, pos.y);
            this.itemList[newIndex] = t;
            ScrollItemState itemData;
            Boolean hasItemData = this.itemState.TryGetValue(t, out itemData);
            // Checked before indexCount changes, so it sees the count before this move.
            Boolean isEnableReplace = this.isEnableReplace(lastIndex, newIndex);
            // indexCount follows placement: one less for a backward move, one more for a forward
            // or in-place move.
            if (lastIndex > newIndex)
            {
                this.indexCount--;
            }
            if (lastIndex <= newIndex)
            {
                this.indexCount++;
            }
            // Views without an itemState entry skip the show or hide step and always reach the
            // callback.
            if (hasItemData)
            {
                if (!isEnableReplace)
                {
                    this.SetItemState(itemData, false);
                    // A refused move hides the view and skips the callback; false tells callers
                    // not to refresh the content length.
                    return false;
                }
                this.SetItemState(itemData, true);
            }
            Action<T, Int32> callback = this.setting.callback;
            if (callback != null)
            {
                callback.Invoke(t, newIndex);
            }
            return true;
        }

        // 更新自适应框大小
        private void UpdateSizeDelta()
        {
            float width = 0;
            float height = 0;
            // pageIndex is the row of the last counted item: indexCount 26 in 2 columns gives 12,
            // so height is 12 * 100 + 12 * 20 + addSize.
            Int32 pageIndex = (Int32)Mathf.Floor((this.indexCount - 1) / setting.constraintCount);
            StartCorner startCorner = this.setting.startCorner;
            if (startCorner == StartCorner.top || startCorner == StartCorner.bottom)
            {
                width = this.rootTrans.rect.width;
                height = pageIndex * this.setting.cellSizeY
                    + pageIndex * this.setting.spacingY + this.addSize;
                // The height is then capped by a limit derived from maxCount; horizontal lists get
                // no cap here.
                float constraintPage = Mathf.Floor((this.maxCount -1)/setting.constraintCount);
                constraintPage *= this.setting.cellSizeY + constraintPage * this.setting.spacingY + this.addSize;

                if (height > constraintPage)
                {
                    height = constraintPage;
                }
            }
            if (startCorner == StartCorner.left || startCorner == StartCorner.right)
            {
                width = pageIndex * this.setting.cellSizeX
                    + pageIndex * this.setting.spacingX + this.addSize;
                height = this.rootTrans.rect.height;
            }
            // Only these fields change; the content RectTransform keeps the size SetSize gave it.
            this.contentSizeDeltaX = width;
            this.contentSizeDeltaY = height;
        }

        private Vector2 GetIndexCountPos(int index)
        {
            Vector2 pos = Vector2.zero;

            int countX = index % setting.constraintCount;
            int countY = (int)Mathf.Floor(index / setting.constraintCount);

            switch (setting.startCorner)
            {
                case StartCorner.top:
                    pos.x = countX * setting.cellSizeX + countX * setting.spacingX + setting.paddingLeft;
                    pos.y = -(countY * setting.cellSizeY + countY * setting.spacingY + setting.paddingTop);
                    break;
                case StartCorner.bottom:
                    pos.x = countX * setting.cellSizeX + countX * setting.spacingX + setting.paddingLeft;
                    pos.y = countY * setting.cellSizeY + countY * setting.spacingY + setting.paddingBottom;
                    break;
                case StartCorner.left:
                    pos.x = countY * setting.cellSizeX + countY * setting.spacingX + setting.paddingLeft;
                    pos.y = -(countX * setting.cellSizeY + countX * setting.spacingY + setting.paddingTop);
                    break;
                case StartCorner.right:
                    pos.x = -(countY * setting.cellSizeX + countY * setting.spacingX + setting.paddingRight);
                    pos.y = countX * setting.cellSizeY + countX * setting.spacingY + setting.paddingTop;
                    break;
            }
            return pos;
        }

        private Boolean isEnableReplace(Int32 lastIndex, Int32 newIndex)
        {
            // 是否开启替换则
            if (!this.isStartLoop)
            {
                // Before StartLoop every move is refused, which keeps created views hidden.
                return false;
            }
            // Forward moves are refused once indexCount has reached maxCount, so views past the
            // data end stay hidden; backward moves are allowed.
            if (this.indexCount >= this.maxCount && lastIndex <= newIndex)
            {
                return false;
            }
            return true;
        }

        private void SetItemState(ScrollItemState itemData, bool state)
        {
            // Unchanged states skip SetSmartActive.
            if (itemData.state == state)
            {
                return;
            }
            ToLuaShortcut.SetSmartActive(itemData.scrollItemTrans, state);
            itemData.state = state;
        }

        public void SetMaxCount(Int32 count)
        {
            // Only the content size changes; views are not moved or refilled.
            this.maxCount = count;
            this.SetSize();
        }

        public int GetMaxCount()
        {
            return this.maxCount;
        }

        public Vector2 GetViewRange()
        {
            // First data index of the first shown row.
            Int32 start = this.beginIndex * this.setting.constraintCount;

            // This clamps the stored indexCount itself, not just the returned range.
            if (this.indexCount > this.loopCount)
            {
                this.indexCount = this.loopCount;
            }
            // beginIndex 5, 2 columns and indexCount 16 give start 10 and end 25; end is capped at
            // maxCount.
            var end = start + this.indexCount-1;
            if (end > this.maxCount)
            {
                end = this.maxCount;
            }
            return new Vector2(start, end);
        }

        // 设置数量改变大小
        private void SetSize()
        {
            // Rows are rounded up: 41 items in 2 columns need 21 rows, so a vertical list is 21 *
            // cellSizeY + 20 * spacingY + paddingTop long. Only top or left padding is added.
            Int32 page = (Int32)Mathf.Ceil((float)this.maxCount / setting.constraintCount);
            StartCorner startCorner = this.setting.startCorner;
            float width = 0;
            float height = 0;
            if (startCorner == StartCorner.top || startCorner == StartCorner.bottom)
            {
                width = this.rootTrans.rect.width;
                height = page * this.setting.cellSizeY
                    + (page - 1) * this.setting.spacingY + this.setting.paddingTop;
            }
            if (startCorner == StartCorner.left || startCorner == StartCorner.right)
            {
                width = page * this.setting.cellSizeX
                    + (page - 1) * this.setting.spacingX + this.setting.paddingLeft;
                height = this.rootTrans.rect.height;
            }
            // The ScrollRect scrolls over this size.
            CustomUnityUtils.SetSizeDelta(this.itemParentTrans, width, height);
        }

        private Vector2 CalcJumpIndex(int index)
        {

            // Negative rows are treated as row 0.
            if (index < 0) {
                index = 0;
            }
            Vector2 anchoredPos = this.itemParentTrans.anchoredPosition;
            StartCorner startCorner = this.setting.startCorner;
            switch (startCorner)
            {
                case StartCorner.top:
                    // Top start: the row's offset is clamped so the viewport stops at the content
                    // end. 20 rows of 100 with spacing 20 and padding 8 measure 2388; with a 500
                    // viewport, row 19 at 2288 would reach 2788, so it becomes 1888. Content
                    // shorter than the viewport stays at 0.
                    anchoredPos.y = index * this.setting.cellSizeY + index * this.setting.spacingY + this.setting.paddingTop;
                    float itemParentSizeY = anchoredPos.y + this.rootTrans.rect.height;
                    Int32 maxP = (Int32)Mathf.Ceil((float)this.maxCount / setting.constraintCount);
                    float maxItemSizeY = maxP * this.setting.cellSizeY + (maxP - 1) * this.setting.spacingY + this.setting.paddingTop;
                    if (maxItemSizeY <= this.rootTrans.rect.height)
                    {
                        anchoredPos.y = 0;
                    }
                    else if (itemParentSizeY > maxItemSizeY)
                    {
                        anchoredPos.y = maxItemSizeY - this.rootTrans.rect.height;
                    }
                    break;
                case StartCorner.bottom:
                    anchoredPos.y = index * this.setting.cellSizeY + index * this.setting.spacingY + this.setting.paddingBottom;
                    float y = -anchoredPos.y + this.rootTrans.rect.height;
                    Int32 maxP2 = (Int32)Mathf.Ceil((float)this.maxCount / setting.constraintCount);
                    float maxItemSizeY2 = maxP2 * this.setting.cellSizeY + (maxP2 - 1) * this.setting.spacingY + this.setting.paddingBottom;
                    // Row 0 and content that fits the viewport both give 0.
                    if (index == 0)
                    {
                        anchoredPos.y = 0;
                    }
                    else if (maxItemSizeY2 <= this.rootTrans.rect.height)
                    {
                        anchoredPos.y = 0;
                    }
                    else if (y > maxItemSizeY2)
                    {
                        anchoredPos.y = -(maxItemSizeY2 - this.rootTrans.rect.height);
                    }
                    break;
                case StartCorner.left:
                    // Left start moves the content along negative x and clamps against the content
                    // width the same way.
                    anchoredPos.x = -(index * this.setting.cellSizeX + index * this.setting.spacingX + this.setting.paddingLeft);
                    float x = -anchoredPos.x + this.rootTrans.rect.width;
                    Int32 maxP3 = (Int32)Mathf.Ceil((float)this.maxCount / setting.constraintCount);
                    float maxItemSizeY3 = maxP3 * this.setting.cellSizeX + (maxP3 - 1) * this.setting.spacingX + this.setting.paddingLeft;
                    if (maxItemSizeY3 <= this.rootTrans.rect.width)
                    {
                        anchoredPos.x = 0;
                    }
                    else if (x > maxItemSizeY3)
                    {
                        anchoredPos.x = -(maxItemSizeY3 - this.rootTrans.rect.width);
                    }
                    break;
            }

            return anchoredPos;
        }

        /// <summary>
        /// Animates the content to the row holding item num; a running jump tween is stopped first.
        /// </summary>
        public void TweenJumpIndexByNum(int num, float time = 0.5f)
        {
            StopTweenJump();
            // The division is integer before Ceil, so num 5 with constraintCount 2 gives row 2.
            var index =(int) Mathf.Ceil(num / setting.constraintCount);
            Vector2 cp = CalcJumpIndex(index);
            CSMoveAnchorTween jumpTween = new CSMoveAnchorTween(this.itemParentTrans, new Vector3(cp.x, cp.y), time);
            jumpTween.SetEase(LeanTweenType.easeInOutCubic);
            // The sequence calls StopTweenJump when the move ends, which runs a last
            // onValueChanged and removes the timer.
            CSCallBackTween del = new CSCallBackTween(StopTweenJump);
            tweenJumpAction = new CSSequenceTween(new CSLeanBase[] { jumpTween, del });
            tweenJumpAction.Play();

            // While the tween runs this timer calls onValueChanged so rows recycle as the content
            // moves.
            tweenJumpTimer = TimerManager.Instance.AddTimer(0, 0, (arg)=> {
                onValueChanged(Vector2.zero);
            });
        }

        private CSSequenceTween tweenJumpAction;
        private Game.Logic.TimerAction tweenJumpTimer;
        public void StopTweenJump()
        {
            if (tweenJumpAction != null)
            {
                tweenJumpAction = null;
            }
            // One more recycle check at the end position; it returns early while the loop is
            // stopped.
            onValueChanged(Vector2.zero);

            if (tweenJumpTimer != null)
            {
                Game.Logic.TimerManager.Instance.RemoveTimer(tweenJumpTimer);
                tweenJumpTimer = null;
            }
        }

        private CSSequenceTween tweenJumpPosAction;
        private Game.Logic.TimerAction tweenJumpPosTimer;
        /// <summary>
        /// Same as TweenJumpIndexByNum but to a raw content position, with its own tween and timer
        /// fields.
        /// </summary>
        public void TweenJumpIndexByPos(float posX, float posY, float time = 0.5f)
        {
            StopTweenPosJump();
            CSMoveAnchorTween jumpTween = new CSMoveAnchorTween(this.itemParentTrans, new Vector3(posX, posY), time);
            jumpTween.SetEase(LeanTweenType.easeInOutCubic);
            CSCallBackTween del = new CSCallBackTween(StopTweenPosJump);
            tweenJumpPosAction = new CSSequenceTween(new CSLeanBase[] { jumpTween, del });
            tweenJumpPosAction.Play();

            tweenJumpPosTimer = TimerManager.Instance.AddTimer(0, 0, (arg)=> {
                onValueChanged(Vector2.zero);
            });
        }
        public void StopTweenPosJump()
        {
            if (tweenJumpPosAction != null)
            {
                tweenJumpPosAction = null;
            }
            onValueChanged(Vector2.zero);
            if (tweenJumpPosTimer != null)
            {
                Game.Logic.TimerManager.Instance.RemoveTimer(tweenJumpPosTimer);
                tweenJumpPosTimer = null;
            }
        }

        public void JumpIndex(int index)
        {
          // The clamped position is set at once, without a tween.
          Vector2    anchoredPos = CalcJumpIndex(index);
            CustomUnityUtils.SetAnchoredPosition(this.itemParentTrans, anchoredPos.x, anchoredPos.y);
            //复用处理 手动刷新一次
            onValueChanged(Vector2.zero);

        }
        public void JumpIndexByNum(int num)
        {
            var index =(int) Mathf.Ceil(num / setting.constraintCount);
            JumpIndex(index);
        }

        public void JumpIndexByPos(float posX,float posY)
        {
            // The raw position is not clamped.
            CustomUnityUtils.SetAnchoredPosition(this.itemParentTrans, posX, posY);
            //复用处理 手动刷新一次
            onValueChanged(Vector2.zero);
        }


        public Vector2 GetPos(){
            return this.itemParentTrans.anchoredPosition;
        }

        /// <summary>
        /// True when the last shown row is the data's last row (endIndex counts rows from 0).
        /// </summary>
        public bool IsLast()
        {
            // maxCount 41 in 2 columns gives 21 rows, so IsLast is true when endIndex is 20.
            var v = Math.Ceiling((double)this.maxCount /setting.constraintCount);

            return endIndex == v - 1;
        }

        protected override void OnShow(object args = null)
        {
        }

        enum ReplaceDir
        {
            top = 1,
            bottom = 2,
        }

        /// <summary>
        /// Static and true, so CreateLoopItem builds every view synchronously instead of through
        /// InstantController.
        /// </summary>
        static bool useInstanceAction = true;
    }
}
