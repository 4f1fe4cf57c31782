/*
 * Charm control effect that pushes the bound entity along a direction taken from its source and
 * then ends. On awake it applies dungeon and boss rules, rolls resistance and picks the direction.
 * On the first update it offsets the entity's position by that direction normalized to toLong
 * (3200) and checks the grids in between; if the way is blocked, it searches outward in 100-unit
 * steps for the farthest walkable point. Arrival, or destruction before arrival, runs
 * OnMoveTargetComplete, which restores movement and removes the buff. OnCancel clears the charm
 * state only when no other buff of the same type remains.
 */
using UnityEngine;
using static Game.BussinessData.DT;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class CharmStateBuff : BuffBase
    {
        /// <summary>
        /// Horizontal push direction, set by CheckReadyCharm from the source entity.
        /// </summary>
        VInt3 forward;
        /// <summary>
        /// Set when a direction is ready and OnUpdate has not yet started the move.
        /// </summary>
        bool isReadyCharm;
        /// <summary>
        /// True from the start of the move until completion; OnDestroy checks it to finish an
        /// interrupted move.
        /// </summary>
        bool isCharm;

        /// <summary>
        /// Reused vectors holding the scaled offset and the destination passed to MoveToLockY.
        /// </summary>
        VInt3 currentForward = new VInt3(0, 0, 0);
        VInt3 targetPos = new VInt3(0, 0, 0);

        public override void OnAwake()
        {
            // In the single gold dungeon, car heads and carriages are removed before any other
            // check.
            if (battleProxy.IsSingleGoldDungeon())
            {
                if (FindEntityUtils.IsCarHead(bindEntity) || FindEntityUtils.IsCarriage(bindEntity))
                {
                    SetRemove();
                    return;
                }
            }
            
            // Bosses and elites get a scaled duration; for example, lastTime 3000 with a value of
            // 50 gives 1500.
            if (ExistsParam("精英BOSS百分比") && FindEntityUtils.IsBossOrElite(bindEntity))
            {
                int time = IntMath.Divide(this.lastTime * this.GetInt("精英BOSS百分比"), 100);
                this.SetLastTime(time);
            }

            // If ComputeControlRatio returns false, the buff stays unarmed and OnUpdate never
            // moves the entity.
            if (!ComputeControlRatio(BattleDefine.Attr.charm_resist))
            {
                return;
            }
            CheckReadyCharm();
        }
        void CheckReadyCharm()
        {
            // The source is looked up by the "entityId" param; an "atkEntity" param, when present,
            // overrides it with that attack entity.
            int entityId = ConfigUtils.GetParamInt(this.param, "entityId", 0);
            IEntityAble relEntity = battleEntityProxy.GetEntity(entityId);

            BattleBaseAtkEntity atkEntity = ConfigUtils.GetParamAtkEntity(param, "atkEntity");
            if (atkEntity != null)
            {
                entityId = atkEntity.entityData.id;
                relEntity = battleEntityProxy.GetAtkEntity(entityId);
            }

            if (relEntity != null)
            {
                // With an initial position, the direction points on the x/z plane from the bound
                // entity toward the source's initial position; otherwise the source's facing is
                // copied.
                if (relEntity.initPos != null)
                {
                    VInt3 curPos = bindEntity.GetPos();
                    forward = new VInt3(relEntity.initPos.x - curPos.x, 0, relEntity.initPos.z - curPos.z);
                }
                else
                {
                    VInt3 fr = relEntity.GetForward();
                    forward = new VInt3(fr.x, fr.y, fr.z);
                }
            }
            else
            {
                // With no source entity there is no direction, so the buff ends.
                SetRemove();
                return;
            }

            // Arms the move for OnUpdate; clearing isCharm lets a re-arm from OnReset start a
            // fresh move.
            isReadyCharm = true;
            isCharm = false;
        }
        protected override bool OnExecute()
        {
            // The charm state and skill break apply at once; the move itself waits for OnUpdate.
            bindEntity.SetState(BattleDefine.EntityState.charm);
            bindEntity.CalMoveAnimSpeed();
            bindEntity.BreakAllSkill();
            return true;

        }
        protected override void OnUpdate(int delta)
        {
            // The body runs once per arming: both flags are flipped before any work, so later
            // updates return at one of these checks.
            if (!isReadyCharm)
            {
                return;
            }
            if (isCharm)
            {
                return;
            }
            isReadyCharm = false;
            isCharm = true;

            // Push length passed to NormalizeTo, and the upper bound of the fallback search.
            int toLong = 3200;

            // Inset kept from the left and right scene borders in the fallback search.
            int bornBorderPos = 2000;

            int gridHeight = BuffBase.battleLevelProxy.gridInfo.gridHeight;

            VInt3 curPos = bindEntity.GetPos();

            // 当前格子
            int curGridId = BuffBase.battleLevelProxy.PosToGrid(curPos.x, curPos.z);
            // The stored direction is copied so that normalizing does not change forward; the
            // destination keeps curPos.y.
            currentForward.Set(forward.x, forward.y, forward.z);
            currentForward.NormalizeTo(toLong);
            targetPos.Set(curPos.x + currentForward.x, curPos.y, curPos.z + currentForward.z);

            // In PvP the destination z is capped at 42000.
            if (battleProxy.IsPvp() && targetPos.z > 42000)
            {
                targetPos.z = 42000;
            }

            int targetGridId = BuffBase.battleLevelProxy.PosToGrid(targetPos.x, targetPos.z);
            // A grid id of 0 for either end ends the buff without moving.
            if (curGridId == 0 || targetGridId == 0)
            {
                SetRemove();
                return;
            }

            var curColRow = BuffBase.battleLevelProxy.GetGridColRow(curGridId);
            int minCol = curColRow.col;
            int minRow = curColRow.row;

            var targetColRow = BuffBase.battleLevelProxy.GetGridColRow(targetGridId);
            int maxCol = targetColRow.col;
            int maxRow = targetColRow.row;

            bool cantReach = false;

            // Walks the col/row rectangle between the two cells in either direction; for example,
            // current (5,3) and target (3,6) give steps -1 and +1, covering columns 5,4,3 by rows
            // 3..6, which is twelve cells less the current one.
            int colMoveOffset = maxCol >= minCol ? 1 : -1;
            int rowMoveOffset = maxRow >= minRow ? 1 : -1;
            for (int col = minCol; colMoveOffset > 0 ? col <= maxCol : col >= maxCol; col += colMoveOffset)
            {
                for(int row = minRow; rowMoveOffset > 0 ? row <= maxRow : row >= maxRow; row += rowMoveOffset)
                {
                    // 是否有障碍物
                    int newGridId = BuffBase.battleLevelProxy.ColRowToGrid(col, row);
                    if (newGridId != curGridId)
                    {
                        // Any blocked cell marks the straight push as unreachable and stops both
                        // loops.
                        cantReach = IsCantMoveGrid(newGridId);
                        if (cantReach)
                        {
                            break;
                        }
                    }
                }
                if (cantReach)
                {
                    break;
                }
            }

            // 如果最短距离不能走到，搜索可走到的最长距离
            if (cantReach)
            {
                // Steps outward 100 units at a time and keeps the last walkable point; the first
                // blocked step ends the search.
                int startToLong = 0;
                int lastPosX = 0;
                int lastPosZ = 0;
                int loop = 0;

                while (startToLong < toLong)
                {
                    startToLong += 100;
                    currentForward.NormalizeTo(startToLong);
                    targetPos.Set(curPos.x + currentForward.x, curPos.y, curPos.z + currentForward.z);

                    // Bounds are recomputed each step: left and right are inset by bornBorderPos,
                    // the top is lowered by four grid rows in cooperate mode or three in the
                    // single gold dungeon, and the bottom is raised by one row.
                    int right = BuffBase.battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) - bornBorderPos;
                    int left = BuffBase.battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) + bornBorderPos;

                    int up = BuffBase.battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
                    if (BuffBase.battleProxy.IsCooperate())
                    {
                        up -= gridHeight * 4;
                    }
                    else if (BuffBase.battleProxy.IsSingleGoldDungeon())
                    {
                        up -= gridHeight * 3;
                    }

                    int down = BuffBase.battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + gridHeight;

                    // The candidate point is clamped into those bounds before its grid is checked.
                    if (targetPos.x < left)
                    {
                        targetPos.x = left;
                    }
                    else if (targetPos.x > right)
                    {
                        targetPos.x = right;
                    }

                    if (targetPos.z < down)
                    {
                        targetPos.z = down;
                    }
                    else if (targetPos.z > up)
                    {
                        targetPos.z = up;
                    }

                    int newGridId = BuffBase.battleLevelProxy.PosToGrid(targetPos.x, targetPos.z);

                    if (IsCantMoveGrid(newGridId))
                    {
                        break;
                    }

                    lastPosX = targetPos.x;
                    lastPosZ = targetPos.z;


                    loop++;
                    if (loop > 40)
                    {
                        startToLong = 0;
                        break;
                    }
                }

                // lastPosX and lastPosZ stay 0 when the first 100-unit step was already blocked;
                // then the buff ends instead of moving.
                if (lastPosX != 0 && lastPosZ != 0)
                {
                    targetPos.Set(lastPosX, targetPos.y, lastPosZ);
                }
                else
                {
                    SetRemove();
                    return;
                }
            }
            
            // Moves with y locked and turns to face the target; arrival calls
            // OnMoveTargetComplete.
            bindEntity.MoveToLockY(targetPos, OnMoveTargetComplete);
            bindEntity.RotateToPos(targetPos, false, 0);
        }
        /// <summary>
        /// In cooperate mode a cell is blocked unless it is walkable for both groups 1 and 2;
        /// otherwise it is blocked if it is not walkable for the entity's own group or if it is a
        /// hero platform of either group.
        /// </summary>
        bool IsCantMoveGrid(int grid)
        {
            if (battleProxy.IsCooperate())
            {
                return !BuffBase.battleLevelProxy.IsCanWalkGrid(grid, 1) ||
                    !BuffBase.battleLevelProxy.IsCanWalkGrid(grid, 2);
            }
            else
            {
                return !BuffBase.battleLevelProxy.IsCanWalkGrid(grid, this.bindEntity.entityData.groupIndex) ||
                    BuffBase.battleChessProxy.IsHeroPlatformByGrid(grid, 1) ||
                    BuffBase.battleChessProxy.IsHeroPlatformByGrid(grid, 2);
            }
        }

#region OnMoveComplete
        void OnMoveTargetComplete(BattleBaseEntity obj)
        {
            var groupIndex = this.bindEntity.entityData.groupIndex;
            // For a dead entity, only the buff is ended.
            if (this.bindEntity.IsState(BattleDefine.EntityState.die))
            {
                this.isCharm = false;
                SetRemove();
                return;
            }
            // Bosses outside cooperate mode get disable_move cleared and their group's
            // changeLineFrame set to the current frame; other entities are treated as NPCs and
            // flagged to change line.
            if (FindEntityUtils.IsBoss(bindEntity) && !battleProxy.IsCooperate())
            {
                this.bindEntity.ClearState(BattleDefine.EntityState.disable_move);
                // isCharm is cleared before SetRemove, so the isCharm check in OnDestroy does not
                // call this method again.
                isCharm = false;
                SetRemove();
                this.bindEntity.SetState(BattleDefine.EntityState.last_state_frame, BattleDefine.logicFrame);
                this.bindEntity.SetMovable(true);
                BuffBase.battlePvpProxy.changeLineFrame[groupIndex] = BattleDefine.logicFrame;
            }
            else
            {
                ((BattleNpcEntity)this.bindEntity).changeLine = true;
                isCharm = false;
                SetRemove();
                // Both branches stamp last_state_frame with the current logic frame and make the
                // entity movable again.
                this.bindEntity.SetState(BattleDefine.EntityState.last_state_frame, BattleDefine.logicFrame);
                this.bindEntity.SetMovable(true);
            }
        }

        #endregion
        protected override void OnReset()
        {
            // Re-checks resistance and re-arms, so the next update computes a new push from the
            // current position.
            if (!ComputeControlRatio(BattleDefine.Attr.charm_resist))
            {
                return;
            }
            CheckReadyCharm();
        }
        protected override void OnCancel()
        {
            // Another buff of the same type keeps the charm state, so it is left set.
            if (this.bindEntity.ExistSameTypeBuff(buffId, config.buff_type))
            {
                return;
            }
            bindEntity.ClearState(BattleDefine.EntityState.charm);
            bindEntity.CalMoveAnimSpeed();
        }
        protected override void OnDestroy()
        {
            // If the buff is destroyed before arrival while the battle runs, finishing the move
            // here restores movement as if the target had been reached.
            if (isCharm && battleProxy.isBattle)
            {
                OnMoveTargetComplete(null);
            }

            // Buffs listed under "移除BUFFID" are removed from the bound entity; ids not found are
            // skipped.
            if (ExistsParam("移除BUFFID"))
            {
                List<int> list = GetIntList("移除BUFFID");

                foreach (var buffid in list)
                {
                    var buff = bindEntity.GetBuffById(buffid);
                    buff?.SetRemove();
                }
            }

            // Called last, so the charm state is cleared after the move is closed.
            OnCancel();
        }

    }
}
