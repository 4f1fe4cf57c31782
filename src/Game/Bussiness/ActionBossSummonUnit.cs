/*
 * A behaviour-tree action that makes a boss summon units onto free tiles around it over time.
 * OnStart reads the timing list and the skill's id, level and range. In fixed-formation mode it
 * also fixes the list of target tiles once. OnUpdate adds up elapsed time and makes one summon
 * each time a threshold is reached. That summon goes either on a random free tile (CreateSummon)
 * or on the next tile of the fixed list (FixedFormationCreateSummon), and the node returns success
 * when the timings or tiles run out. Both paths build a BattleBossSummonEntity, place it on a
 * route through InitLine and register it with the entity proxy.
 */
using Game.BussinessData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class ActionBossSummonUnit : BNodeAction
    {
        /// <summary>
        /// Sum of the delta values passed to OnUpdate since the node started.
        /// </summary>
        private int timeCount;
        /// <summary>
        /// In random mode this is the 1-based position in aryInterval of the gap last scheduled; in
        /// fixed mode it stays 1, so later summons come one time unit apart.
        /// </summary>
        private int interval;
        private int intervalTime;
        private int groupIndex;
        private int tempRouteIndex;
        private int relSkillId;
        private int relSkillLev;
        private RangeInfo relRangeParam;
        /// <summary>
        /// Summon timings: the first entry is the delay before the first summon and each later
        /// entry is the gap before the next one.
        /// </summary>
        private List<int> aryInterval;
        /// <summary>
        /// 使用固定坐标出现召唤物
        /// </summary>
        bool useFixedFormation = false;
        /// <summary>
        /// 固定坐标序号
        /// </summary>
        int fixedFormationdIndex = 0;
        /// <summary>
        /// 固定坐标可以召唤的坐标列表
        /// </summary>
        List<int> fixedFormationCanSummonGridList = null;
        /// <summary>
        /// 固定坐标序号最大值
        /// </summary>
        int maxFixedFormationdIndex = 0;
        public override void OnAwake()
        {

        }

        protected override void OnStart()
        {
            timeCount = 0;
            interval = 1;
            aryInterval = GetIntArray("aryInterval");
            // aryInterval must hold at least one entry, since its first entry is read without a
            // check as the first summon time.
            intervalTime = aryInterval[0];
            var input = GetInput();
            relSkillId = input.skill.skillId;
            relSkillLev = input.skill.skillLev;
            relRangeParam = input.skill.GetAtkRange();


            // Fixed mode builds its tile list only here, so those tiles are not re-checked before
            // each summon; random mode rebuilds its candidates on every summon.
            useFixedFormation = GetBool("use_fixed_formation");
            if (useFixedFormation)
            {
                FixedFormationSetData();
            }
        }

        protected override BNodeState OnUpdate(int delta)
        {
            timeCount += delta;
            // At most one summon is made per update, even if timeCount has passed more than one
            // threshold.
            if (timeCount >= intervalTime)
            {
                if (useFixedFormation)
                {
                    FixedFormationCreateSummon();
                    // Example with 3 fixed tiles: successive thresholds use tiles 0, 1 and 2, and
                    // the third returns success. With no tiles the index stays 0, equals the
                    // maximum, and the node succeeds without summoning.
                    if (fixedFormationdIndex >= maxFixedFormationdIndex)
                    {
                        return BNodeState.success;
                    }
                    intervalTime += interval;
                }
                else
                {
                    CreateSummon();
                    // Example with aryInterval [500, 200, 300]: summons happen when timeCount
                    // reaches 500, 700 and 1000. After the third, interval is 4, past the end of
                    // the list, so time becomes int.MinValue and the node succeeds.
                    interval++;
                    var time = aryInterval.Count >= interval ? aryInterval[interval - 1] : int.MinValue;
                    if (time == int.MinValue)
                    {
                        return BNodeState.success;
                    }
                    intervalTime += time;
                }
            }
            return BNodeState.running;
        }

        /// <summary>
        /// 这里召唤物的产生也需要根据范围来随机一个格子
        /// </summary>
        private void CreateSummon()
        {
            var input = GetInput();
            var baseEntity = battleEntityProxy.GetEntity(input.relEntityId);
            var groupIndex = baseEntity.entityData.groupIndex;

            //根据召唤物的的显示范围去随机一个格子坐标
            var atkData = battleAtkRangeCtrl.GetEntityAtkData(groupIndex, baseEntity.curGrid, relSkillId, relSkillLev, relRangeParam);
            var targetGridList = new List<int>();
            foreach (var grid in atkData.listenGrids)
            {
                var hero = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, groupIndex);
                var isRange = true;
                // A tile qualifies only if it is walkable for the group and holds no hero platform
                // strategy entity; in single or PvP battles it must also be numbered 120 or less.
                if (battleProxy.IsSingle() || battleProxy.IsPvp())
                {
                    isRange = grid <= 120;
                }
                if ((battleLevelProxy.IsCanWalkGrid(grid, groupIndex) && hero == null) && isRange)
                {
                    targetGridList.Add(grid);
                }
            }
            // Picks a 1-based index from 1 to Count, then converts it to 0-based below. No
            // summon is made when there is no candidate tile.
            if (targetGridList.Count == 0)
            {
                return;
            }
            var randomIndex = BattleHelper.Random(1, targetGridList.Count);
            var grid2 = targetGridList[randomIndex - 1];

            // The summon takes its center tile, transform info and skill from the node input and
            // its group from the boss, and gets a new id from GetEntityUniqueId for the group
            // index.
            var entityData = new BossSummonEntityData();
            entityData.centerGrid = input.centerGrid;
            entityData.entityType = BattleDefine.EntityType.btree;
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.group = baseEntity.entityData.group;
            entityData.groupIndex = groupIndex;
            entityData.relId = input.relEntityId;
            entityData.skill = input.skill;
            entityData.skillId = input.skill.skillId;
            entityData.skillLev = input.skill.skillLev;
            entityData.transInfo = input.transInfo;
            entityData.grid = grid2;
            entityData.attr = EntityData.CreateAtkEntityAttr();
            InitLine(grid2, groupIndex, out var tempLineId, out var tempRouteIndex, out var tempGridIndex);  // 设置线路和格子索引生成的位置
            var unit = new BattleBossSummonEntity(entityData);
            unit.summon = new SummonParamElement();
            unit.nodeParam = param;
            unit.summon.groupIndex = groupIndex;
            unit.summon.lineId = tempLineId;
            unit.summon.tempRouteIndex = tempRouteIndex;
            unit.summon.gridIndex = tempGridIndex;
            unit.summon.gateId = baseEntity.entityData.gateId;
            unit.InitAttr("base_move_speed", GetInt("moveSpeed"));
            unit.InitAttr("add_move_speed", 0);
            // Create runs before AddAtkEntity, so the proxy receives a unit that has already been
            // created.
            unit.Create();
            //这里是真正创建实体
            battleEntityProxy.AddAtkEntity(entityData.id, unit);

            // 播放召唤物技能声音
            int summonAudioId = GetInt("summonAudioId");
            if (summonAudioId != 0 && battlePvpProxy.IsPlaySound(groupIndex, summonAudioId))
            {
                CSSoundManager.Instance.PlaySkill(summonAudioId);
            }
        }

        /// <summary>
        /// Finds a line that already contains the tile. Each route index is mapped to the group's
        /// line with GetChangeLine, and the first line whose GetLineGridIndex for the tile is
        /// non-zero gives the line, route and position. Cooperative battles probe route indices 1
        /// to 9, other battles 1 to 7.
        /// </summary>
        private void InitLine(int grid, int groupIndex, out int lineId, out int routeIndex, out int gridIndex)
        {
            var isDouble = battleProxy.IsCooperate();
            var tempRouteIndex = BattleHelper.GridToTempRouteIndex(grid, isDouble);

            if (isDouble)
            {
                for (int i = 1; i <= 9; i++)
                {
                    lineId = battlePvpProxy.GetChangeLine(groupIndex, i);
                    gridIndex = battleLevelProxy.GetLineGridIndex(lineId, grid);
                    if (gridIndex != 0)
                    {
                        routeIndex = i;
                        return;
                    }
                }

                // When no probed line contains the tile, SetSpecLine sets up a line using the
                // node's baseId and the route index derived from the tile, and the summon starts
                // at grid index 1 on that line.
                lineId = battlePvpProxy.SetSpecLine(groupIndex, grid, GetInt("baseId"), tempRouteIndex, false);
                routeIndex = tempRouteIndex;
                gridIndex = 1;
            }
            else
            {
                for (int i = 1; i <= 7; i++)
                {
                    lineId = battlePvpProxy.GetChangeLine(groupIndex, i);
                    gridIndex = battleLevelProxy.GetLineGridIndex(lineId, grid);
                    if (gridIndex != 0)
                    {
                        routeIndex = i;
                        return;
                    }
                }

                lineId = battlePvpProxy.SetSpecLine(groupIndex, grid, GetInt("baseId"), tempRouteIndex, false);
                routeIndex = tempRouteIndex;
                gridIndex = 1;
            }
        }

        /// <summary>
        /// 固定坐标的设置
        /// </summary>
        private void FixedFormationSetData()
        {
            // Unlike CreateSummon, the range comes from GetEntityAtkDataReaTime, using the boss's
            // current tile and the skill range without the skill id or level. The same tile filter
            // is applied, and tiles keep the order of listenGrids.
            fixedFormationdIndex = 0;
            var input = GetInput();
            var baseEntity = battleEntityProxy.GetEntity(input.relEntityId);
            var groupIndex = baseEntity.entityData.groupIndex;
            var atkData = battleAtkRangeCtrl.GetEntityAtkDataReaTime(baseEntity.curGrid, relRangeParam, null);
            fixedFormationCanSummonGridList = new List<int>();

            foreach (var grid in atkData.listenGrids)
            {
                var hero = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, groupIndex);
                var isRange = true;
                if (battleProxy.IsSingle() || battleProxy.IsPvp())
                {
                    isRange = grid <= 120;
                }
                if ((battleLevelProxy.IsCanWalkGrid(grid, groupIndex) && hero == null) && isRange)
                {
                    fixedFormationCanSummonGridList.Add(grid);
                }
            }
            // The number of tiles found is both the number of summons and the divisor of the buff
            // total. An empty list summons nothing and ends the node on the first tick.
            maxFixedFormationdIndex = fixedFormationCanSummonGridList.Count;
        }

        /// <summary>
        /// The index is advanced before it is read, so the n-th call uses list entry n-1.
        /// </summary>
        private void FixedFormationCreateSummon()
        {
            var input = GetInput();
            var baseEntity = battleEntityProxy.GetEntity(input.relEntityId);
            var groupIndex = baseEntity.entityData.groupIndex;
            if (fixedFormationCanSummonGridList.Count == 0)
            {
                return;
            }
            fixedFormationdIndex += 1;
            var grid2 = fixedFormationCanSummonGridList[fixedFormationdIndex-1];

            var entityData = new BossSummonEntityData();
            entityData.centerGrid = input.centerGrid;
            entityData.entityType = BattleDefine.EntityType.btree;
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.group = baseEntity.entityData.group;
            entityData.groupIndex = groupIndex;
            entityData.relId = input.relEntityId;
            entityData.skill = input.skill;
            entityData.skillId = input.skill.skillId;
            entityData.skillLev = input.skill.skillLev;
            entityData.transInfo = input.transInfo;
            entityData.grid = grid2;
            entityData.attr = EntityData.CreateAtkEntityAttr();
            InitLine(grid2, groupIndex, out var tempLineId, out var tempRouteIndex, out var tempGridIndex);  // 设置线路和格子索引生成的位置
            var unit = new BattleBossSummonEntity(entityData);
            unit.summon = new SummonParamElement();
            unit.nodeParam = param;
            unit.summon.groupIndex = groupIndex;
            unit.summon.lineId = tempLineId;
            unit.summon.tempRouteIndex = tempRouteIndex;
            unit.summon.gridIndex = tempGridIndex;
            unit.summon.gateId = baseEntity.entityData.gateId;

            //添加BUFF 值要根据释放次数而变化
            var summon_add_buff = GetInt("summon_add_buff");
            if (summon_add_buff != 0 && summon_add_buff != 0)
            {
                unit.summon.buffId = summon_add_buff;
                // The buff total comes from the first int list of const entry 5 of CampPveData. It
                // is indexed by the skill's release count plus one, clamped to the last entry.
                var ary_inc_hero_quality = DT.CampPveData.data_const[5].GetArrayArrayInt()[0];
                var i = input.skill.releaseNum + 1;
                // Example with values [30, 60, 90] and 4 tiles: releaseNum 0 gives 30 / 4 = 7 per
                // summon, and releaseNum 5 is clamped to 90, giving 22. The divisor is non-zero
                // here because an empty list has already returned.
                if (i > ary_inc_hero_quality.Count)
                {
                    i = ary_inc_hero_quality.Count;
                }
                //总BUFF值要平均到每一个实体身上
                unit.summon.buffValue = global::IntMath.DivideFloor(ary_inc_hero_quality[i - 1], maxFixedFormationdIndex);
            }

            unit.InitAttr("base_move_speed", GetInt("moveSpeed"));
            unit.InitAttr("add_move_speed", 0);
            unit.Create();
            //这里是真正创建实体
            battleEntityProxy.AddAtkEntity(entityData.id, unit);

            // 播放召唤物技能声音
            int summonAudioId = GetInt("summonAudioId");
            if (summonAudioId != 0 && battlePvpProxy.IsPlaySound(groupIndex, summonAudioId))
            {
                CSSoundManager.Instance.PlaySkill(summonAudioId);
            }
        }
    }
}
