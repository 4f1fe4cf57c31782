/*
 * Lets the player drag a hero that is already on their board, then move, merge or sell it.
 * DragPlaceHero starts a drag and registers move and cancel listeners with TouchManager for that
 * pointer. The move handler maps the finger onto a board grid and shows a can-place or
 * cannot-place mark there. The cancel handler runs on release and chooses between selling the
 * hero, sending a move or merge frame action, or doing nothing. Once the finger has moved far
 * enough, a copy of the hero model is loaded into the models dictionary and follows the finger;
 * ClearDrag undoes the listeners, copies, marks and previews, and every path through the release
 * handler ends there. Options holds the target rules and depends on canPlaceGrid, which is filled
 * when the drag starts, so a drag must start before any target is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Game.BussinessData;
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    /// <summary>
    /// View extension on a BaseView; it shares state with the board proxies and with the global
    /// marks held in BattleDefine (originMark, canPlaceMark, noCanPlaceMark, placeAtkRangePreview),
    /// and shows or hides those marks itself.
    /// </summary>
    public class BattlePlaceNewView : BaseViewExtend
    {
        /// <summary>
        /// Bookkeeping for one dragged copy: the pooled holder node and its transform, the loaded
        /// NpcTpose, the spine clones added for steps 2 and 3 so they can be removed later, and
        /// dontPool, which when true keeps the node out of the empty_object pool on destroy.
        /// </summary>
        private class ModelData
        {
            public GameObject node;
            public Transform transform;
            public List<GameObject> cloneSpineObjs;
            public NpcTpose tpose;
            public bool dontPool;
        }
        /// <summary>
        /// Keyed by hero union id. CreateModel returns early on an existing key, so each hero has
        /// at most one copy.
        /// </summary>
        private Dictionary<int, ModelData> models = new Dictionary<int, ModelData>();
        /// <summary>
        /// Holds only true values, so ContainsKey is the real test; UpdatePlace rebuilds it for the
        /// dragged hero's place type at drag start, and Options treats a target that is missing
        /// from it differently from one that is present.
        /// </summary>
        private Dictionary<int, bool> canPlaceGrid = new Dictionary<int, bool>();
        /// <summary>
        /// Finger position in board units, written by DragPlaceHeroMove and read by UpdateModelPos;
        /// both keep their last values between drags.
        /// </summary>
        private float dragX, dragZ;
        /// <summary>
        /// selectGrid 0 means no target grid is chosen; pointerId 0 means this view owns no drag,
        /// which CancelOperate relies on.
        /// </summary>
        private int selectGrid = 0, pointerId = 0;
        /// <summary>
        /// True only during the sell window opened by EnterSellOutMode; a release over sellOutNode
        /// sells the hero only while this is set.
        /// </summary>
        private bool allowRecallHero = false;
        private bool allowExchange = false;
        /// <summary>
        /// Exchange counter state; OnShow sets the count to 1 and the progress to the full cooldown
        /// value.
        /// </summary>
        private int allowExchangeNum = 0;
        private float allowExchangeProgress = 0.0f;
        /// <summary>
        /// Read from the chess const table in the field initializer, so the table must be loaded
        /// before the view is constructed; it is the divisor of the progress fill in
        /// SetExchangeNumProgress.
        /// </summary>
        private float allowExchangeCDTime = DT.BattleData.data_chess_const[87].GetArrayFloat()[0];
        private bool isInExchange = false;
        private RectTransform sellOutNode = null;
        private RectTransform exchangeParent;
        private Image imgExchangeProgress;
        private Text lblExchangeNum;
        private RectTransform exchangeDesc;
        /// <summary>
        /// Set in OnShow from the chess const table; Options and IsMatchMerge treat a step at or
        /// above it as maxed, so those checks need OnShow to have run first.
        /// </summary>
        private int maxHeroStep;

        /// <summary>
        /// Pending timer that hides exchangeDesc; OnHide removes it if it is still set.
        /// </summary>
        private TimerAction exchangeDescTimer = null;

        /// <summary>
        /// TouchManager listen ids; 0 means nothing is registered, and CancelTouch removes only the
        /// non-zero ones and then zeroes them.
        /// </summary>
        private int moveListenId;
        private int dragHeroMoveListenId;
        private int dragHeroCancelListenId;
        /// <summary>
        /// Union id of the hero being dragged; 0 means none, and ClearDrag uses that to choose
        /// between destroying one copy or all of them.
        /// </summary>
        private int dragPlaceHeroUnionId;
        /// <summary>
        /// Screen position where the drag began, compared with later move positions to detect the
        /// first real movement.
        /// </summary>
        private Vector2 dragBeginPos;
        /// <summary>
        /// Stays true until the finger moves more than 10 units from dragBeginPos; until then move
        /// events do no board work and release skips closing the previews.
        /// </summary>
        private bool isFirstDragPlaceHero;
        /// <summary>
        /// Records whether this view turned originMark on, so it only hides the mark it showed.
        /// </summary>
        private bool isShowOriginMark;
        /// <summary>
        /// Sell window length and start time, both in milliseconds from Utils.GetTimeInMillisecond.
        /// </summary>
        private long allowRecallTotalTime;
        private long allowRecallStartTime;
        private TimerAction recallModeTimer;
        /// <summary>
        /// Current pulse tween on the exchange counter; RemoveExchangeNumAnimation destroys it
        /// before a new one starts, so pulses do not stack.
        /// </summary>
        private CSLeanBase exchangeNumChangeAnimation;
        private CSLeanBase exchangeFullAnim;

        public BattlePlaceNewView(BaseView baseView) : base(baseView)
        {
        }

        /// <summary>
        /// Looks up the op_arena nodes once by path; the handlers below use these fields without
        /// null checks, so they need these paths to exist.
        /// </summary>
        public override void OnCacheObject()
        {
            sellOutNode = FindRectTransform("battle_run_node/op_arena/sell_out_node");
            exchangeParent = FindRectTransform("battle_run_node/op_arena/exchange_num");
            imgExchangeProgress = baseView.transform.GetNodeImageComponent("battle_run_node/op_arena/exchange_num/progress");
            lblExchangeNum = baseView.transform.FindTextComponent("battle_run_node/op_arena/exchange_num/lbl_num");
            exchangeDesc = FindRectTransform("battle_run_node/op_arena/exchange_desc");
        }

        public override void OnBindListener()
        {
            // Tapping the exchange counter shows its description panel.
            exchangeParent.GetButtonComponent().SetClick(ShowExchangeDesc);
        }
        /// <summary>
        /// DragPlaceHero is where a drag begins, ReadyPlaceHero drops a copy, EnterSellOutMode
        /// opens the sell window, and CancelOperate and OverBattle end an ongoing drag.
        /// </summary>
        public override void OnBindEvent()
        {
            BindEvent(CancelOperate);
            BindEvent(OverBattle);
            BindEvent<int>(ReadyPlaceHero);
            BindEvent<int, int, PointerEventData>(DragPlaceHero);
            BindEvent<int>(EnterSellOutMode);
            BindEvent<int>(ChangeAllowExchangeNum);
        }
        public override void OnCreate()
        {
        }
        /// <summary>
        /// Resets the exchange state on each show and hides the counter; maxHeroStep is refreshed
        /// here because later merge checks compare steps against it.
        /// </summary>
        public override void OnShow(object args)
        {
            allowExchange = false;
            allowExchangeNum = 1; 
            maxHeroStep = DT.BattleData.data_chess_const[11].GetArrayInt()[0];
            allowExchangeProgress = allowExchangeCDTime;
            exchangeParent.SetSmartActive(false);
        }

        /// <summary>
        /// Stops the animations first, then ClearDrag removes the listeners and the dragged copy,
        /// and DestroyAllModel removes any copies still left. Zeroing pointerId makes a later
        /// CancelOperate do nothing, and the description panel and its timer are closed.
        /// </summary>
        public override void OnHide()
        {
            RemoveExchangeFullAnimation();
            RemoveExchangeNumAnimation();
            ClearDrag();
            DestroyAllModel();
            CancelTouch();
            pointerId = 0;
            exchangeDesc.SetSmartActive(false);
            if (exchangeDescTimer != null)
            {
                TimerManager.Instance.RemoveTimer(exchangeDescTimer);
                exchangeDescTimer = null;
            }
        }

        public void Refresh(int delta)
        {
        }

        /// <summary>
        /// Safe to call more than once: each id is removed and zeroed, so a second call finds all
        /// three at 0.
        /// </summary>
        private void CancelTouch()
        {
            if (moveListenId != 0)
            {
                TouchManager.Instance.RemoveListen(moveListenId);
                moveListenId = 0;
            }
            if (dragHeroMoveListenId != 0)
            {
                TouchManager.Instance.RemoveListen(dragHeroMoveListenId);
                dragHeroMoveListenId = 0;
            }
            if (dragHeroCancelListenId != 0)
            {
                TouchManager.Instance.RemoveListen(dragHeroCancelListenId);
                dragHeroCancelListenId = 0;
            }
        }
        private void OverBattle()
        {
            CancelOperate();
        }
        /// <summary>
        /// Does nothing unless a drag pointer is recorded; otherwise it forgets the pointer and
        /// tears the drag down through ClearDrag.
        /// </summary>
        private void CancelOperate()
        {
            if (pointerId == 0)
            {
                return;
            }
            pointerId = 0;
            ClearDrag();
        }
        /// <summary>
        /// Drag entry point: finds the union id of the hero on the given grid for the player's own
        /// group. If that hero is not valid, it logs and returns before any listener is added, so
        /// no drag follows, although pointerId stays recorded. Otherwise it records the start
        /// position and listens for move and cancel on this pointer.
        /// </summary>
        public void DragPlaceHero(int grid, int pointerId, PointerEventData pointerData)
        {
            this.pointerId = pointerId;
            selectGrid = 0;
            dragPlaceHeroUnionId = battleChessProxy.GetHeroUnionIdByGrid(grid, battlePvpProxy.groupIndex);
            if (!battleChessProxy.IsVaildHero(dragPlaceHeroUnionId))
            {
                PrintUtils.LogColorFormat("DragPlaceHero, IsVaildHero[{0}], Grid[{1}]", dragPlaceHeroUnionId, grid);
                return;
            }
            dragBeginPos = pointerData.position;
            isFirstDragPlaceHero = true;
            // Closes any attack range preview opened before the drag so it does not stay on screen
            // next to the drag preview.
            NotifyEvent("CloseHeroAtkRangePreview");
            dragHeroMoveListenId = TouchManager.Instance.AddListen(TouchDefine.TouchEvent.move, DragPlaceHeroMove, null, pointerId);
            dragHeroCancelListenId = TouchManager.Instance.AddListen(TouchDefine.TouchEvent.cancel, DragPlaceHeroCancel, null, pointerId);
        }
        /// <summary>
        /// Runs on every move event. It first checks again that the dragged hero still exists,
        /// because it can be removed mid-drag, and ends the drag while the player waits to revive.
        /// </summary>
        private void DragPlaceHeroMove(int pointerId, object param, Vector2 pos)
        {
            if (dragPlaceHeroUnionId == 0)
            {
                ClearDrag();
                return;
            }
            if (!battleChessProxy.IsVaildHero(dragPlaceHeroUnionId))
            {
                ClearDrag();
                return;
            }
            if (!battleEntityProxy.ExistEntity(dragPlaceHeroUnionId))
            {
                ClearDrag();
                return;
            }
            if (BattleDefine.isSelfWaitRevive)
            {
                NoticeManager.Instance.FloatTipsByString("复活后才能操作英雄");
                ClearDrag();
                return;
            }
            ReadyPlaceElement placeInfo;
            int grid = 0;
            GridAttrElement gridAttr = null;
            // Moves the copy to the dragX and dragZ of the previous event; before the copy exists
            // this call finds no entry and returns.
            UpdateModelPos(dragPlaceHeroUnionId);
            if (isFirstDragPlaceHero)
            {
                // Example: start at (100,200) and finger at (106,208) gives a distance of exactly
                // 10, which does not start the drag; (107,208) gives about 10.63, which does.
                if ((dragBeginPos - pos).magnitude > 10)
                {
                    isFirstDragPlaceHero = false;
                    // On the first real movement: the camera mask is applied, the copy is created,
                    // leftover drag effects are cleared, and the source grid gets the origin mark.
                    CameraUtils.AlphaEffectCameraMask();
                    CreateModel(dragPlaceHeroUnionId);
                    MapEffect.Instance.ClearHeroDragEffect();
                    placeInfo = battleChessProxy.GetPlaceInfo(dragPlaceHeroUnionId);
                    if (placeInfo == null)
                    {
                        ClearDrag();
                        return;
                    }
                    BattleHeroAttr dragHeroAttr = battleChessProxy.GetHeroAttr(dragPlaceHeroUnionId);
                    grid = placeInfo.grid;
                    // The origin mark sits on the source grid, shifted 0.1 along z in a direction
                    // that depends on IsFlipBattle, at a height given in thousandths.
                    TinyPosF pos1 = BattleUtils.GetGridShowPosXZ(grid, battlePvpProxy.groupIndex);
                    float x = pos1.x;
                    float z = pos1.z;
                    float y = BattleDefine.LogicOffsetY.notCanPlaceMark * 0.001f;
                    if (battleProxy.IsFlipBattle())
                    {
                        BattleDefine.originMark.SetLocalPosition(x, y, z - 0.1f);
                    }
                    else
                    {
                        BattleDefine.originMark.SetLocalPosition(x, y, z + 0.1f);
                    }
                    BattleDefine.originMark.SetSmartActive(true);
                    isShowOriginMark = true;

                    // Must run here: canPlaceGrid has to hold this hero's placeable grids before
                    // Options checks any target.
                    UpdatePlace(dragPlaceHeroUnionId);
                    // Each other highland grid holding one of the player's own valid heroes is
                    // marked: merge partners, as judged by IsMatchMerge, get star-up effects and
                    // the rest get the cannot-upgrade color, which ClearDrag resets on every hero.
                    List<int> grids = battleLevelProxy.GetHighlandGridListByGroupIndex(battlePvpProxy.groupIndex);
                    for (int i = 0; i < grids.Count; i++)
                    {
                        int tmpGrid = grids[i];
                        if (tmpGrid != grid)
                        {
                            gridAttr = battleLevelProxy.GetGridAttr(tmpGrid, battlePvpProxy.groupIndex);
                            int heroUnionId = gridAttr.placeEntityId;
                            if (heroUnionId != 0)
                            {
                                if (battleChessProxy.IsVaildHero(heroUnionId))
                                {
                                    BattleBaseEntity heroEntity = battleEntityProxy.GetEntity(heroUnionId);
                                    BattleHeroAttr heroAttr = battleChessProxy.GetHeroAttr(heroUnionId);
                                    // An entity missing for a valid hero id gives group 0 here and
                                    // is skipped by the null check on the next line.
                                    int groupIndex = heroEntity != null ? heroEntity.entityData.groupIndex : 0;
                                    if (heroEntity != null && battlePvpProxy.IsMe(groupIndex))
                                    {
                                        if (IsMatchMerge(dragHeroAttr, heroAttr))
                                        {
                                            MapEffect.Instance.ShowHeroStarUpMarkEffect(groupIndex, heroEntity.curGrid);
                                            MapEffect.Instance.ShowHeroStarUpEffect(groupIndex, heroEntity.curGrid);
                                            // Skips the cannot-upgrade color for a hero that can
                                            // merge.
                                            continue;
                                        }
                                        (heroEntity as BattleHeroEntity).CanNotUpStarColor();
                                    }
                                }
                            }
                        }
                    }
                    MapClick.Instance.OpenHeroDragOperate();
                }
            }
            // Until the distance threshold is crossed, a move event only does the validity checks
            // above.
            if (isFirstDragPlaceHero)
            {
                return;
            }
            // If the ray misses the board collider, the target marks are cleared but the drag goes
            // on.
            if (!CustomUnityUtils.ColliderRaycast(BattleDefine.entityCamera, BattleDefine.colliderNode, pos, out float x1, out float z1))
            {
                ClearSelectDrag();
                return;
            }
            // dragX works out to x1 itself; dragZ is z1 shifted by 0.4, so without flip a hit at
            // z1 = 2.0 gives dragZ = 1.6.
            float dirX = x1 - BattleDefine.colliderPos.x;
            float dirZ = z1 - BattleDefine.colliderPos.z;
            dragX = BattleDefine.colliderPos.x + dirX;
            // 格子靠上，得到手指位置而不是中心位置
            if (battleProxy.IsFlipBattle())
            {
                dragZ = BattleDefine.colliderPos.z + dirZ + 0.4f;
            }
            else
            {
                dragZ = BattleDefine.colliderPos.z + dirZ - 0.4f;
            }
            // When the UI is mirrored, x is negated so the board grid matches what the player
            // sees.
            if (BattleDefine.isUIOverturn)
            {
                dragX = -dragX;
            }
            // PosToGrid takes thousandths, and the cast truncates toward zero: dragX 1.2345 gives
            // 1234. Grid 0 means the point is off the board.
            grid = battleLevelProxy.PosToGrid((int)(dragX * 1000), (int)(dragZ * 1000));
            if (grid == 0)
            {
                ClearSelectDrag();
                return;
            }
            // Read again on every move because the hero's recorded grid can change during the
            // drag.
            placeInfo = battleChessProxy.GetPlaceInfo(dragPlaceHeroUnionId);
            if (placeInfo == null)
            {
                ClearDrag();
                return;
            }
            gridAttr = battleLevelProxy.GetGridAttr(grid, battlePvpProxy.groupIndex);
            // Only an unlocked highland grid that belongs to the player can become a target; any
            // other grid clears the target and its marks.
            if (battleLevelProxy.IsHighlandGrid(grid, battlePvpProxy.groupIndex) && !gridAttr.isLock && BattleUtils.IsMyGrid(grid))
            {
                // Targets are checked again only when the finger enters a new grid, not on every
                // event inside the same grid.
                if (grid != selectGrid)
                {
                    selectGrid = grid;
                    // selectGrid is already set to the rejected grid, so that grid is not checked
                    // again until the finger leaves it.
                    if (!Options(placeInfo.grid, selectGrid, out var selectGridHeroUnionId, out var notMaxStep))
                    {
                        if (!IsAllowExchange())
                        {
                            ShowExchangeNumWarning();
                        }
                        ShowNotCanPlaceMark(grid);
                        return;
                    }
                    // A valid target gets the can-place mark and an attack range preview of the
                    // dragged hero drawn at that grid.
                    ShowCanPlaceMark(grid);
                    BattleHeroEntity ent = (BattleHeroEntity)battleEntityProxy.GetEntity(dragPlaceHeroUnionId);
                    NotifyEvent("ShowAtkRange", BattleDefine.AtkPreviewType.PlaceHero, ent, 0, selectGrid, ent.entityData.groupIndex);
                }
            }
            else
            {
                selectGrid = 0;
                BattleDefine.noCanPlaceMark.SetSmartActive(false);
                BattleDefine.canPlaceMark.SetSmartActive(false);
                BattleDefine.placeAtkRangePreview.PreviewClose();
            }
        }
        /// <summary>
        /// Used only to highlight merge partners at drag start. The rules are tried in order, and
        /// the first that holds returns true; a dragged entity that is missing returns false.
        /// Example with maxHeroStep 3: two step-2 copies of the same base id match, while two
        /// step-3 copies match only if some nature rule applies.
        /// </summary>
        bool IsMatchMerge(BattleHeroAttr dragHeroAttr, BattleHeroAttr heroAttr)
        {
            BattleHeroEntity dragHeroEntity = battleEntityProxy.GetEntity(dragHeroAttr.unionId) as BattleHeroEntity;
            if (dragHeroEntity == null)
            {
                return false;
            }
            // This nature matches any partner, whatever its step.
            if (battleChessProxy.HasNature(dragHeroAttr, HeroEnum.Nature.DestroySelfIgnoreStar))
            {
                return true;
            }
            bool isSameStep = heroAttr.step == dragHeroAttr.step;
            bool isSameHero = heroAttr.baseData.base_id == dragHeroAttr.baseData.base_id;
            bool notMaxStep =
                heroAttr.step < maxHeroStep && dragHeroAttr.step < maxHeroStep;
            BattleHeroEntity heroEntity = battleEntityProxy.GetEntity(heroAttr.unionId) as BattleHeroEntity;
            // A phantom on either side matches any hero of the same step, as long as neither is
            // maxed.
            if ((dragHeroEntity.IsPhantomElf() || heroEntity != null && heroEntity.IsPhantomElf()) &&
                isSameStep &&
                notMaxStep) //幻象某个英雄
            {
                return true;
            }
            if (isSameHero)
            {
                if (battleChessProxy.HasNature(dragHeroAttr, HeroEnum.Nature.DestroySelfSameHeroIgnoreStar) ||
                    battleChessProxy.HasNature(heroAttr, HeroEnum.Nature.DestroySelfSameHeroIgnoreStar))
                {
                    return true;
                }
            }
            // Unlike Options, CloneTarget here does not require the two base ids to differ.
            if (battleChessProxy.HasNature(dragHeroAttr, HeroEnum.Nature.CloneTarget) &&
                isSameStep &&
                !dragHeroEntity.IsState(BattleDefine.EntityState.delay_op))//复制某个英雄
            {
                return true;
            }
            if (battleChessProxy.HasNature(dragHeroAttr, HeroEnum.Nature.ExchangePos) &&
                isSameStep)
            {
                return true;
            }
            if (battleChessProxy.HasNature(dragHeroAttr, HeroEnum.Nature.DestroySelfIgnoreMaxStar) &&
                isSameStep)
            {
                return true;
            }
            if (battleChessProxy.HasNature(dragHeroAttr, HeroEnum.Nature.DestroySelf) &&
                isSameStep &&
                notMaxStep)
            {
                return true;
            }
            // Fallback rule: same hero, same step, and neither at the max step.
            return isSameHero && isSameStep && notMaxStep;
        }
        /// <summary>
        /// Runs on release. It re-checks the hero, removes both listeners, hides the marks, and
        /// copies selectGrid before clearing it. Then it either sells the hero, sends a move or
        /// merge for the chosen target, or does nothing; every path ends in ClearDrag.
        /// </summary>
        private void DragPlaceHeroCancel(int pointerId, object param, Vector2 pos)
        {
            PrintUtils.LogColor("BattlePlaceNewView.DragPlaceHeroCancel");
            if (dragPlaceHeroUnionId == 0)
            {
                ClearDrag();
                return;
            }
            if (!battleChessProxy.IsVaildHero(dragPlaceHeroUnionId))
            {
                ClearDrag();
                return;
            }
            if (!battleEntityProxy.ExistEntity(dragPlaceHeroUnionId))
            {
                ClearDrag();
                return;
            }
            pointerId = 0;
            CancelTouch();
            // The previews are only opened after the distance threshold, so a tap without movement
            // skips closing them.
            if (!isFirstDragPlaceHero)
            {
                PlaceGeometryRangePreview.PreviewClose(BattleDefine.AtkPreviewType.PlaceHero);
                BattleDefine.placeAtkRangePreview.PreviewClose();
            }
            BattleDefine.canPlaceMark.SetSmartActive(false);
            BattleDefine.noCanPlaceMark.SetSmartActive(false);
            if (isShowOriginMark)
            {
                BattleDefine.originMark.SetSmartActive(false);
                isShowOriginMark = false;
            }
            int seletGridTmp = selectGrid;
            selectGrid = 0;
            // 如果拖到出售区域，出售英雄 
            if (allowRecallHero && 
                RectTransformUtility.RectangleContainsScreenPoint(sellOutNode,
                pos, Game.Logic.GameContext.GetInstance().UICamera))
            {
                SureSell(dragPlaceHeroUnionId);
                ClearDrag();
                return;
            }
            ReadyPlaceElement placeInfo = battleChessProxy.GetPlaceInfo(dragPlaceHeroUnionId);
            if (placeInfo == null)
            {
                ClearDrag();
                return;
            }
            int currentGrid = placeInfo.grid;
            // Releasing back on the source grid does nothing. A release with no target gives
            // seletGridTmp 0, which Options rejects with Ignore, so that also ends silently.
            if (placeInfo.grid == seletGridTmp)
            {
                ClearDrag();
                return;
            }
            // Options is run again at release and refreshes allowExchange, which feeds the
            // exchange flag of the frame built below.
            if (Options(placeInfo.grid, seletGridTmp, out var selectGridHeroUnionId, out var notMaxStep))
            {
                BattleHeroEntity heroEntity = battleEntityProxy.GetEntity(dragPlaceHeroUnionId) as BattleHeroEntity;
                BattleHeroEntity selectHeroEntity = battleEntityProxy.GetEntity(selectGridHeroUnionId) as BattleHeroEntity;
                // If either hero forbids merging, the release ends without a tip.
                if (heroEntity.GetHeroForbidMerge() || (selectHeroEntity != null && selectHeroEntity.GetHeroForbidMerge()))
                {
                    ClearDrag();
                    return;
                }
                NotifyEvent("HideMergeGuideTips");
                FPSManager.Instance.HighBattleFPS();
                // During the guide in single mode, a Lua table is passed to the guide event
                // handler, which writes back result and the wanted grids. With no listener, result
                // stays true and the move is allowed.
                if (playerBaseGuideCtrl.IsInGuiding() &&
                    battleProxy.IsSingleMode())
                {
                    bool result = true;
                    int wantStartGrid = 0;
                    int wantEndGrid = 0;
                    if (playerGuideEventCtrl.HasListenEvent("BattleCheckGuideMergeGrid"))
                    {
                        LuaTable luaTable = GameContext.GetInstance().LuaState.NewTable();
                        luaTable["lastGid"] = placeInfo.grid;
                        luaTable["selectGrid"] = seletGridTmp;
                        luaTable["wantStartGrid"] = 0;
                        luaTable["wantEndGrid"] = 0;
                        luaTable["result"] = false;
                        playerGuideEventCtrl.Trigger("BattleCheckGuideMergeGrid", luaTable);
                        result = Convert.ToBoolean(luaTable["result"]);
                        wantStartGrid = Convert.ToInt32(luaTable["wantStartGrid"]);
                        wantEndGrid = Convert.ToInt32(luaTable["wantEndGrid"]);
                    }
                    if (result)
                    {
                        // In the guided path the move is queued locally through
                        // battleFrameActionCtrl instead of being sent as a hero op.
                        battleFrameActionCtrl.AddPlaceHeroMoved(
                               currentGrid, seletGridTmp,
                               dragPlaceHeroUnionId, selectGridHeroUnionId,
                               battlePvpProxy.groupIndex,
                               IsAllowExchange() || allowExchange);
                    }
                    else
                    {
                        PrintUtils.LogColorFormat("placeInfo.grid[{0}]<->wantStartGrid[{1}], selectGrid[{2}]<->wantEndGrid[{3}]", placeInfo.grid, wantStartGrid, seletGridTmp, wantEndGrid);
                        NoticeManager.Instance.FloatTipsByString("请根据引导的格子合成");
                    }
                }
                else
                {
                    // In the normal path a frame action is built, sent through battlePvpProxy, and
                    // the merge is reported for the two grids.
                    PlaceHeroMovedFrameAction frame = BattleFrameActionData.GetPlaceHeroMovedData(currentGrid, seletGridTmp, dragPlaceHeroUnionId, selectGridHeroUnionId, battlePvpProxy.groupIndex, IsAllowExchange() || allowExchange);
                    battlePvpProxy.SendMyHeroOp(frame);
                    //上报行为锁定
                    battleReportCtrl.ReportArenaMergeAction(currentGrid, seletGridTmp);
                }
            }
            else
            {
                // Of the rejected targets, only a maxed step shows a tip; an Ignore or True result
                // ends silently.
                if (notMaxStep == OptResult.Max)
                {
                    ClearDrag();
                    NoticeManager.Instance.FloatTipsByString(T.TI18N("不能超过最高星数"));
                    return;
                }
            }
            ClearDrag();
        }
        /// <summary>
        /// Common teardown. It removes the touch listeners, destroys only the dragged copy when an
        /// id is set and otherwise every copy, closes both previews and the drag effects, restores
        /// every hero's star color, hides the marks and sellOutNode, and clears the target. It does
        /// not reset pointerId.
        /// </summary>
        private void ClearDrag()
        {
            CancelTouch();
            if (dragPlaceHeroUnionId != 0)
            {
                DestroyModel(dragPlaceHeroUnionId);
                dragPlaceHeroUnionId = 0;
            }
            else
            {
                DestroyAllModel();
            }
            PlaceGeometryRangePreview.PreviewClose(BattleDefine.AtkPreviewType.PlaceHero);
            if (BattleDefine.placeAtkRangePreview != null)
            {
                BattleDefine.placeAtkRangePreview.PreviewClose();
            }
            MapEffect.Instance.ClearHeroDragEffect();

            // Undoes the cannot-upgrade coloring set at drag start on every hero in dicHero that
            // still has an entity.
            foreach(KeyValuePair<int, BattleHeroAttr> kv in battleChessProxy.dicHero)
            {
                int heroUnionId = kv.Key;
                BattleBaseEntity ent = battleEntityProxy.GetEntity(heroUnionId);
                if (ent != null)
                {
                    (ent as BattleHeroEntity).CancelUpStarColor();
                }
            }
            BattleDefine.canPlaceMark.SetSmartActive(false);
            BattleDefine.noCanPlaceMark.SetSmartActive(false);
            if (isShowOriginMark)
            {
                BattleDefine.originMark.SetSmartActive(false);
                isShowOriginMark = false;
            }
            sellOutNode.SetSmartActive(false);
            selectGrid = 0;
        }
        /// <summary>
        /// Clears only the current target and its marks; the drag itself, its copy and its
        /// listeners stay.
        /// </summary>
        private void ClearSelectDrag()
        {
            selectGrid = 0;
            BattleDefine.placeAtkRangePreview.PreviewClose();
            BattleDefine.noCanPlaceMark.SetSmartActive(false);
            BattleDefine.canPlaceMark.SetSmartActive(false);
        }
        /// <summary>
        /// Decides whether the hero on currentGrid may act on selectGrid. allowExchange is reset on
        /// every call and reports whether this target was accepted as an exchange, so callers read
        /// it right after the call. notMaxStep stays Ignore unless two of the player's valid heroes
        /// are compared; it is then Max or True.
        /// </summary>
        private bool Options(int currentGrid, int selectGrid, out int selectGridHeroUnionId, out OptResult notMaxStep)
        {
            bool result = false;
            allowExchange = false;
            selectGridHeroUnionId = 0;
            notMaxStep = OptResult.Ignore;
            if (selectGrid == 0)
            {
                // A target of 0 always fails, with Ignore.
                return false;
            }
            if (currentGrid != selectGrid)
            {
                int curHeroUnionId = battleChessProxy.GetHeroUnionIdByGrid(currentGrid, battlePvpProxy.groupIndex);
                BattleHeroEntity heroEntity = (BattleHeroEntity)battleEntityProxy.GetEntity(curHeroUnionId);
                selectGridHeroUnionId = battleChessProxy.GetHeroUnionIdByGrid(selectGrid, battlePvpProxy.groupIndex);
                BattleHeroAttr curHeroAttr = battleChessProxy.GetHeroAttr(curHeroUnionId);
                //贝奥芙提能力，允许移动到空的、不能放置的英雄格子上。
                if (battleChessProxy.HasNature(curHeroAttr, HeroEnum.Nature.ExchangePosToOpenGrid) &&
                    selectGridHeroUnionId == 0 &&
                    !canPlaceGrid.ContainsKey(selectGrid))
                {
                    result = true;
                    allowExchange = true;
                    selectGridHeroUnionId = 0;//避免换到下面的逻辑里面
                }
                //贝奥芙提结束
                if (!canPlaceGrid.ContainsKey(selectGrid))
                {
                    if (battleChessProxy.ExistPlaceInfoByGrid(selectGrid, battlePvpProxy.groupIndex))
                    {
                        if (selectGridHeroUnionId != 0)
                        {
                            if (battleChessProxy.IsVaildHero(curHeroUnionId) && battleChessProxy.IsVaildHero(selectGridHeroUnionId))
                            {
                                BattleHeroAttr selectHeroAttr = battleChessProxy.GetHeroAttr(selectGridHeroUnionId);
                                BattleHeroEntity selectHeroEntity = (BattleHeroEntity)battleEntityProxy.GetEntity(selectGridHeroUnionId);
                                // If either hero is not the player's, the call fails at once.
                                if (!battlePvpProxy.IsMe(heroEntity.entityData.groupIndex) || !battlePvpProxy.IsMe(selectHeroEntity.entityData.groupIndex))
                                {
                                    return false;
                                }
                                // A target that cannot be selected or cannot move returns the
                                // result built so far.
                                if (selectHeroEntity.IsState(BattleDefine.EntityState.disable_be_atk_select) || selectHeroEntity.GetNotMove())
                                {
                                    return result;
                                }
                                bool isSameStar = false;
                                bool isSameHero = false;
                                bool isMatch = false;
                                bool isSameStep = curHeroAttr.step == selectHeroAttr.step;
                                bool isSameHeroId = curHeroAttr.baseData.base_id == selectHeroAttr.baseData.base_id;
                                // Max if either hero is at or above maxHeroStep, even when their
                                // steps differ: with maxHeroStep 3, steps 3 and 1 give Max, and on
                                // release that shows the max-step tip.
                                if (curHeroAttr.step >= maxHeroStep || selectHeroAttr.step >= maxHeroStep)
                                {
                                    notMaxStep = OptResult.Max;
                                }
                                else
                                {
                                    notMaxStep = OptResult.True;
                                }
                                PrintUtils.LogFormat("isSameStep.{0} isSameHero.{1} notMaxStep.{2}", isSameStep, isSameHeroId, notMaxStep);
                                if ((heroEntity.IsPhantomElf() || selectHeroEntity.IsPhantomElf()) &&
                                isSameStep &&
                                notMaxStep == OptResult.True) // 幻象
                                {
                                    isMatch = true;
                                }
                                if (isSameHeroId && isSameStep &&
                                notMaxStep == OptResult.True) // 英雄
                                {
                                    isSameStar = true;
                                }
                                // Clone needs a different base id, the same step, and a source
                                // that is not in delay_op.
                                if (battleChessProxy.HasNature(curHeroAttr, HeroEnum.Nature.CloneTarget) &&
                                !isSameHeroId && isSameStep &&
                                !heroEntity.IsState(BattleDefine.EntityState.delay_op)) // 任一相同星级复制
                                {
                                    isSameHero = true;
                                }
                                if (battleChessProxy.HasNature(curHeroAttr, HeroEnum.Nature.DestroySelf) &&
                                isSameStep && notMaxStep == OptResult.True)
                                {
                                    isMatch = true;
                                }
                                if (battleChessProxy.HasNature(curHeroAttr, HeroEnum.Nature.DestroySelfIgnoreMaxStar) &&
                                isSameStep)
                                {
                                    isMatch = true;
                                }
                                // This nature matches any target, ignoring both step and max step.
                                if (battleChessProxy.HasNature(curHeroAttr, HeroEnum.Nature.DestroySelfIgnoreStar))
                                {
                                    isMatch = true;
                                }
                                if (isSameHeroId)
                                {
                                    if (battleChessProxy.HasNature(curHeroAttr, HeroEnum.Nature.DestroySelfSameHeroIgnoreStar) ||
                                        battleChessProxy.HasNature(selectHeroAttr, HeroEnum.Nature.DestroySelfSameHeroIgnoreStar))
                                    {
                                        isMatch = true;
                                    }
                                }
                                // 同星任意英雄
                                if (isSameStar || isSameHero || isMatch)
                                {
                                    result = true;
                                }
                                if (IsAllowExchange())
                                {
                                    result = true;
                                }
                                // 交换
                                if (battleChessProxy.HasNature(curHeroAttr, HeroEnum.Nature.ExchangePos) && isSameStep)
                                {
                                    result = true;
                                    allowExchange = true;
                                }
                            }
                        }
                    }
                }
                if (IsAllowExchange() && canPlaceGrid.ContainsKey(selectGrid))
                {
                    result = true;
                }
            }
            else
            {
                // A target equal to the source grid counts as allowed here; the release handler
                // catches that case first and does nothing.
                result = true;
            }
            if (selectGridHeroUnionId == 0)
            {
                selectGridHeroUnionId = 0;
            }
            return result;
        }
        // 创建等比较小的占位符
        private void CreateModel(int unionId)
        {
            if (models.ContainsKey(unionId))
            {
                return;
            }
            if (!battleChessProxy.IsVaildHero(unionId))
            {
                return;
            }
            float scale = 1;
            // 渲染的不一样
            BattleHeroEntity heroEntity = (BattleHeroEntity)battleEntityProxy.GetEntity(unionId);
            HeroInfo heroInfo = battleConfigProxy.Get_HeroData_data_get_base(heroEntity.entityData.baseId);
            int maxStep = DT.BattleData.data_chess_const[11].GetArrayInt()[0];
            bool isMaxStep = heroEntity.entityData.step == maxStep || (heroEntity.entityData.baseId == 30036 && heroEntity.entityData.step == 2);
            int modelId = heroEntity.modelId;
            int skinId = heroEntity.skinId;
            int animId = heroEntity.animId;
            TposeSetting setting = new TposeSetting();
            setting.modelPath = string.Format("Unit/{0}/{1}.prefab", modelId, modelId);
            setting.skinPath = string.Format("Unit/{0}/{1}.tga", modelId, skinId);

            setting.animCtrlPath = string.Format("Unit/{0}/{1}.controller", modelId, animId);
            setting.skinId = skinId;
            setting.modelId = modelId;
            setting.noShadow = true;
            setting.isPool = true;
            setting.gIndex = battlePvpProxy.groupIndex;
            setting.groupIndex = battlePvpProxy.groupIndex;

            Transform parent = MultiPlayer.Instance.GetEntityNode(battlePvpProxy.groupIndex);
            // The holder comes from the empty-object pool and goes back to it in DestroyModel or
            // DestroyAllModel.
            GameObject obj = BattleUtils.GetEmptyObject(out Transform tran);
            obj.name = heroEntity.GetConfigData().name + "拖动复制";
            obj.SetSmartActive(true);
            obj.transform.SetParent(parent, false);
            obj.transform.SetLocalPosition(100, 0, 0);
            obj.transform.SetLocalScale(scale, scale, scale);
            ModelData item = new ModelData
            {
                node = obj,
                transform = obj.transform,
                cloneSpineObjs = new List<GameObject>(),
            };
            // Stored before Load so ModelLoaded can find the entry. If the entry is removed before
            // loading ends, the callback finds no entry and returns.
            models[unionId] = item;
            TposeCreateElement ele = new TposeCreateElement();
            ele.id = unionId;
            item.tpose = NpcTpose.Create(setting, ModelLoaded, ele);
            item.tpose.Load();
        }
        private bool CheckQuadModel(int modelId)
        {
            EntityInfo entityInfo = EntityInfoManager.Instance.dict[modelId];
            return EntityInfoManager.Instance.IsQuadType(entityInfo);
        }
        /// <summary>
        /// Load callback. It attaches the tpose to the holder, then sets scale, spine positions,
        /// layer, rotation and animation from the entity's current step and model.
        /// </summary>
        private void ModelLoaded(TposeResult loadInfo, TposeCreateElement element)
        {
            int id = element.id;
            ModelData item;
            if (!models.TryGetValue(id, out item))
            {
                return;
            }
            item.tpose.transform.SetParent(item.transform, false);
            item.tpose.transform.SetLocalPosition(0, 0, 0);
            BattleHeroEntity entity = (BattleHeroEntity)battleEntityProxy.GetEntity(id);
            int step = entity.entityData.step;
            int modelId = entity.modelId;
            int skinId = entity.skinId;
            skinId = entity.skinId;//第一阶段
            // Scale entries are per step, indexed from zero by step - 1. Example: entry 200 and
            // const value 800 give 1.2 × 0.8 = 0.96.
            float mapfactor = 1.0f + entity.GetConfigData().scale[step - 1] * 0.001f;
            float realScale = mapfactor * DT.BattleData.data_chess_const[10].GetArrayInt()[0] * 0.001f;
            item.tpose.transform.SetLocalScale(realScale, realScale, realScale);
            // Step 2 adds one spine clone and step 3 adds two, placed at the step's extra offsets;
            // they are listed so the destroy methods can remove them.
            var vPos = BattleHeroEntity.dicStepSpinePosData[step];
            item.tpose.rendererTrans.SetLocalPosition(vPos[0].x, vPos[0].y, vPos[0].z);
            if (step == 2)
            {
                var clone = item.tpose.CloneSpine("spineClone1");
                clone.transform.SetLocalPosition(vPos[1].x, vPos[1].y, vPos[1].z);
                item.cloneSpineObjs.Add(clone);
            }
            else if (step == 3)
            {
                var clone = item.tpose.CloneSpine("spineClone1");
                clone.transform.SetLocalPosition(vPos[1].x, vPos[1].y, vPos[1].z);
                var clone1 = item.tpose.CloneSpine("spineClone2");
                clone1.transform.SetLocalPosition(vPos[2].x, vPos[2].y, vPos[2].z);
                item.cloneSpineObjs.Add(clone);
                item.cloneSpineObjs.Add(clone1);
            }
            // Moves the copy to the translated custom layer for the player's group.
            int oldLayer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, battlePvpProxy.groupIndex);
            BaseUtils.ChangeLayers(item.tpose.tpose, oldLayer);
            bool quadModel = CheckQuadModel(modelId);
            // A quad model is tilted 90 degrees about x, with the sign of offsetAngle, and gets
            // render queue 3000.
            if (quadModel)
            {
                int angle = 90;
                if (BattleDefine.offsetAngle < 0)
                {
                    angle = -90;
                }
                Quaternion iTween = Quaternion.AngleAxis(angle, Vector3.right);
                item.tpose.transform.SetRotation(iTween.x, iTween.y, iTween.z, iTween.w);

                item.tpose.npcMat.renderQueue = 3000;
            }
            else
            {
                // 给朝向
                BattleDefine.EnterDir dir = BattleDefine.EnterDir.down;
                // Other models face down, turned for group 2 outside the new pvp mode, then tilted
                // by offsetAngle about x.
                if (!BattleDefine.isNewPvp && battlePvpProxy.groupIndex == 2)
                {
                    dir = battlePvpCtrl.PvpTransDir(dir);
                }
                int angle = GetAngle(dir);
                var q0 = Quaternion.AngleAxis(BattleDefine.offsetAngle, Vector3.right) * Quaternion.AngleAxis(angle, Vector3.up);
                item.tpose.transform.SetRotation(q0.x, q0.y, q0.z, q0.w);
            }

            UpdateModelPos(id);
            bool hasEntityInfo = EntityInfoManager.Instance.dict.TryGetValue(modelId, out var curEntityValue);
            // The animator plays the state from data_const[95] only when exInfo3 matches none of
            // the vec, spine, vecSpine or gpu tags and the model is not a static quad type.
            if (!hasEntityInfo || curEntityValue.exInfo3 != BattleDefine.vecTag)
            {
                if (!hasEntityInfo || curEntityValue.exInfo3 != BattleDefine.spineTag)
                {
                    if (!hasEntityInfo || curEntityValue.exInfo3 != BattleDefine.vecSpineTag)
                    {
                        if (!hasEntityInfo || curEntityValue.exInfo3 != BattleDefine.gpuTag)
                        {
                            if (!EntityInfoManager.Instance.IsStaticQuadType(curEntityValue))
                            {
                                loadInfo.animator.Play(DT.BattleData.data_const[95].GetArrayInt()[0]);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Maps a direction to a y rotation in degrees: up 0, down 180, left -90, right 90, and any
        /// other value 180.
        /// </summary>
        private int GetAngle(BattleDefine.EnterDir dir)
        {
            if (dir == BattleDefine.EnterDir.up)
            {
                return 0;
            }
            else if (dir == BattleDefine.EnterDir.down)
            {
                return 180;
            }
            else if (dir == BattleDefine.EnterDir.left)
            {
                return -90;
            }
            else if (dir == BattleDefine.EnterDir.right)
            {
                return 90;
            }
            return 180;
        }
        private void ActiveUnitModel(int unionId, bool flag)
        {
            ModelData item;
            if (!models.TryGetValue(unionId, out item))
            {
                return;
            }
            if (item != null)
            {
                item.node.SetSmartActive(flag);
                models[unionId].node.transform.SetLocalPosition(100, 0, 0);
            }
            else
            {
                DestroyModel(unionId);
            }
        }
        /// <summary>
        /// Places the copy at the finger's board position, raised to offsetY/1000 + 50 on y:
        /// offsetY 500 gives 50.5.
        /// </summary>
        private void UpdateModelPos(int unionId)
        {
            ModelData item;
            if (!models.TryGetValue(unionId, out item))
            {
                return;
            }
            int addY = 50;
            if (selectGrid == 0)
            {
                models[unionId].transform.SetLocalPosition(dragX, BattleDefine.offsetY * 0.001f + addY, dragZ);
            }
            else
            {
                float y = BattleDefine.offsetY * 0.001f;
                models[unionId].transform.SetLocalPosition(dragX, y + addY, dragZ);
            }
        }
        /// <summary>
        /// For each copy, removes its spine clones, deletes its tpose, and pools its node unless
        /// dontPool is set; then it empties the dictionary.
        /// </summary>
        private void DestroyAllModel()
        {
            foreach (var kv in models)
            {
                ModelData item = kv.Value;
                if (item.tpose != null)
                {
                    if (item.cloneSpineObjs != null)
                    {
                        foreach (var obj in item.cloneSpineObjs)
                        {
                            item.tpose.RemoveClone(obj);
                        }
                    }
                    item.tpose.DeleteMe();
                }
                if (item.node
                    && !item.dontPool)
                {
                    BattleUtils.PushBound("empty_object", item.node);
                }
                item.node = null;
            }
            models.Clear();
        }
        /// <summary>
        /// Same cleanup as DestroyAllModel for one id; an unknown id does nothing.
        /// </summary>
        private void DestroyModel(int unionId)
        {
            ModelData item;
            if (!models.TryGetValue(unionId, out item))
            {
                return;
            }
            if (item.tpose != null)
            {
                if (item.cloneSpineObjs != null)
                {
                    foreach (var obj in item.cloneSpineObjs)
                    {
                        item.tpose.RemoveClone(obj);
                    }
                }
                item.tpose.DeleteMe();
            }
            if (item.node != null
                && !item.dontPool)
            {
                BattleUtils.PushBound("empty_object", item.node);
            }
            models.Remove(unionId);
        }
        private void HideAllModel()
        {
            foreach (var kv in models)
            {
                ModelData item = kv.Value;
                if (item.tpose != null)
                {
                    item.node.SetSmartActive(false);
                    item.node.transform.SetLocalPosition(0, 0, 0);
                }
            }
        }
        //这里的逻辑和移动英雄识别能合成的格子的逻辑不一样
        private void UpdatePlace(int unionId)
        {
            BattleHeroAttr heroAttr = battleChessProxy.GetHeroAttr(unionId);
            HeroInfo heroInfo = battleConfigProxy.Get_HeroData_data_get_base(heroAttr.baseData.base_id);
            canPlaceGrid.Clear();
            for (int grid = 1; grid <= battleLevelProxy.gridInfo.maxGridNum; grid++)
            {
                if (CanPlaceGrid((BattleDefine.PlaceType)heroInfo.place_type, grid))
                {
                    canPlaceGrid[grid] = true;
                }
            }
        }
        /// <summary>
        /// Shows the cannot-place mark shifted 0.1 along z, in the same way as the origin mark, and
        /// closes the attack preview because the target is invalid.
        /// </summary>
        private void ShowNotCanPlaceMark(int grid)
        {
            TinyPosF pos = BattleUtils.GetGridShowPosXZ(grid, battlePvpProxy.groupIndex);
            float x = pos.x;
            float z = pos.z;
            float y = BattleDefine.LogicOffsetY.notCanPlaceMark * 0.001f;
            if (battleProxy.IsFlipBattle())
            {
                BattleDefine.noCanPlaceMark.SetLocalPosition(x, y, z - 0.1f);
            }
            else
            {
                BattleDefine.noCanPlaceMark.SetLocalPosition(x, y, z + 0.1f);
            }
            BattleDefine.noCanPlaceMark.SetSmartActive(true);
            BattleDefine.canPlaceMark.SetSmartActive(false);
            BattleDefine.placeAtkRangePreview.PreviewClose();
        }
        /// <summary>
        /// Shows the can-place mark at the target grid with the same 0.1 z shift; the caller opens
        /// the attack preview afterwards.
        /// </summary>
        private void ShowCanPlaceMark(int grid)
        {
            TinyPosF pos = BattleUtils.GetGridShowPosXZ(grid, battlePvpProxy.groupIndex);
            float x = pos.x;
            float z = pos.z;
            float y = BattleDefine.LogicOffsetY.canPlaceMark * 0.001f;
            if (battleProxy.IsFlipBattle())
            {
                BattleDefine.canPlaceMark.SetLocalPosition(x, y, z - 0.1f);
            }
            else
            {
                BattleDefine.canPlaceMark.SetLocalPosition(x, y, z + 0.1f);
            }
            BattleDefine.canPlaceMark.SetSmartActive(true);
            BattleDefine.noCanPlaceMark.SetSmartActive(false);
        }
        /// <summary>
        /// Tests applied in order. The grid must be unlocked for the group. It must have no add-on
        /// unless the add-on is a base station. A casual grid accepts any unit; otherwise a unit of
        /// default type only fits default grids and a highland unit only fits unlocked highland
        /// grids. Finally, any summon unit of either the player's group or the opposing group on
        /// the grid blocks it.
        /// </summary>
        private bool CanPlaceGrid(BattleDefine.PlaceType placeType, int grid)
        {
            //往英雄高地上放置是可以的，超时强制放置
            Dictionary<int, bool> dicUnlock = battleLevelProxy.dicGroupIndexUnlockGrid[battlePvpProxy.groupIndex];
            if (!dicUnlock.ContainsKey(grid))
            {
                return false;
            }
            GridAttrElement gridAttr = battleLevelProxy.GetGridAttr(grid, battlePvpProxy.groupIndex);
            if (gridAttr.addType != BattleDefine.GridAddType.none && gridAttr.customParam.subType != BattleDefine.EntitySubType.base_station)
            {
                return false;
            }
            // 随机是可上可下,放置非常规单位
            if (gridAttr.placeType == BattleDefine.PlaceType.casual)
            {
                return true;
            }
            // 普通单位可以放置在高地上
            if (placeType == default(BattleDefine.PlaceType))
            {
                if (gridAttr.placeType != default(BattleDefine.PlaceType))
                {
                    return false;
                }
            }
            if (placeType == BattleDefine.PlaceType.highland) // 高塔只能放置高台上
            {
                if (gridAttr.placeType != BattleDefine.PlaceType.highland || gridAttr.isLock)
                {
                    return false;
                }
            }
            // 因为drag移动后更新是异步的，moveunit操作未完成
            foreach (var kv in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.summon_unit, battlePvpProxy.pkGroupIndex).Items())
            {
                if (kv.Value.curGrid == grid)
                {
                    return false;
                }
            }
            foreach (var kv in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.summon_unit, battlePvpProxy.groupIndex).Items())
            {
                if (kv.Value.curGrid == grid)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Drops the drag copy for that hero, if one exists.
        /// </summary>
        private void ReadyPlaceHero(int unionId)
        {
            DestroyModel(unionId);
        }
        /// <summary>
        /// Sends a recall frame action for the hero with its current grid. Id 0 is only logged,
        /// with no entity lookup.
        /// </summary>
        private void SureSell(int unionId)
        {
            if (unionId != 0)
            {
                BattleBaseEntity entity = battleEntityProxy.GetEntity(unionId);
                RecallHeroFrameAction frame = BattleFrameActionData.GetRecallHeroData(unionId, entity.curGrid, battlePvpProxy.groupIndex, true);
                battlePvpProxy.SendMyHeroOp(frame);
            }
            else
            {
                PrintUtils.LogErrorFormat("出售英雄时出错unionId[{0}]", unionId);
            }
        }
        /// <summary>
        /// Restarts the sell window: any running timer is stopped, then the window opens for the
        /// given milliseconds and a timer polls OnRecallMode.
        /// </summary>
        private void EnterSellOutMode(int timeInMills)
        {
            StopDragSellOutModeTimer();
            allowRecallHero = true;
            allowRecallTotalTime = timeInMills;
            allowRecallStartTime = Utils.GetTimeInMillisecond();
            recallModeTimer = TimerManager.Instance.AddTimer(0, 0f, OnRecallMode);
        }
        /// <summary>
        /// Ends the window once the elapsed time reaches the total: with a total of 3000 ms it
        /// closes on the first tick at or after 3000 ms.
        /// </summary>
        private void OnRecallMode(object obj)
        {
            long passTime = Utils.GetTimeInMillisecond() - allowRecallStartTime;
            if (passTime >= allowRecallTotalTime)
            {
                StopDragSellOutModeTimer();
                return;
            }
        }
        /// <summary>
        /// Safe to call with no timer running; it always closes the sell window.
        /// </summary>
        private void StopDragSellOutModeTimer()
        {
            if (recallModeTimer != null)
            {
                TimerManager.Instance.RemoveTimer(recallModeTimer);
                recallModeTimer = null;
            }
            allowRecallHero = false;
        }
        private void ChangeAllowExchangeNum(int num)
        {
        }
        private void ShowAllowExchangeAnimInner(int startValue, int endValue)
        {
            RemoveExchangeNumAnimation();
            isInExchange = false;
            SetExchangeNumProgress(0);
            exchangeParent.SetLocalScale(1.0f, 1.0f, 1.0f);
            exchangeParent.SetSmartActive(true);

        }
        /// <summary>
        /// Pulses the counter twice, scaling 1.5, 1, 1.5, 1 in four 0.2-second steps (0.8 seconds
        /// in all), after stopping any pulse already running.
        /// </summary>
        private void ShowExchangeNumWarning()
        {
            RemoveExchangeNumAnimation();
            float scale = 1.5f;
            CSScaleToTween back1 = new CSScaleToTween(exchangeParent, new Vector3(scale, scale, scale), 0.2f);
            CSScaleToTween back2 = new CSScaleToTween(exchangeParent, new Vector3(1.0f, 1.0f, 1.0f), 0.2f);
            CSScaleToTween back3 = new CSScaleToTween(exchangeParent, new Vector3(scale, scale, scale), 0.2f);
            CSScaleToTween back4 = new CSScaleToTween(exchangeParent, new Vector3(1.0f, 1.0f, 1.0f), 0.2f);
            exchangeNumChangeAnimation = new CSSequenceTween(new CSLeanBase[] {back1, back2, back3, back4});
            exchangeNumChangeAnimation.Play();
        }
        /// <summary>
        /// Besides destroying the tween, it restores the label's scale and color.
        /// </summary>
        private void RemoveExchangeNumAnimation()
        {
            if (exchangeNumChangeAnimation != null)
            {
                exchangeNumChangeAnimation.Destroy();
                exchangeNumChangeAnimation = null;
                lblExchangeNum.transform.SetLocalScale(1.0f, 1.0f, 1.0f);
                lblExchangeNum.color = Color.white;
            }
            isInExchange = false;
        }
        private void RemoveExchangeFullAnimation()
        {
            if (exchangeFullAnim != null)
            {
                exchangeFullAnim.Destroy();
                exchangeFullAnim = null;
            }
        }
        private void SetExchangeNumText(float value)
        {
            int tmp = (int) Math.Floor(value);
            if(tmp > 0)
            {
                lblExchangeNum.text = "x" + tmp.ToString();
            }
            else
            {
                lblExchangeNum.text = tmp.ToString();
            }
        }
        /// <summary>
        /// The fill is value divided by the cooldown: with a cooldown of 10, a value of 5 fills
        /// half the bar.
        /// </summary>
        private void SetExchangeNumProgress(int value)
        {
            imgExchangeProgress.fillAmount = (value / allowExchangeCDTime) * 1;
            allowExchangeProgress = value;
        }
        private bool IsAllowExchange()
        {
            return false;
        }
        /// <summary>
        /// Shows the description and starts a timer whose callback hides it and removes the timer;
        /// OnHide also closes both if the timer is still pending.
        /// </summary>
        private void ShowExchangeDesc()
        {
            exchangeDesc.SetSmartActive(true);
            exchangeDescTimer = TimerManager.Instance.AddTimer(1, 1.5f, (obj) =>
            {
                exchangeDesc.SetSmartActive(false);
                if (exchangeDescTimer != null)
                {
                    TimerManager.Instance.RemoveTimer(exchangeDescTimer);
                    exchangeDescTimer = null;
                }
            });
        }
    }
}
