/*
 * Runs the battle's drag-to-open-grid interaction: the player drags from the open-grid counter, a
 * marker follows the pointer, and releasing over a valid grid sends an open-grid action.
 * OnCacheObject finds the UI nodes, attaches the drag and click handlers, and loads the hammer
 * flash effect; every later method relies on those cached references. OnLockGridBeginDrag works
 * out which grids can be opened and stores them in canUnlockGridList and dicCanUnlockGrid.
 * OnLockGridDrag, OnLockGridEndDrag, PreviewUnlockShowLine and GetCanUseHammerGridList all read
 * those two collections, so each drag must begin before the others act. ClearDrag restores the
 * visuals after a drag or a click.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Bussiness
{
    // 战斗解锁格子
	public class BattleLockGridView : BaseViewExtend
    {
        // 缓存格子
        private int lastSelectItemGrid = 0;

        // 周围高地格子列表
        private List<int> highlandGridList = null;

        // 关闭锤子定时器
        private float exitHammerTime = 0;

        // 拖拽时是否隐藏 策略棋子
        private bool isDragHideStrategy = false;

        // 解锁格子父节点
        private RectTransform lockGridNode = null;

        // 可开启格子数量父节点
        private RectTransform openGridNumNode = null;

        // 锤子
        private Image imgHammer = null;

        // 可开启格子数量
        private Text lblCanOpenGridNum = null;

        // 可开启格子数量变化
        private Text lblCanOpenGridChangeNum = null;

        // 可开启格子数量变化初始位置
        private Vector3 canOpenGridChangeNumPos;

        // 推荐格子
        private RectTransform recommonGirdNode = null;

        // 可以解锁的格子列表
        private List<int> canUnlockGridList = new List<int>();

        // 可以解锁的格子列表
        private Dictionary<int, bool> dicCanUnlockGrid = new Dictionary<int, bool>();

        // 拖拽解锁节点
        private RectTransform dragUnlockItem = null;

        // 锤子
        private Image imgDragItemHammer = null;

        // 锤子爆光特效
        private UIEffectLoader hammerFlashEffectLoader = null;

        // imgHammer类型
        private string hammerType = "";

        // 道具类型字典
        private Dictionary<string, string> dicHammerTypeImageName = new Dictionary<string, string>
        { { "普通", "battle_shop_89" }, {"牛逼", "battle_shop_90" }, {"冰", "battle_shop_92" }, {"毒", "battle_shop_93" }  };

        // imgHammer初始位置
        private Vector3 imgHammerInitPos;

        // 推荐格子动画
        private CSLeanBase recommonGirdAnimation = null;

        // 是否是主线推荐格子
        private bool isShowMissionRecommendGrid = false;

        // 是否是pvp推荐格子
        private bool isShowPvpRecommendGrid = false;

        // 锤子
        private Vector3 imgHammerPos;

        // 拖拽格子
        private int dragSelectGrid = 0;

        // 增加可解锁格子数量动画
        private CSLeanBase addOpenGridNumAnimation = null;

        // 预览怪物路线动画
        private CSLeanBase previewMosterRoadAnimation = null;

        // 锤子蹦蹦跳跳动画
        private CSLeanBase hammerUseTipsAnimation = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BattleLockGridView(BaseView baseView)
            : base(baseView)
        {

        }

        /// <summary>
        /// 删除时调用
        /// </summary>
        protected override void __delete()
        {
            // Only the effect loader and the recommend-grid tween are released here; the other
            // tweens are destroyed in OnHide.
            if (this.hammerFlashEffectLoader != null)
            {
                this.hammerFlashEffectLoader.DeleteMe();
                this.hammerFlashEffectLoader = null;
            }
            if (this.recommonGirdAnimation != null)
            {
                this.recommonGirdAnimation.Destroy();
                this.recommonGirdAnimation = null;
            }
            base.__delete();
        }

        /// <summary>
        /// 缓存UI控件
        /// </summary>
        public override void OnCacheObject()
        {
            // All later lookups are relative to lock_grid_node, so it must exist under
            // battle_run_node.
            this.lockGridNode = this.FindRectTransform("battle_run_node/lock_grid_node");
            this.openGridNumNode = (RectTransform)this.lockGridNode.Find("open_grid_num_node");

            this.imgHammer = CustomUnityUtils.GetNodeImageComponent(this.openGridNumNode, "img_hammer");

            this.lblCanOpenGridNum = CustomUnityUtils.FindTextComponent(this.openGridNumNode, "lbl_num");

            this.lblCanOpenGridChangeNum = CustomUnityUtils.FindTextComponent(this.openGridNumNode, "lbl_change_num");
            // Records the label's starting anchored position so the change-number label has a base
            // position to return to.
            this.canOpenGridChangeNumPos = this.lblCanOpenGridChangeNum.transform.GetComponent<RectTransform>().anchoredPosition;

            this.recommonGirdNode = (RectTransform)this.lockGridNode.Find("recommon_gird_node");

            this.dragUnlockItem = (RectTransform)this.lockGridNode.Find("drag_unlock_item");
            this.imgDragItemHammer = CustomUnityUtils.GetNodeImageComponent(this.lockGridNode, "drag_unlock_item/img_hammer");

            // Any EventTrigger already on the node is destroyed before a new one is added, so
            // running this method again does not register each handler a second time.
            EventTrigger eventTrigger = CustomUnityUtils.GetEventTriggerTransform(this.openGridNumNode);
            if (eventTrigger)
            {
                UnityEngine.Object.Destroy(eventTrigger);
            }
            eventTrigger = this.openGridNumNode.gameObject.AddComponent<EventTrigger>();
            // Begin drag and drag are wired straight to this class, while end drag is only bound
            // through OnBindEvent, which carries the rogue id and index that an open-grid action
            // needs.
            ToLuaShortcut.AddEvent(eventTrigger, EventTriggerType.BeginDrag, this.OnLockGridBeginDrag);
            ToLuaShortcut.AddEvent(eventTrigger, EventTriggerType.Drag, this.OnLockGridDrag);
            // A click without a drag goes to ClearDrag, which hides any marker or highlights left
            // over from the press.
            ToLuaShortcut.AddEvent(eventTrigger, EventTriggerType.PointerClick, this.OnPointerClick);
            // Runs once the effect object has loaded: it parents the flash under the counter node
            // and raises its sorting order to 11 so it draws in front of that UI.
            Action<GameObject> fun = delegate (GameObject obj)
            {
                CustomUnityUtils.SetParentNormalizedPosition(obj.transform, this.openGridNumNode, 0, 0, 0);
                UIUtils.AddEffectSortingOrder(obj, 11);
            };
            UIEffectLoaderSetting settting = new UIEffectLoaderSetting();
            settting.effectId = 400076;
            settting.callback = fun;
            // The flash starts hidden and is switched on through
            // hammerFlashEffectLoader.SetActive.
            settting.active = OptResult.False;
            this.hammerFlashEffectLoader = new UIEffectLoader(settting);
            this.hammerFlashEffectLoader.Load();
            // Both positions come from the same starting value; imgHammerPos is the base that
            // OnHide and the hint animation reset the hammer to.
            this.imgHammerInitPos = imgHammer.transform.GetAnchoredPosition().Value;
            this.imgHammerPos = imgHammer.transform.GetAnchoredPosition().Value;
        }

        /// <summary>
        /// 绑定监听事件
        /// </summary>
        public override void OnBindListener()
        {
           
        }

        /// <summary>
        /// 绑定事件
        /// </summary>
        public override void OnBindEvent()
        {
            // Handlers registered by method type; the three-argument end-drag handler is reachable
            // only through this binding.
            this.BindEvent<int>(this.OnUnlockGridChange);
            this.BindEvent<int>(this.OnGridClicked);
            this.BindEvent<List<int>>(this.GetCanUseHammerGridList);
            this.BindEvent(this.OnShowPainRoad);
            this.BindEvent<BaseEventData>(this.OnLockGridBeginDrag);
            this.BindEvent<BaseEventData>(this.OnLockGridDrag);
            this.BindEvent<BaseEventData, int, int>(this.OnLockGridEndDrag);
        }

        /// <summary>
        /// 调用这个方法创建界面所需的GameObject
        /// </summary>
        public override void OnCreate()
        {

        }

        /// <summary>
        /// 调用这个方法来显示View
        /// </summary>
        public override void OnShow(object args)
        {
            // Every grid query in this class uses this group index, so the same view serves
            // whichever side the local player is on.
            var group_index = battlePvpProxy.groupIndex;
            // The highland grid list is read once per show; the unlock candidates in
            // OnLockGridBeginDrag come only from this list.
            this.highlandGridList = CloneUtils.Copytab(battleLevelProxy.GetHighlandGridListByGroupIndex(group_index));
            this.lastSelectItemGrid = 0;

            // Clears the preview state shared with battleLevelProxy so a monster-route preview
            // from a previous battle does not carry over.
            battleLevelProxy.previewUnlockGrid = 0;
            battleLevelProxy.previewDestoryBarrierGrid = 0;

            this.exitHammerTime = 0;

            var missioninfo = battleProxy.missionConfig;
            // Strategy markers are hidden during drags only for single missions of type 1 in
            // chapters up to 10.
            this.isDragHideStrategy = (battleProxy.IsSingleMission() && missioninfo != null && missioninfo.chapter_id <= 10 && missioninfo.mission_type == 1);
            // The mission recommendation needs chapter 1 to 8, which are exactly the keys of the
            // table in OnLockGridBeginDrag, and it is off while a guide is running.
            this.isShowMissionRecommendGrid = (battleProxy.IsSingleMission() && !playerGuideCtrl.IsInGuiding() && missioninfo != null && missioninfo.chapter_id >= 1 &&
                missioninfo.chapter_id <= 8 && missioninfo.mission_type == 1);
            // The PvP recommendation is shown only against a robot opponent while the player's
            // arena score is 0 and no guide is running.
            this.isShowPvpRecommendGrid = (battleProxy.IsPvp() && !playerGuideCtrl.IsInGuiding() && battlePvpProxy.selfArenaLevelScore == 0 && battlePvpProxy.isRobot);

            this.OnUnlockGridChange();
            // Both groups' monster-route highlights start at 0 and are raised to 1 only for the
            // duration of a drag.
            MapEffect.Instance.ShowMosterRoadHightLightG1(0);
            MapEffect.Instance.ShowMosterRoadHightLightG2(0);
        }

        /// <summary>
        /// 调用这个方法来隐藏View
        /// </summary>
        public override void OnHide()
        {
            // Resets all drag visuals and returns the hammer to scale 1, no rotation and its base
            // position, so a tween stopped halfway does not leave it distorted.
            this.dragSelectGrid = 0;
            this.recommonGirdNode.SetSmartActive(false);
            this.dragUnlockItem.SetSmartActive(false);
            BattleDefine.canPlaceMark.gameObject.SetSmartActive(false);
            MapEffect.Instance.ClearHeroDragEffect();

            RectTransform imgHammerTransform = (RectTransform)this.imgHammer.transform;
            CustomUnityUtils.SetLocalScale(imgHammerTransform, 1f, 1f, 1f);
            CustomUnityUtils.SetLocalEulerAngles(imgHammerTransform, 0, 0, 0);
            CustomUnityUtils.SetAnchoredPosition(imgHammerTransform, this.imgHammerPos.x, this.imgHammerPos.y);

            CustomUnityUtils.SetLocalScale(this.lblCanOpenGridNum.transform, 1f, 1f, 1f);
            // Each tween is destroyed and set to null so a later show starts from a clean state
            // and no callback keeps firing while hidden.
            if (this.addOpenGridNumAnimation != null)
            {
                this.addOpenGridNumAnimation.Destroy();
                this.addOpenGridNumAnimation = null;
            }

            if (this.previewMosterRoadAnimation != null)
            {
                this.previewMosterRoadAnimation.Destroy();
                this.previewMosterRoadAnimation = null;
            }

            if (this.hammerUseTipsAnimation != null)
            {
                this.hammerUseTipsAnimation.Destroy();
                this.hammerUseTipsAnimation = null;
            }

            if (this.recommonGirdAnimation != null)
            {
                this.recommonGirdAnimation.Destroy();
                this.recommonGirdAnimation = null;
            }

            this.lblCanOpenGridChangeNum.SetSmartActive(false);
            this.hammerFlashEffectLoader.SetActive(false);
        }

        /// <summary>
        /// 循环调用执行刷新方法
        /// </summary>
        public void Refresh(float delta)
        {
            // exitHammerTime works as a stopwatch where 0 means off; once it is non-zero, Refresh
            // adds each frame's delta to it.
            if (this.exitHammerTime != 0)
            {
                this.exitHammerTime += delta;
                // Example: with 0.016 s frames, the time reaches 4 after about 250 frames; it then
                // goes back to 0 and the hammer hint plays once.
                if (this.exitHammerTime >= 4)
                {
                    this.exitHammerTime = 0;
                    this.ShowHammerUseTipsAnimation();
                }
            }
        }

        /// <summary>
        /// Checks the selected grid and then issues the open-grid action; the rogue id and index
        /// come from the end-drag event and are passed through unchanged.
        /// </summary>
        private void OnUnlockClicked(int grid, int rogue_id, int rogue_index)
        {
            var g1 = battlePvpProxy.groupIndex;

            // For a grid that can be opened, battlePvpProxy.HasPath is checked first and a
            // floating tip is shown when it returns false, so the grid is not opened.
            if (this.dicCanUnlockGrid.ContainsKey(grid))
            {
                if (!battlePvpProxy.HasPath(g1, grid))
                {
                    NoticeManager.Instance.FloatTipsByString("不能把路堵死");
                    return;
                }
            }
            else
            {
                // Any other grid is accepted only if it holds a scene-object or barrier strategy
                // entity; otherwise the drop is ignored without a message.
                if (battleChessProxy.GetSceneObjectStrategyEntityByGrid(grid, g1) == null && battleChessProxy.GetBarrierStrategyEntityByGrid(grid, g1) == null)
                {
                    return;
                }
            }

            // The action is sent with logic frame 0.
            var logic_frame = 0;

            OpenGridFrameAction data = BattleFrameActionData.GetOpenGridData(grid, logic_frame, g1, false, rogue_id, rogue_index);
            // During a guide the action goes straight to battleFrameActionCtrl; otherwise the
            // prepared frame-action data is sent through battlePvpProxy.
            if (playerGuideCtrl.IsInGuiding())
            {
                battleFrameActionCtrl.AddOpenGrid(grid, logic_frame, g1, false, rogue_id, rogue_index);
            }
            else
            {
                battlePvpProxy.SendMyHeroOp(data);
            }
        }

        private void OnUnlockGridChange(int changeNum = 0)
        {
        }

        /// <summary>
        /// Decides whether a highland grid can be opened: barriers and role strategy grids are
        /// excluded, then it needs an opened highland neighbour unless the limit is switched off.
        /// </summary>
        private bool CanGridUnlock(int grid)
        {
            if (battleChessProxy.GetBarrierStrategyEntityByGrid(grid, battlePvpProxy.groupIndex) != null)
            {
                return false;
            }

            // Checks role indices 1 and 2; if either role's strategy grid is this grid, it cannot
            // be opened.
            for (var i = 1; i <= 2; i++)
            {
                if (battleEnterCtrl.GetRoleStrategyGrid(i) == grid)
                {
                    return false;
                }
            }

            // With openGridNotLimit set, the neighbour rule below is skipped, but barriers and
            // role grids still block.
            if (BattleDefine.openGridNotLimit)
            {
                return true;
            }

            // Up, down, left and right neighbours only; diagonal grids never count.
            List<int> verticalList = new List<int>();
            verticalList.Add(battleLevelProxy.GetGridByDir(grid, BattleDefine.Dir.up));
            verticalList.Add(battleLevelProxy.GetGridByDir(grid, BattleDefine.Dir.down));
            verticalList.Add(battleLevelProxy.GetGridByDir(grid, BattleDefine.Dir.left));
            verticalList.Add(battleLevelProxy.GetGridByDir(grid, BattleDefine.Dir.right));
            foreach (var verticalGrid in verticalList)
            {
                var gridAttr = battleLevelProxy.GetGridAttr(verticalGrid, battlePvpProxy.groupIndex);
                // A null attribute, for example a neighbour outside the map, is skipped.
                if (gridAttr != null)
                {
                    // Example: if the grid above is an unlocked highland, the result is true even
                    // if the other three neighbours are locked.
                    if (gridAttr.placeType == BattleDefine.PlaceType.highland && gridAttr.isLock == false)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void UpdateHammerImage()
        {
        }

        /// <summary>
        /// Starts a drag by rebuilding the unlock candidates, showing their effects, placing the
        /// recommendation arrow and turning on the monster-route preview.
        /// </summary>
        private void OnLockGridBeginDrag(BaseEventData pointerData)
        {
            // Clears any selection or preview left from an earlier drag before the candidates are
            // rebuilt.
            this.dragSelectGrid = 0;
            battleLevelProxy.previewUnlockGrid = 0;
            battleLevelProxy.previewDestoryBarrierGrid = 0;
            if (this.recommonGirdAnimation != null)
            {
                this.recommonGirdAnimation.Destroy();
                this.recommonGirdAnimation = null;
            }
            this.recommonGirdNode.SetSmartActive(false);

            // This local list is only for the ground highlight and hides the field of the same
            // name; it leaves out grids that already carry a ground-effect entity.
            List<int> canUnlockGridList = new List<int>();
            this.dicCanUnlockGrid.Clear();

            this.canUnlockGridList.Clear();
            foreach (var grid in this.highlandGridList)
            {
                bool isUnlocked;
                // Takes only grids whose value in the group's dictionary is true; if the grid has
                // no entry, TryGetValue leaves isUnlocked false.
                battleLevelProxy.dicGroupIndexUnlockGrid[battlePvpProxy.groupIndex].TryGetValue(grid, out isUnlocked);
                if (isUnlocked && this.CanGridUnlock(grid))
                {
                    this.canUnlockGridList.Add(grid);                                   //将格子添加到可以解锁格子列表中
                    this.dicCanUnlockGrid[grid] = true;                                 //添加到字典中 可解锁格子
                    //只有这个格子没有特效占位 才会显示特效
                    if (battleChessProxy.GetEffectGroundStrategyEntityByGrid(grid, battlePvpProxy.groupIndex) == null)
                    {
                        canUnlockGridList.Add(grid);                                    //高亮显示该格子
                    }
                }
            }
            // The highlight leaves out grids under a ground effect, but the marker loop below
            // covers every candidate.
            MapEffect.Instance.ShowCanUnlockGridEffect(battlePvpProxy.groupIndex, canUnlockGridList);

            var group_index = battlePvpProxy.groupIndex;
            foreach (var grid in this.canUnlockGridList)
            {
                MapEffect.Instance.ShowHeroStarUpMarkEffect(group_index, grid);
            }
            // Existing scene-object and barrier strategy grids are marked too, because a drop on
            // them is also accepted, unless isDragHideStrategy hides them.
            if (!this.isDragHideStrategy)
            {
                foreach (var chessEntity in battleChessProxy.GetSceneObjectStrategyEntitys(group_index))
                {
                    MapEffect.Instance.ShowHeroStarUpMarkEffect(group_index, chessEntity.curGrid);
                }
                foreach (var chessEntity in battleChessProxy.GetBarrierStrategyEntitys(group_index))
                {
                    MapEffect.Instance.ShowHeroStarUpMarkEffect(group_index, chessEntity.curGrid);
                }
            }

            //推荐格子
            if (this.isShowMissionRecommendGrid || this.isShowPvpRecommendGrid)
            {
                List<int> recommonGird = null;
                if (this.isShowMissionRecommendGrid)
                {
                    // The chapter id was limited to 1 to 8 in OnShow, so the lookup by key has a
                    // matching entry.
                    var dic = new Dictionary<int, List<int>> {
                        { 1, new List<int>{ 86, 78, 70, 62} },
                        { 2, new List<int>{ 86, 78, 70, 62} },
                        { 3, new List<int>{ 86, 78, 79, 71} },
                        { 4, new List<int>{ 86, 78, 70, 62} },
                        { 5, new List<int>{ 86, 78, 70} },
                        { 6, new List<int>{ 86, 78}},
                        { 7, new List<int>{ 86, 78}},
                        { 8, new List<int>{ 86, 78} }
                    };
                    var cpt_id = battleProxy.missionConfig.chapter_id;
                    recommonGird = dic[cpt_id];
                }
                else if (this.isShowPvpRecommendGrid)
                {
                    recommonGird = new List<int> { 94, 86, 78 };
                }

                // Points the arrow at the first recommended grid that has no entry in the group's
                // unlock dictionary; if every recommended grid has one, no arrow is shown.
                if (recommonGird != null)
                {
                    var unlockGirdList = battleLevelProxy.dicGroupIndexUnlockGrid[battlePvpProxy.groupIndex];
                    foreach (var grid in recommonGird)
                    {
                        if (!unlockGirdList.ContainsKey(grid))
                        {
                            var pos = battleLevelProxy.GetGridPosByVint3(grid);
                            // Turns the grid's world position into a screen point with the battle
                            // camera, then into lock_grid_node space with the UI camera, because
                            // the two cameras are different.
                            var vec3 = BattleDefine.entityCamera.WorldToScreenPoint(pos.vec3);
                            Vector2 localPoint;
                            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.lockGridNode, vec3, CameraUtils.GetUICamera(), out localPoint);
                            // The arrow is placed 36 units above the grid, so the tweens below
                            // move it between 30 and 36.
                            CustomUnityUtils.SetAnchoredPosition(this.recommonGirdNode, localPoint.x, localPoint.y + 30 + 6);
                            this.recommonGirdNode.SetSmartActive(true);

                            // Both targets are computed from the raised position: with a base of
                            // 36, moveDown targets 30 and moveUp targets 36, each over 0.6 s.
                            CSMoveAnchorYTween moveDown = new CSMoveAnchorYTween(this.recommonGirdNode, this.recommonGirdNode.anchoredPosition.y - 6, 0.6f);
                            CSMoveAnchorYTween moveUp = new CSMoveAnchorYTween(this.recommonGirdNode, this.recommonGirdNode.anchoredPosition.y + 6, 0.6f);
                            CSSequenceTween owenerTween = new CSSequenceTween(moveDown, moveUp);

                            this.recommonGirdAnimation = new CSRepeatTween(owenerTween, 0);
                            this.recommonGirdAnimation.Play();
                            // Only one arrow exists, so the loop stops at the first match.
                            break;
                        }
                    }
                }
            }

            if (this.previewMosterRoadAnimation != null)
            {
                this.previewMosterRoadAnimation.Destroy();
                this.previewMosterRoadAnimation = null;
            }

            // Group 1 uses the G1 highlight; any other group index uses G2.
            if (group_index == 1)
            {
                MapEffect.Instance.ShowMosterRoadHightLightG1(1f);
            }
            else
            {
                MapEffect.Instance.ShowMosterRoadHightLightG2(1f);
            }


            // This flag tells ClearDrag to fade the route highlight out; ClearDrag clears it
            // again.
            battleLevelProxy.isPreviewMosterRoad = true;
            this.dragUnlockItem.transform.SetSmartActive(true);

            CameraUtils.AlphaEffectCameraMask();
        }

        /// <summary>
        /// Moves the drag marker with the pointer and maps the pointer onto a map grid, updating
        /// the placement mark and route preview when the grid changes.
        /// </summary>
        private void OnLockGridDrag(BaseEventData pointerData)
        {
            // The cast expects a PointerEventData; the position read on the next line needs it.
            var eventdata = pointerData as PointerEventData;
            var screenPos = eventdata.position;
            Vector2 localPoint;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.lockGridNode, screenPos, CameraUtils.GetUICamera(), out localPoint);
            // The UI marker follows the finger even when the pointer is over no grid.
            CustomUnityUtils.SetLocalPosition(this.dragUnlockItem, localPoint.x, localPoint.y, 0);

            float targetX = 0;
            float targetY = 0;

            // Raycasts from the battle camera against the ground collider; targetX and targetY are
            // the hit's horizontal coordinates.
            var isHit = CustomUnityUtils.ColliderRaycast(BattleDefine.entityCamera, BattleDefine.colliderNode, screenPos, out targetX, out targetY);                        //计算摄像机到碰撞体的距离
            if (!isHit)
            {
                BattleDefine.canPlaceMark.gameObject.SetSmartActive(false);
                return;
            }

            // 除以中心点偏移值，否则正反方拖拽开启，方向会相反
            var subX = targetX - BattleDefine.colliderPos.x;
            var subZ = targetY - BattleDefine.colliderPos.z;
            targetX = BattleDefine.colliderPos.x + subX;
            targetY = BattleDefine.colliderPos.z + subZ;

            // UI镜像反转，手指移动方向与获取碰撞体器方向是反的
            if (BattleDefine.isUIOverturn)
            {
                targetX = -targetX;
            }

            // Converts world units to integer logic units by multiplying by 1000 and truncating,
            // so 1.2345 becomes 1234; a result of 0 means no grid.
            var grid = battleLevelProxy.PosToGrid((int)(targetX * 1000), (int)(targetY * 1000));
            if (grid == 0)
            {
                this.dragSelectGrid = 0;
                BattleDefine.canPlaceMark.gameObject.SetSmartActive(false);
                return;
            }

            // Work is done only when the pointer reaches a different grid on the player's own
            // side; otherwise the previous selection and mark are left as they are.
            if (grid != this.dragSelectGrid && BattleUtils.IsMyGrid(grid))
            {
                // A grid qualifies if it is an unlock candidate, or, when strategy markers are
                // shown, if it holds a scene-object or barrier strategy entity, matching the
                // checks in OnUnlockClicked.
                if (this.dicCanUnlockGrid.ContainsKey(grid) || (!this.isDragHideStrategy && (battleChessProxy.GetSceneObjectStrategyEntityByGrid(grid, battlePvpProxy.groupIndex) != null ||
                    battleChessProxy.GetBarrierStrategyEntityByGrid(grid, battlePvpProxy.groupIndex) != null)))
                {
                    var pos = battleLevelProxy.GetGridPos(grid);
                    // The grid position is in logic units, so it is scaled by 0.001 back to world
                    // units, and y comes from the canPlaceMark render offset.
                    var y = BattleDefine.LogicOffsetY.canPlaceMark * 0.001f;                                        //渲染层级偏移值
                    // The mark is nudged 0.1 along z, toward the opposite side when the battle is
                    // flipped.
                    if (battleProxy.IsFlipBattle())
                    {
                        CustomUnityUtils.SetLocalPosition(BattleDefine.canPlaceMark, pos.x * 0.001f, y, pos.z * 0.001f - 0.1f);
                    }
                    else
                    {
                        CustomUnityUtils.SetLocalPosition(BattleDefine.canPlaceMark, pos.x * 0.001f, y, pos.z * 0.001f + 0.1f);      //设置占位标志所位置
                    }

                    this.dragSelectGrid = grid;
                    BattleDefine.canPlaceMark.gameObject.SetSmartActive(true);                                      //设置占位标志显示

                    // Updates the monster-route preview for the newly selected grid.
                    this.PreviewUnlockShowLine(grid);
                }
                else
                {
                    this.dragSelectGrid = 0;
                    BattleDefine.canPlaceMark.gameObject.SetSmartActive(false);                                     //设置占位标志隐藏
                    // Passing 0 clears both preview grids so the route shows no pending change.
                    this.PreviewUnlockShowLine(0);
                }
            }
        }

        /// <summary>
        /// Finishes a drag: if a grid is selected, a running guide gets to approve it, then the
        /// action is sent, and ClearDrag always runs.
        /// </summary>
        private void OnLockGridEndDrag(BaseEventData pointerData, int rogueId, int rogueIndex)
        {
            var ret = this.dragSelectGrid != 0;
            if (ret && playerGuideCtrl.IsInGuiding())
            {
                // The guide handler receives a Lua table holding the grid and result = true; it
                // can set result to false to reject the drop.
                var table = GameContext.GetInstance().LuaState.NewTable();
                table["selectGrid"] = this.dragSelectGrid;
                table["result"] = true;
                playerGuideEventCtrl.Trigger("BattleDrag", table);
                // The handler's answer replaces ret, so a rejected drop sends no action but the
                // drag is still cleared.
                ret = Convert.ToBoolean(table["result"]);
                if (!ret)
                {
                    PrintUtils.LogColor("并没有拖到符合的位置");
                }
            }

            if (ret)
            {
                this.OnUnlockClicked(this.dragSelectGrid, rogueId, rogueIndex);
            }

            this.ClearDrag();
        }

        private void OnPointerClick(BaseEventData pointerData)
        {
            this.ClearDrag();
        }

        /// <summary>
        /// Resets every drag visual and fades the monster-route highlight from 1 to 0 over 2 s if
        /// the route preview was on.
        /// </summary>
        private void ClearDrag()
        {
            if (this.recommonGirdAnimation != null)
            {
                this.recommonGirdAnimation.Destroy();
                this.recommonGirdAnimation = null;
            }
            this.recommonGirdNode.SetSmartActive(false);

            this.dragSelectGrid = 0;
            this.dragUnlockItem.SetSmartActive(false);
            BattleDefine.canPlaceMark.gameObject.SetSmartActive(false);                                     //设置占位标志隐藏
            MapEffect.Instance.ClearHeroDragEffect();

            // PreviewUnlockShowLine destroys previewMosterRoadAnimation, so it must run before the
            // fade below is created or it would cancel the fade.
            this.PreviewUnlockShowLine(0);
            // The flag makes the fade run once per drag; a later click with no drag active skips
            // it.
            if (battleLevelProxy.isPreviewMosterRoad == true)
            {
                if (this.previewMosterRoadAnimation != null)
                {
                    this.previewMosterRoadAnimation.Destroy();
                    this.previewMosterRoadAnimation = null;
                }

                this.previewMosterRoadAnimation = new CSToFloatValueTween(1f, 0, 2f, delegate (float value)
                {
                    // The group index is read each time the tween updates, choosing between the G1
                    // and G2 highlight.
                    if (battlePvpProxy.groupIndex == 1)
                    {
                        MapEffect.Instance.ShowMosterRoadHightLightG1(value);
                    }
                    else
                    {
                        MapEffect.Instance.ShowMosterRoadHightLightG2(value);
                    }
                });
                this.previewMosterRoadAnimation.Play();
                battleLevelProxy.isPreviewMosterRoad = false;
            }

            // An empty list turns off the unlockable-grid highlight shown at drag start.
            MapEffect.Instance.ShowCanUnlockGridEffect(battlePvpProxy.groupIndex, new List<int>());
        }

        /// <summary>
        /// Flashes the G1 pain-road highlight, fading from 2.5 to 0 over 0.8 s and replacing any
        /// route tween still running.
        /// </summary>
        private void OnShowPainRoad()
        {
            if (this.previewMosterRoadAnimation != null)
            {
                this.previewMosterRoadAnimation.Destroy();
                this.previewMosterRoadAnimation = null;
            }

            this.previewMosterRoadAnimation = new CSToFloatValueTween(2.5f, 0, 0.8f, delegate (float value)
            {
                MapEffect.Instance.ShowPainRoadHightLightG1(value);
            });
            this.previewMosterRoadAnimation.Play();
        }

        /// <summary>
        /// Tells battleLevelProxy which grid a drop would open or which barrier it would remove,
        /// then asks it to redraw the group's monster line; grid 0 clears both.
        /// </summary>
        private void PreviewUnlockShowLine(int grid)
        {
            // Only PvP or single battles get the preview; other modes return before any state
            // changes.
            if (!battleProxy.IsPvp() && !battleProxy.IsSingle())
            {
                return;
            }
            
            // Any running route fade is stopped so it does not fight with the redrawn line.
            if (this.previewMosterRoadAnimation != null)
            {
                this.previewMosterRoadAnimation.Destroy();
                this.previewMosterRoadAnimation = null;
            }

            battleLevelProxy.previewUnlockGrid = 0;
            battleLevelProxy.previewDestoryBarrierGrid = 0;

            if (grid != 0)
            {
                // At most one of the two preview values is set: unlock candidates take priority,
                // and otherwise only a grid holding a barrier is used.
                if (this.dicCanUnlockGrid.ContainsKey(grid))
                {
                    battleLevelProxy.previewUnlockGrid = grid;
                }
                else
                {
                    if (battleChessProxy.GetBarrierStrategyEntityByGrid(grid, battlePvpProxy.groupIndex) != null)
                    {
                        battleLevelProxy.previewDestoryBarrierGrid = grid;
                    }
                }
            }

            battleLevelProxy.RefreshMonsterLine(battlePvpProxy.groupIndex);
        }

        private void OnGridClicked(int grid)
        {
        }

        /// <summary>
        /// Plays the hammer hint: it grows to 1.3 and rises 10 units in 0.3 s, wobbles through 35,
        /// 0, -35 and 360 degrees in 0.06 s steps with a repeat count of 2, then returns to scale 1
        /// and its base height in 0.2 s.
        /// </summary>
        private void ShowHammerUseTipsAnimation()
        {
            if (this.hammerUseTipsAnimation != null)
            {
                this.hammerUseTipsAnimation.Destroy();
                this.hammerUseTipsAnimation = null;
            }
            RectTransform imgHammerTransform = (RectTransform)this.imgHammer.transform;
            // The hammer is reset to its base before the tweens are built, since their targets are
            // absolute values taken from imgHammerPos.
            CustomUnityUtils.SetLocalScale(imgHammerTransform, 1f, 1f, 1f);
            CustomUnityUtils.SetLocalEulerAngles(imgHammerTransform, 0, 0, 0);
            CustomUnityUtils.SetAnchoredPosition(imgHammerTransform, this.imgHammerPos.x, this.imgHammerPos.y);
            var scaleTween = new CSScaleTween(imgHammerTransform, 1.3f, 0.3f);
            var moveUpTween = new CSMoveAnchorYTween(imgHammerTransform, this.imgHammerPos.y + 10, 0.3f);
            var scaleUpTween = new CSParallelTween(scaleTween, moveUpTween);

            var imgHammerLeftTween = new CSRotationLocalTween(imgHammerTransform, new Vector3(0, 0, 35), 0.06f);
            var imgHammerCenterTween = new CSRotationLocalTween(imgHammerTransform, new Vector3(0, 0, 0), 0.06f);
            var imgHammerRightTween = new CSRotationLocalTween(imgHammerTransform, new Vector3(0, 0, -35), 0.06f);
            var imgHammerCenter2Tween = new CSRotationLocalTween(imgHammerTransform, new Vector3(0, 0, 360), 0.06f);
            var loopImgHammerTween = new CSRepeatTween(new CSSequenceTween(imgHammerLeftTween, imgHammerCenterTween, imgHammerRightTween, imgHammerCenter2Tween), 2);
            var scaleTweenBack = new CSScaleTween(imgHammerTransform, 1f, 0.2f);
            var moveUpTweenBack = new CSMoveAnchorYTween(imgHammerTransform, this.imgHammerPos.y, 0.2f);
            var scaleUpTweenBack = new CSParallelTween(scaleTweenBack, moveUpTweenBack);
            var sequenceTween = new CSSequenceTween(
                scaleUpTween,
                loopImgHammerTween,
                scaleUpTweenBack
            );

            this.hammerUseTipsAnimation = sequenceTween;
            this.hammerUseTipsAnimation.Play();
        }

        /// <summary>
        /// Adds grids to the caller's list without clearing it: the unlock candidates from the last
        /// drag start, then every scene-object and barrier strategy grid of the current group.
        /// </summary>
        private void GetCanUseHammerGridList(List<int> gridList)
        {
            var groupIndex = battlePvpProxy.groupIndex;

            // canUnlockGridList is filled only in OnLockGridBeginDrag, so before the first drag
            // this adds no unlock candidates.
            foreach (var grid in canUnlockGridList)
            {
                gridList.Add(grid);
            }
            foreach (var chessEntity in battleChessProxy.GetSceneObjectStrategyEntitys(groupIndex))
            {
                gridList.Add(chessEntity.curGrid);
            }
            foreach (var chessEntity in battleChessProxy.GetBarrierStrategyEntitys(groupIndex))
            {
                gridList.Add(chessEntity.curGrid);
            }

        }
    }
}
