/*
 * Moves a boss along a route supplied by the PVP proxy, one node at a time. If no route exists at
 * wake-up, UpdateLogic keeps asking SetBossLine for one toward a fixed grid until it succeeds.
 * Afterwards, whenever the group's changeLineFrame passes the frame of the last assignment, it
 * requests a new line from the current grid, and RecoverMove restarts at node 1. MoveToIndex aims
 * each leg at the next node's grid position, pushes it one grid further when the coming turn would
 * cut off movable grids, and keeps the cross-axis coordinate. OnMoveComplete reopens the loop and
 * reports the reached node.
 */
using System;
using System.Collections.Generic;

namespace Game.Bussiness
{
    // 自动路径走
    public class MoveBossAi : AIBase
    {
        private int moveIndex = 1;
        private RouteElement line;
        private int pointCount;
        /// <summary>
        /// Target vector reused for every leg; it is returned to the VInt3 pool in __delete when
        /// pooling is on.
        /// </summary>
        private VInt3 targetPos = VInt3.Pop(0, 0, 0);
        private bool moveComplete = true;
        private BattleNpcEntity entity;
        /// <summary>
        /// Logic frame of the last line assignment, compared with the group's changeLineFrame to
        /// detect a newer line change.
        /// </summary>
        private int updateFrame;
        private int groupIndex;
        private Action moveCompleteCallback;
        /// <summary>
        /// Set when OnAwake finds no route, so UpdateLogic fetches one before anything else.
        /// </summary>
        private bool needInitLine = false;
        private HashSet<int> dicUseLineIds;

        /// <summary>
        /// Returns targetPos to the pool only when pooling is enabled, then cleans each collected
        /// route id.
        /// </summary>
        protected override void __delete()
        {
            if (BattleDefine.isUseVIntPool)
            {
                VInt3.Push(this.targetPos);
                targetPos = null;
            }
            foreach (var id in dicUseLineIds)
            {
                battleLevelProxy.CleanRoute(id);
            }
            base.__delete();
        }

        public override void OnAwake()
        {
            dicUseLineIds = new HashSet<int>();
            this.line = bindEntity.GetStateParam<RouteElement>(BattleDefine.EntityState.move_lineing);
            this.entity = (BattleNpcEntity)bindEntity;
            this.updateFrame = BattleDefine.logicFrame;
            this.groupIndex = bindEntity.entityData.groupIndex;
            // Without a route nothing else is initialised, and pointCount stays 0 until
            // RecoverMove runs.
            if (this.line == null)
            {
                needInitLine = true;
                return;
            }
            this.pointCount = this.line.nodes.Count;
            // Only a positive nodeIndex changes the starting node.
            if (param.nodeIndex > 0)
            {
                this.moveIndex = param.nodeIndex;
            }

            var targetIndex = this.moveIndex;
            // With moveIndex 1 and at least two nodes, the first published target is node 2.
            if (this.line.nodes.Count >= targetIndex + 1)
                targetIndex = this.moveIndex + 1;

            // 怪物初始化一开始就是直接朝终点行走,不需要curGrid,移动动画状态是start
            var targetNode = GetLineNode(this.line, targetIndex);
            AssertExUtils.IsNotNull(targetNode, "MoveAutoAi中targetNode为空 baseId[{0}], curGrid[{1}], moveIndex[{2}] pointCount[{3}]", this.bindEntity.entityData.baseId, this.bindEntity.curGrid, targetIndex, this.pointCount);
            if (targetNode == null)
            {
                return;
            }
            bindEntity.SetState(BattleDefine.EntityState.target_node_grid, new TargetNodeGridParam { targetGrid = targetNode.grid, moveIndex = targetIndex });
        }
        public override void UpdateLogic(int delta)
        {
            int lineId = this.bindEntity.entityData.routeIndex;
            // Route ids of 100000000 or more are not collected, so they are never cleaned.
            if (lineId != 0 && lineId < 100000000 && !dicUseLineIds.Contains(lineId))
            {
                dicUseLineIds.Add(lineId);
            }
            // Route initialisation runs even when the entity cannot move. The frame ends until
            // SetBossLine returns a non-zero id with non-null subIds; grid 45 is the fixed grid
            // passed in.
            if (needInitLine)
            {
                var tempRouteIndex = (bindEntity as BattleNpcEntity).GetEntityData().tempRouteIndex;
                int targetGrid = 45;
                List<int> subIds;
                var lineIdTemp = battlePvpProxy.SetBossLine(groupIndex, targetGrid, bindEntity.entityData.baseId, tempRouteIndex, out subIds);
                if (lineIdTemp != 0 && subIds != null)
                {
                    RecoverMove(lineIdTemp);
                    needInitLine = false;
                }
                else return;
            }
            if (!this.bindEntity.CanMove()) return;

            // A newer line change for this group requests a boss line from the current grid. On
            // success RecoverMove records the frame. On failure updateFrame catches up, so the
            // request waits for the next change.
            if (updateFrame < battlePvpProxy.changeLineFrame[groupIndex])
            {
                var tempRouteIndex = (bindEntity as BattleNpcEntity).GetEntityData().tempRouteIndex;
                List<int> subIds;
                int lineIdTemp = battlePvpProxy.SetBossLine(groupIndex, bindEntity.curGrid, bindEntity.entityData.baseId, tempRouteIndex, out subIds);
                if (subIds != null)
                {
                    RecoverMove(lineIdTemp);
                }
                else
                {
                    updateFrame = BattleDefine.logicFrame;
                }
            }

            // A leg is in flight; OnMoveComplete reopens the loop.
            if (!this.moveComplete)
            {
                return;
            }
            if (this.moveIndex >= this.pointCount)
            {
                return;
            }
            MoveToIndex();
        }

        /// <summary>
        /// Adopts line lineId from its start: moveIndex returns to 1, the frame is recorded,
        /// targetPos is zeroed and moveComplete is set. The next update then starts the first leg
        /// from node 1, even if a leg was in flight.
        /// </summary>
        public void RecoverMove(int lineId)
        {
            var line = battleLevelProxy.GetLine(lineId);
            bindEntity.SetState(BattleDefine.EntityState.move_lineing, line);
            this.line = line;
            this.pointCount = line.nodes.Count;
            this.updateFrame = BattleDefine.logicFrame;
            this.moveIndex = 1;
            var targetIndex = this.moveIndex;
            // When the line has at least one node, the published target becomes node 2.
            if (this.line.nodes.Count >= targetIndex)
                targetIndex = this.moveIndex + 1;
            var targetNode = GetLineNode(this.line, targetIndex);
            if (targetNode != null)
            {
                bindEntity.SetState(BattleDefine.EntityState.target_node_grid, new TargetNodeGridParam { targetGrid = targetNode.grid, moveIndex = targetIndex });
            }
            this.targetPos.x = 0;
            this.targetPos.y = 0;
            this.targetPos.z = 0;
            this.moveComplete = true;
        }

        public void MoveToIndex()
        {
            var groupIndex = this.bindEntity.entityData.groupIndex;
            LineElement lineNode = null;
            LineElement lastNode = null;
            LineElement targetNode = null;
            // lineNode is the node being left; moveIndex is advanced so it names the leg's target.
            lineNode = GetLineNode(this.line, this.moveIndex);
            // 专门为BOSS添加的拷贝代码
            this.moveIndex++;
            targetNode = GetLineNode(this.line, this.moveIndex);
            AssertExUtils.IsNotNull(targetNode, "MoveBossAi中targetNode为空 baseId[{0}], curGrid[{1}], moveIndex[{2}] pointCount[{3}]", this.bindEntity.entityData.baseId, this.bindEntity.curGrid, this.moveIndex, this.pointCount);
            if (targetNode == null)
            {
                return;
            }
            // nextGridId is the leg's target grid; lastNode is the node after it, used only to see
            // where the route turns next.
            var nextGridId = targetNode.grid;
            lastNode = GetLineNode(this.line, this.moveIndex + 1);

            var destGridId = 0;
            if (lastNode != null)
            {
                destGridId = lastNode.grid;
            }
            // The target starts at the position of nextGridId; targetPos.y is not touched here.
            var grid = battleLevelProxy.GetGridPos(nextGridId);
            this.targetPos.x = grid.x;
            this.targetPos.z = grid.z;

            // dir is the direction of travel into nextGridId, and dir1 below is the direction of
            // the step after it.
            var dir = BattleHelper.GetDirByGrid(nextGridId, lineNode.grid);
            if (destGridId != 0)
            {
                var gridDic = battleLevelProxy.GetDicPvpCanMoveGrids(groupIndex);
                var dir1 = BattleHelper.GetDirByGrid(destGridId, nextGridId);
                // When the route turns, the target moves one grid (800 units) further along dir if
                // the neighbour on the turning side is not in the group's movable grids. For
                // example, moving up then right with nextGridId+9 not movable adds 800 to z.
                var pixel_per_grid = 800;
                if (dir == BattleDefine.Dir.up)
                {
                    if (dir1 == BattleDefine.Dir.right)
                    {
                        if (!gridDic.Contains(nextGridId + 9))
                        {
                            this.targetPos.z += pixel_per_grid;
                        }
                    }
                    else if (dir1 == BattleDefine.Dir.left)
                    {
                        if (!gridDic.Contains(nextGridId + 7))
                        {
                            this.targetPos.z += pixel_per_grid;
                        }
                    }
                }
                else if (dir == BattleDefine.Dir.down)
                {
                    if (dir1 == BattleDefine.Dir.right)
                    {
                        if (!gridDic.Contains(nextGridId - 7))
                        {
                            this.targetPos.z -= pixel_per_grid;
                        }
                    }
                    else if (dir1 == BattleDefine.Dir.left)
                    {
                        if (!gridDic.Contains(nextGridId - 9))
                        {
                            this.targetPos.z -= pixel_per_grid;
                        }
                    }
                }
                else if (dir == BattleDefine.Dir.left)
                {
                    if (dir1 == BattleDefine.Dir.up)
                    {
                        if (!gridDic.Contains(nextGridId - 7))
                        {
                            this.targetPos.x -= pixel_per_grid;
                        }
                    }
                    else if (dir1 == BattleDefine.Dir.down)
                    {
                        if (!gridDic.Contains(nextGridId + 9))
                        {
                            this.targetPos.x -= pixel_per_grid;
                        }
                    }
                }
                else if (dir == BattleDefine.Dir.right)
                {
                    if (dir1 == BattleDefine.Dir.up)
                    {
                        if (!gridDic.Contains(nextGridId - 9))
                        {
                            this.targetPos.x += pixel_per_grid;
                        }
                    }
                    else if (dir1 == BattleDefine.Dir.down)
                    {
                        if (!gridDic.Contains(nextGridId + 7))
                        {
                            this.targetPos.x += pixel_per_grid;
                        }
                    }
                }
            }
            // The coordinate across the travel direction is kept at the entity's current value, so
            // up and down legs keep x, and left and right legs keep z.
            var pos = bindEntity.GetPos();
            if (dir == BattleDefine.Dir.up || dir == BattleDefine.Dir.down)
            {
                this.targetPos.x = pos.x;
            }
            else if (dir == BattleDefine.Dir.left || dir == BattleDefine.Dir.right)
            {
                this.targetPos.z = pos.z;
            }

            moveComplete = false;
            // Publishes the leg's target grid and the advanced moveIndex before the move starts.
            bindEntity.SetState(BattleDefine.EntityState.target_node_grid, new TargetNodeGridParam { targetGrid = nextGridId, moveIndex = moveIndex });
            bindEntity.MoveToLockY(this.targetPos, OnMoveComplete);
            bindEntity.RotateToPos(this.targetPos, true);
        }

        /// <summary>
        /// Returns before setting moveComplete for a dead entity, then runs the external callback.
        /// It passes the reached node's grid to CheckTerminusGrid, with the callback's entity cast
        /// to BattleNpcEntity.
        /// </summary>
        public void OnMoveComplete(BattleBaseEntity entity)
        {
            if (this.bindEntity.IsState(BattleDefine.EntityState.die))
                return;
            this.moveComplete = true;
            if (this.moveCompleteCallback != null)
            {
                moveCompleteCallback();
            }
            var node = GetLineNode(this.line, this.moveIndex);
            AssertExUtils.IsNotNull(node, "MoveBossAi中targetNode为空 baseId[{0}], curGrid[{1}], moveIndex[{2}]", this.bindEntity.entityData.baseId, this.bindEntity.curGrid, this.moveIndex);
            if (node == null)
            {
                return;
            }
            battleGridActionCtrl.CheckTerminusGrid(node.grid, (BattleNpcEntity)entity, this.line);
        }

        public void SetMoveCompleteCallback(Action callback)
        {
            this.moveCompleteCallback = callback;
        }

        public void ChangeAILine()
        {
        }
    }
}
