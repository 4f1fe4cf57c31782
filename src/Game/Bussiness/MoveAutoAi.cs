/*
 * Drives a route-following NPC along the RouteElement held in its move_lineing state, one node at
 * a time. OnAwake reads the line and publishes the first target_node_grid. Each UpdateLogic first
 * checks whether the entity must switch routes: onto a crossing, a cooperative or special line, or
 * a fixed fallback grid. It then honours a pending need_recover_move, and otherwise starts the
 * next leg once the previous MoveToLockY has called back. MoveToIndex, RecoverMove and
 * RecoverIndexMove each build a target with GetGridPosByOffset, optionally lower z by moveZOffset,
 * and pass OnMoveComplete as the callback. ChangeAILine swaps in a new line and queues
 * need_recover_move so the next update resumes on it.
 */
using System;
using System.Collections.Generic;

namespace Game.Bussiness
{
    // 自动路径走
    public class MoveAutoAi : AIBase
    {
        /// <summary>
        /// Value stored in need_recover_move meaning no node index; it sends recovery to
        /// RecoverMove instead of RecoverIndexMove.
        /// </summary>
        const int None = -1;
        const int moveZOffset = 600;    // 兵夷偏移往上提高的高度
        /// <summary>
        /// Index into line.nodes of the node the entity is on or heading to. UpdateLogic refuses 0,
        /// and the recover paths raise 1 to 2 so a previous node always exists.
        /// </summary>
        private int moveIndex = 1;
        private RouteElement line;
        private int pointCount;
        /// <summary>
        /// False while a MoveToLockY leg is in flight; only the completion callback,
        /// OnMoveComplete, sets it back so UpdateLogic can start the next leg.
        /// </summary>
        private bool moveComplete = true;
        /// <summary>
        /// Grid of the current leg's target position; RecoverMove compares it with curGrid to skip
        /// recovery when the entity already stands there.
        /// </summary>
        private int targetGrid;
        private bool isMoving = true;
        /// <summary>
        /// curGrid at the last non-crossing line change, or 0; it makes UpdateLogic wait until the
        /// entity enters another grid before trying such a change again.
        /// </summary>
        private int lastUpdateLineGrid;
        private BattleNpcEntity entity;
        private bool isSingleMode;
        private bool isCooperate;
        private bool isGoldDungeon;
        private bool isNotMoveZOffset = false;
        private int bossUpateGridFrame = 0;
        private bool isBoss = false;
        private Action moveCompleteCallback;
        private bool isPigOffset = false;           // 是小天兵啊！
        /// <summary>
        /// Ids of every route this entity used with an id below 100000000; each is passed to
        /// CleanRoute when the AI is deleted.
        /// </summary>
        private HashSet<int> dicUseLineIds;         // 所使用的线路！

        /// <summary>
        /// Releases each collected route through battleLevelProxy before base cleanup; the set is
        /// created in OnAwake, so that must have run first.
        /// </summary>
        protected override void __delete()
        {
            foreach (var id in dicUseLineIds)
            {
                battleLevelProxy.CleanRoute(id);
            }
            base.__delete();
        }

        public override void OnAwake()
        {
            dicUseLineIds = new HashSet<int>();
            this.isSingleMode = battleProxy.IsSingleMode();
            this.isGoldDungeon = battleProxy.IsSingleGoldDungeon();
            // The route must already be stored in the entity's move_lineing state; its node count
            // bounds moveIndex until ChangeAILine replaces the line.
            this.line = bindEntity.GetStateParam<RouteElement>(BattleDefine.EntityState.move_lineing);
            this.pointCount = this.line.nodes.Count;
            this.entity = (BattleNpcEntity)bindEntity;

            // A non-zero nodeIndex from the create param resumes mid-route, as MoveToLinePosAi
            // does when it hands the entity over.
            if (param.nodeIndex != 0)
            {
                this.moveIndex = param.nodeIndex;
            }

            // The first target is the node after moveIndex when one exists. With moveIndex 1 and 3
            // nodes, 3 >= 2, so targetIndex becomes 2; with a single node it stays 1.
            var targetIndex = moveIndex;
            if (this.line.nodes.Count >= targetIndex + 1)
                targetIndex = this.moveIndex + 1;

            // 怪物初始化一开始就是直接朝终点行走,不需要curGrid,移动动画状态是start
            var targetNode = GetLineNode(this.line, targetIndex);
            AssertExUtils.IsNotNull(targetNode, "MoveAutoAi中targetNode为空 baseId[{0}], curGrid[{1}], moveIndex[{2}] pointCount[{3}]", bindEntity.entityData.baseId, bindEntity.curGrid, targetIndex, this.pointCount);
            if (targetNode == null)
            {
                return;
            }
            // Publishes the first target grid and its index before any leg starts, so readers of
            // target_node_grid already see where the entity is heading.
            bindEntity.SetState(BattleDefine.EntityState.target_node_grid, new TargetNodeGridParam { targetGrid = targetNode.grid, moveIndex = targetIndex });

            // Uses the node at moveIndex, not targetIndex, so before the first leg targetGrid
            // names the starting node.
            this.targetGrid = this.line.nodes[this.moveIndex].grid;
            this.lastUpdateLineGrid = this.bindEntity.curGrid;
            this.bossUpateGridFrame = 0;
            this.isBoss = FindEntityUtils.IsBoss(this.bindEntity);
            // baseId 95002 skips the z lowering near the terminus; baseId 80001 gets the lowering
            // on every leg, not only at the terminus.
            this.isNotMoveZOffset = this.bindEntity.entityData.baseId == 95002;     // 灵虚陷阱..不需要走偏移
            this.isPigOffset = this.bindEntity.entityData.baseId == 80001;
            this.isCooperate = battleProxy.battleType == BattleDefine.BattleType.cooperate;
        }

        /// <summary>
        /// Returns false for customized routes and true whenever changeLine is set. Otherwise it
        /// returns true only when all hold: the next grid is non-zero, that grid is outside the
        /// group's movable grids, the current route id differs from lineId, and the entity is not
        /// flying.
        /// </summary>
        private bool IsNeedChangeLine(int lineId)
        {
            if (entity.GetEntityData().isCustomizedRoute) return false;  // 飞行宠线路是动态编辑的
            if (entity.changeLine) return true;
            var inLineNode = battleLevelProxy.InCanMoveGridRange(bindEntity.entityData.groupIndex, bindEntity.nextGrid, bindEntity.entityData.baseId);
            return bindEntity.nextGrid != 0 && !inLineNode && bindEntity.entityData.routeIndex != lineId && !bindEntity.entityData.isFly;
        }

        public override void UpdateLogic(int delta)
        {
            // While the entity cannot move, nothing runs, not even the route-id bookkeeping below.
            if (!this.bindEntity.CanMove()) return;

            var groupIndex = bindEntity.entityData.groupIndex;
            var curGrid = bindEntity.curGrid;
            var baseId = bindEntity.entityData.baseId;
            var tempRouteIndex = entity.GetEntityData().tempRouteIndex;
            // The candidate route comes from the PVP proxy for this group and the entity's
            // temporary route index.
            var newLineId = battlePvpProxy.GetChangeLine(groupIndex, tempRouteIndex);
            var lineId = this.bindEntity.entityData.routeIndex;
            // Ids of 100000000 or more are never collected, so CleanRoute is never called for
            // them.
            if (lineId != 0 && lineId < 100000000 && !dicUseLineIds.Contains(lineId))
            {
                dicUseLineIds.Add(lineId);
            }
            if (IsNeedChangeLine(newLineId))
            {
                // 需要瞬间移动
                var newPos = this.bindEntity.GetPos();
                // A change is taken only when changeLine forces it or the current position lies
                // inside the next grid's range.
                var isHitGpos = battleLevelProxy.IsHitGridRange(bindEntity.nextGrid, newPos.x, newPos.z);
                if (entity.changeLine || isHitGpos)
                {
                    // A non-zero index means curGrid lies on the new line, a crossing. The entity
                    // switches in place at that grid index, and the flag is cleared.
                    var index = battleLevelProxy.GetLineGridIndex(newLineId, curGrid, 0);
                    if (index != 0)                 // 交叉点
                    { 
                        ChangeAILine(newLineId, curGrid, true, index);
                        entity.changeLine = false;
                        return;
                    }
                    // 策划描述其实是走到掉出gpos才能触发变线，临时实现：先第一次到名单gpos外更新gpos后再变线
                    else
                    {
                        // False only when a non-crossing change already happened on this same
                        // grid, so standing on one grid for several frames does not retry it.
                        var nextGridChangeGridByCurGrid =
                            lastUpdateLineGrid == 0 || lastUpdateLineGrid != curGrid;

                        if (nextGridChangeGridByCurGrid)
                        {
                            // 非交叉点
                            if (isCooperate)
                            {
                                // In cooperative battles the proxy may return a line for curGrid.
                                // When it does, the entity adopts that line and the returned
                                // temporary route index, and the frame ends.
                                int? coCurLineId = null;
                                var coTempRouteIndex = 0;
                                battlePvpProxy.CopGetChangeLine(groupIndex, curGrid, out coCurLineId, out coTempRouteIndex);
                                if (coCurLineId != null)
                                {
                                    this.entity.GetEntityData().tempRouteIndex = coTempRouteIndex;
                                    ChangeAILine(coCurLineId.Value, curGrid, true);
                                    entity.changeLine = false;
                                    lastUpdateLineGrid = curGrid;
                                    return;
                                }
                            }
                            // changeLine is cleared here; the fallback below may set it again.
                            entity.changeLine = false;

                            // The current position is converted to a grid and checked against the
                            // group's movable grids; only a hit leads to a special-line request.
                            var nextGrid = battleLevelProxy.PosToGrid(newPos.x, newPos.z);
                            bool isHitNewRoutePath = battleLevelProxy.InCanMoveGridRange(
                                groupIndex,
                                nextGrid,
                                baseId
                            );
                            if (isHitNewRoutePath)
                            {
                                List<int> subIds;
                                // SetSpecLine returns the new line id and fills subIds; a null
                                // subIds counts as failure and falls through to the fallback.
                                newLineId = battlePvpProxy.SetSpecLine(
                                    groupIndex,
                                    curGrid,
                                    baseId,
                                    tempRouteIndex,
                                    false, out subIds);
                                
                                if (subIds != null)
                                {
                                    //未测试非瞬移其他过程是否可能触发播错动画
                                    var gridIndex = 1;
                                    // Joins the new line at grid index 1 and mirrors that index
                                    // onto the entity.
                                    ChangeAILine(newLineId, curGrid, true, gridIndex); 
                                    entity.gridIndex = gridIndex;
                                    lastUpdateLineGrid = curGrid;
                                }
                                else
                                {
                                    isHitNewRoutePath = false;
                                }
                            }
                            if (!isHitNewRoutePath)
                            {
                                // Fallback when no line could be joined. The entity snaps to a
                                // fixed grid (235 in cooperative battles, 85 otherwise) and is
                                // placed at that grid's position. changeLine is then set, so the
                                // next update retries a line change from there.
                                this.entity.SetMovable(true);
                                var fixGrid = battleProxy.IsCooperate() ? 235 : 85;
                                PrintUtils.LogColorFormat("直接暴力兼容curGrid {0} fixGrid {1}", entity.curGrid, fixGrid);
                                this.entity.EnterNewGrid(fixGrid);
                                var gridPos = battleLevelProxy.GetGridPos(fixGrid);
                                this.entity.SetEntityPos(gridPos.x, gridPos.z);
                                entity.changeLine = true;
                            }
                            // Any attempt made here ends the frame. When the grid has not changed
                            // since the last attempt, control instead falls through to normal
                            // movement below.
                            return;
                        }
                    }
                    
                    
                }
            }
            else
            {
                // Clears the marker once no change is needed, so the next required change is tried
                // on whatever grid it occurs.
                lastUpdateLineGrid = 0;
            }

            // A pending recovery restarts the leg. A stored node index resumes from that node,
            // while None recomputes the index from the entity's target position. The state is
            // cleared so the recovery runs once.
            if (this.bindEntity.IsState(BattleDefine.EntityState.need_recover_move))
            {
                var moveIndex = this.bindEntity.GetStateInt(BattleDefine.EntityState.need_recover_move);
                if (moveIndex != None)
                {
                    this.RecoverIndexMove(moveIndex);
                }
                else
                {
                    this.RecoverMove();
                }
                this.bindEntity.ClearState(BattleDefine.EntityState.need_recover_move);
                return;
            }

            // Only one leg is in flight at a time; the next starts after OnMoveComplete.
            if (!moveComplete)
            {
                return;
            }

            // A zero index or an empty route is logged as an error, and the entity stays where it
            // is.
            if (moveIndex == 0 || pointCount == 0)
            {
                PrintUtils.LogErrorFormat("[moveIndex.{0}][pointCount.{1}]不能为空", moveIndex, pointCount);
                return;
            }

            if (moveIndex >= pointCount)                // 暂时没处理moveIndex == pointCount的情况, moveIndex == pointCount是动画炸点
            {
                return;
            }

            // Reaching here means the previous leg finished and at least one node remains ahead.
            MoveToIndex();
        }

        /// <summary>
        /// Starts the leg from node moveIndex to node moveIndex+1 and advances moveIndex first, so
        /// afterwards it names the leg's target. For example, moveIndex 2 runs a leg from node 2 to
        /// node 3 and becomes 3.
        /// </summary>
        private void MoveToIndex()
        {
            var destGridId = default(int);
            var lineNode = GetLineNode(this.line, this.moveIndex);
            this.moveIndex++;
            var targetNode = GetLineNode(this.line, this.moveIndex);
            var targetNode2 = GetLineNode(this.line, this.moveIndex + 1);
            if (targetNode2 != null)
            {
                destGridId = targetNode2.grid;
            }
            AssertExUtils.IsNotNull(targetNode, "MoveAutoAi中targetNode为空 baseId[{0}], curGrid[{1}], moveIndex[{2}] pointCount[{3}]", this.bindEntity.entityData.baseId, this.bindEntity.curGrid, this.moveIndex, this.pointCount);           // 没看出来是怎么回事
            if (targetNode == null)
            {
                return;
            }
            var dir = entity.GetEntityData().offsetDir;                           // 区分下是怎么过来的
            // The target is the target node's position shifted by the entity's offset direction,
            // derived from the leg's start and end grids and the battle type.
            var targetPos = BattleUtils.GetGridPosByOffset(lineNode.grid, targetNode.grid, 0, dir, targetNode.grid, battleProxy.battleType);
            // z is lowered by 600 on a leg ending at the route's terminus, and on every leg when
            // isPigOffset is set; isNotMoveZOffset suppresses the lowering.
            if (battleLevelProxy.IsTerminusGrid(targetNode.grid, this.line) || isPigOffset)
            {
                if (isNotMoveZOffset)
                {
                    targetPos.z = targetPos.z;
                }
                else
                {
                    targetPos.z -= moveZOffset;
                }
            }
            // Cleared before the move is issued, so the completion callback is the only thing that
            // sets it back.
            moveComplete = false;
            bindEntity.SetState(BattleDefine.EntityState.target_node_grid, new TargetNodeGridParam { targetGrid = targetNode.grid, moveIndex = moveIndex });
            bindEntity.MoveToLockY(targetPos, OnMoveComplete);
            bindEntity.RotateToPos(targetPos, true);
            // Records the grid of the offset position, which can differ from targetNode.grid.
            targetGrid = battleLevelProxy.PosToGrid(targetPos.x, targetPos.z);
        }

        public void SetMoveCompleteCallback(Action callback)
        {
            this.moveCompleteCallback = callback;
        }

        /// <summary>
        /// Completion callback for every leg. For a dead entity it returns before moveComplete is
        /// reset, so no further leg starts.
        /// </summary>
        private void OnMoveComplete(BattleBaseEntity e)
        {
            if (this.bindEntity.IsState(BattleDefine.EntityState.die))
                return;

            this.moveComplete = true;
            if (this.moveCompleteCallback != null)
            {
                // The external callback runs before the node checks, whether or not the node
                // lookup below succeeds.
                moveCompleteCallback();
            }
            // moveIndex already names the reached node, because MoveToIndex advanced it before the
            // leg.
            var node = GetLineNode(this.line, this.moveIndex);
            AssertExUtils.IsNotNull(node, "MoveAutoAi中targetNode为空 baseId[{0}], curGrid[{1}], moveIndex[{2}]", this.bindEntity.entityData.baseId, this.bindEntity.curGrid, this.moveIndex);
            if (node == null)
            {
                return;
            }
            // At or past the last node the entity plays its stand animation. Otherwise the reached
            // grid goes to battleGridActionCtrl.CheckTerminusGrid along with the line.
            if (moveIndex >= pointCount)
            {
                this.bindEntity.PlayAnim("stand", 0, false);
            }
            else
            {
                battleGridActionCtrl.CheckTerminusGrid(node.grid, entity, this.line);
            }
        }

        public override void OnEnabled()
        {
        }

        private void RecoverMove()
        {
            // Returns without action when the last leg finished on the grid it was aimed at.
            if (this.moveComplete && this.targetGrid == this.bindEntity.curGrid)
                return;
            this.moveComplete = false;
            // The resume index is looked up from the grid under the entity's current move target
            // on its route. A result of 0 means not found; it is logged and leaves moveIndex
            // unchanged.
            var grid = battleLevelProxy.PosToGrid(this.bindEntity.targetPos.x, this.bindEntity.targetPos.z);
            var currentMoveIndex = battleLevelProxy.GetMoveIndex(this.bindEntity.entityData.routeIndex, grid);
            if (currentMoveIndex == 0)
            {
                PrintUtils.LogErrorFormat("routeIndex[{0}] groupIndex[{1}] baseId[{2}] pointCount[{3}],moveIndex[{4}],targetGrid[{5}],curGrid[{6}],currentGrid[{7}],currentMoveIndex[{8}],moveIndex[{9}]",
                    this.bindEntity.entityData.routeIndex, this.bindEntity.entityData.groupIndex, this.bindEntity.entityData.baseId, this.pointCount, this.moveIndex, this.targetGrid, this.bindEntity.curGrid, grid, currentMoveIndex, this.moveIndex);
            }
            if (currentMoveIndex > 0)
                this.moveIndex = currentMoveIndex;

            // Index 1 is raised to 2 so a previous node at moveIndex-1 always exists to offset
            // from.
            if (this.moveIndex == 1)
                this.moveIndex = 2;

            // Unlike MoveToIndex, moveIndex is not advanced; the leg runs from node moveIndex-1 to
            // node moveIndex.
            var lastNode = GetLineNode(this.line, this.moveIndex - 1);
            var targetNode = GetLineNode(this.line, this.moveIndex);
            var targetNode2 = GetLineNode(this.line, this.moveIndex + 1);
            var destGridId = default(int);
            if (targetNode2 != null)
            {
                destGridId = targetNode2.grid;
            }
            var dir = entity.GetEntityData().offsetDir;                           // 区分下是怎么过来的
            var targetPos = BattleUtils.GetGridPosByOffset(lastNode.grid, targetNode.grid, 0, dir, targetNode.grid, battleProxy.battleType);
            if (battleLevelProxy.IsTerminusGrid(targetNode.grid, this.line) || isPigOffset)
            {
                if (isNotMoveZOffset)
                {
                    targetPos.z = targetPos.z;
                }
                else
                {
                    targetPos.z -= moveZOffset;
                }
            }
            moveComplete = false;
            bindEntity.SetState(BattleDefine.EntityState.target_node_grid, new TargetNodeGridParam { targetGrid = targetNode.grid, moveIndex = moveIndex });
            bindEntity.MoveToLockY(targetPos, OnMoveComplete);
            bindEntity.RotateToPos(targetPos, true);
        }

        private void RecoverIndexMove(int index)
        {
            var dir = BattleDefine.GridOffsetDir.none;                      // 区分下是怎么过来的
            LineElement targetNode = null;
            VInt3 targetPos;
            //特殊处理
            if (pointCount == 1)
            {
                // A one-node route is handled apart. The entity moves to its node's grid, offset
                // in place, or to its current grid when that grid is 0. moveIndex and
                // target_node_grid are left untouched.
                moveComplete = false;
                dir = entity.GetEntityData().offsetDir;
                targetNode = line.nodes[1];
                var grid = targetNode.grid;
                if (grid == 0) grid = bindEntity.curGrid;
                targetPos = BattleUtils.GetGridPosByOffset(grid, grid, 0, dir, grid,battleProxy.battleType);
                if (battleLevelProxy.IsTerminusGrid(targetNode.grid, this.line) || isPigOffset)
                {
                    if (!isNotMoveZOffset)
                    {
                        targetPos.z -= moveZOffset;
                    }
                }
                bindEntity.MoveToLockY(targetPos, OnMoveComplete);
                bindEntity.RotateToPos(targetPos, false);
                return;
            }
            // Resumes from the given index with the same raise of 1 to 2 and the same leg from
            // moveIndex-1 to moveIndex as RecoverMove.
            this.moveIndex = index;
            if (this.moveIndex == 1)
                this.moveIndex = 2;

            moveComplete = false;
            var lastNode = GetLineNode(this.line, this.moveIndex - 1);
            targetNode = GetLineNode(this.line, this.moveIndex);
            var targetNode2 = GetLineNode(this.line, this.moveIndex + 1);
            var destGridId = default(int);
            if (targetNode2 != null)
            {
                destGridId = targetNode2.grid;
            }
            dir = entity.GetEntityData().offsetDir;                           // 区分下是怎么过来的
            targetPos = BattleUtils.GetGridPosByOffset(lastNode.grid, targetNode.grid, 0, dir, targetNode.grid, battleProxy.battleType);
            if (battleLevelProxy.IsTerminusGrid(targetNode.grid, this.line) || isPigOffset)
            {
                if (isNotMoveZOffset)
                {
                    targetPos.z = targetPos.z;
                }
                else
                {
                    targetPos.z -= moveZOffset;
                }
            }
            bindEntity.SetState(BattleDefine.EntityState.target_node_grid, new TargetNodeGridParam { targetGrid = targetNode.grid, moveIndex = moveIndex });
            bindEntity.MoveToLockY(targetPos, OnMoveComplete);
            bindEntity.RotateToPos(targetPos, true);
        }

        /// <summary>
        /// Reports whether the create param can drive this AI; msg carries the reason on failure
        /// and is null on success.
        /// </summary>
        public override bool CheckoutParams(out string msg)
        {
            if (param == null)
            {
                msg = "AI参数不存在[AI.MoveAutoAi]";
                return false;
            }
            // Validation fails when routeIndex is not positive.
            if (param.routeIndex <= 0)
            {
                msg = "AI路径索引参数不存在[AI.MoveAutoAi]";
                return false;
            }
            msg = null;
            return true;
        }

        /// <summary>
        /// Switches the AI to route lineId at grid. When gridIndex is 0, the index is looked up
        /// from grid on that line, then converted to a node index.
        /// </summary>
        public void ChangeAILine(int lineId, int grid, bool hasPath, int gridIndex = 0)
        {
            var line = battleLevelProxy.GetLine(lineId);
            if (gridIndex == 0)
            {
                gridIndex = battleLevelProxy.GetLineGridIndex(lineId, grid);    // 兼容性问题改为不严格检测
            }
            var moveIndex = 0;
            // Without a path the entity is parked on the new line. Route, line and node index are
            // stored, movement is disabled, isNoPath is set and it plays stand. No recovery is
            // queued.
            if (!hasPath)       //暂时只有飞行宠需要这个状态..
            {
                this.bindEntity.entityData.routeIndex = lineId;
                this.bindEntity.SetState(BattleDefine.EntityState.move_lineing, line);
                moveIndex = battleLevelProxy.GetLineNodeIndexByGridIndex(line, gridIndex);    // 兼容性问题改为不严格检测
                this.line = line;
                this.pointCount = line.nodes.Count;
                this.moveIndex = moveIndex;
                this.bindEntity.SetMovable(false);
                this.entity.isNoPath = true;
                this.bindEntity.PlayAnim("stand", 0, false);
                return;
            }
            moveIndex = battleLevelProxy.GetLineNodeIndexByGridIndex(line, gridIndex);    // 兼容性问题改为不严格检测
            // The node after moveIndex becomes the published target. If GetLineNode returns null
            // for it, the current node is used instead: node index 3 gives target index 4, or 3
            // when node 4 is null.
            var newMoveIndex = moveIndex + 1;
            var targetNode = GetLineNode(line, newMoveIndex);           // 更新路径的时候把下一个目标点更新了
            if (targetNode == null) {
                targetNode = GetLineNode(line, moveIndex);
                newMoveIndex = moveIndex;
            }

            var entityData = this.entity.GetEntityData();
            entityData.lineNodeIndex = moveIndex;       // 增加了这个字段用于标记自己当前走到哪一个线路点上了
            this.bindEntity.entityData.routeIndex = lineId;
            this.bindEntity.SetState(BattleDefine.EntityState.move_lineing, line);
            this.line = line;
            pointCount = line.nodes.Count;
            this.moveIndex = moveIndex;
            this.isMoving = true;
            bindEntity.SetState(BattleDefine.EntityState.target_node_grid, new TargetNodeGridParam { targetGrid = targetNode.grid, moveIndex = newMoveIndex });
            // Queues need_recover_move with the node index. The next UpdateLogic then calls
            // RecoverIndexMove and moves from node moveIndex-1 to node moveIndex on the new line.
            bindEntity.SetState(BattleDefine.EntityState.need_recover_move, moveIndex);
		}
    }
}
