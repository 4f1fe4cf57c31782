/*
 * Behaviour-tree action node that spawns summonNum BattleSummonActionEntity units around the
 * caster's current grid, using shuffled offsets from the targetGridOffsetList parameter. Each unit
 * is attached to a path line through InitLine, which reuses a change line already passing through
 * the spawn grid or registers a new one. A unit's gate comes from the battle or from the caster,
 * depending on the battle type. OnUpdate summons once and always reports success.
 */
using static Game.Bussiness.BattleDefine;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class ActionSummonUnit : BNodeAction
    {
        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }
        public override void OnAwake()
        {


        }

        protected override BNodeState OnUpdate(int delta)
        {
            SummonAction();
            return BNodeState.success;
        }

        private void SummonAction()
        {
            BTreeInput input = GetInput();
            BattleBaseEntity sourceEnt = battleEntityProxy.GetEntity(input.relEntityId); // 召唤者            
            ColRow monsterColRow = battleLevelProxy.GetGridColRow(sourceEnt.curGrid);
            int sourceGroupIndex = sourceEnt.entityData.groupIndex;
            // Each summon uses the offset at its index in the shuffled list; a null entry falls
            // back to the entry at summonNum - 1.
            int summonNum = GetInt("summonNum");
            List<List<int>> tempGridOffsetList = CloneUtils.Copytab(GetIntArrayArray("targetGridOffsetList"));
            // Shuffles the list from CloneUtils.Copytab rather than the one returned by
            // GetIntArrayArray, so the offset order changes from cast to cast.
            BattleHelper.Shuffle(tempGridOffsetList);
            for (int i = 0; i < summonNum; i++)
            {
                List<int> loc = tempGridOffsetList[i] != null ? tempGridOffsetList[i] : tempGridOffsetList[summonNum - 1];

                // An offset is [column, row] added to the caster's grid. For example, a caster at
                // column 4 row 6 with offset [1, -2] gives column 5 row 4. A resulting grid of 0
                // is skipped.
                int exitGrid = battleLevelProxy.ColRowToGrid(monsterColRow.col + loc[0], monsterColRow.row + loc[1]);
                if (exitGrid != 0)
                {
                    VInt3 exitPos = battleLevelProxy.GetGridPosByVint3(exitGrid); // 召唤店坐标

                    // 召唤单位
                    SkillEntityData entityData = new SkillEntityData();
                    entityData.centerGrid = input.centerGrid;
                    entityData.entityType = EntityType.btree;
                    entityData.id = battleEntityProxy.GetEntityUniqueId(sourceGroupIndex);
                    entityData.group = sourceEnt.entityData.group;
                    entityData.groupIndex = sourceGroupIndex;
                    entityData.relId = input.relEntityId;
                    entityData.skillId = input.skill.skillId;
                    entityData.skillLev = input.skill.skillLev;
                    entityData.transInfo = input.transInfo;
                    entityData.attr = EntityData.CreateAtkEntityAttr();

                    var lineParma = InitLine(exitGrid, sourceGroupIndex);

                    BattleSummonActionEntity entity = new BattleSummonActionEntity(entityData);
                    entity.summon = new SummonParamElement();
                    entity.nodeParam = param;
                    // Single week challenges take the gate from the current battle gate; other
                    // battles copy the caster's gate.
                    if (battleProxy.IsSingleWeekChallenge())
                    {
                        entity.summon.gateId = battlePvpProxy.curGateId;
                    }
                    else
                    {
                        entity.summon.gateId = sourceEnt.entityData.gateId;
                    }
                    entity.summon.lineId = lineParma.lineId;
                    entity.summon.tempRouteIndex = lineParma.routeIndex;
                    entity.summon.gridIndex = lineParma.gridIndex;
                    entity.summon.grid = exitGrid;
                    entity.InitAttr("base_move_speed");
                    entity.InitAttr("add_move_speed");
                    entity.Create();
                    battleEntityProxy.AddAtkEntity(entityData.id, entity);
                }
            }
        }


        public override void OnReset()
        {
        }

        /// <summary>
        /// Finds the line a unit spawned on grid should follow. Cooperative battles check change
        /// line indexes 1 to 8, and other battles check 1 to 6. The first line whose
        /// GetLineGridIndex for the grid is nonzero is returned, with that index as routeIndex. If
        /// no line contains the grid, SetSpecLine registers one using the route index from
        /// GridToTempRouteIndex, and the unit starts at grid index 1.
        /// </summary>
        public InitLineParma InitLine(int grid, int groupIndex)
        {
            var isCop = battleProxy.IsCooperate();
            int routeIndex = BattleHelper.GridToTempRouteIndex(grid, isCop);

            if (isCop)
            {
                for (int i = 1; i < 9; i++)
                {
                    int changeLineId = battlePvpProxy.GetChangeLine(groupIndex, i);
                    int gridIndex = battleLevelProxy.GetLineGridIndex(changeLineId, grid);
                    if (gridIndex != 0)
                    {
                        return new InitLineParma() { lineId = changeLineId, routeIndex = i, gridIndex = gridIndex };
                    }
                }
                {
                    int lineId = battlePvpProxy.SetSpecLine(groupIndex, grid, GetInt("baseId"), routeIndex, false);
                    return new InitLineParma() { lineId = lineId, routeIndex = routeIndex, gridIndex = 1 };
                }
            }
            for (int i = 1; i < 7; i++)
            {
                int changeLineId = battlePvpProxy.GetChangeLine(groupIndex, i);
                int gridIndex = battleLevelProxy.GetLineGridIndex(changeLineId, grid);
                if (gridIndex != 0)
                {
                    return new InitLineParma() { lineId = changeLineId, routeIndex = i, gridIndex = gridIndex };
                }
            }
            {
                int lineId = battlePvpProxy.SetSpecLine(groupIndex, grid, GetInt("baseId"), routeIndex, false);
                return new InitLineParma() { lineId = lineId, routeIndex = routeIndex, gridIndex = 1 };
            }
        }
    }
}
