/*
 * Turns the largest orthogonally connected cluster of heroes with the configured hero id into
 * repeated summons of an opposing unit, tracked separately for groups 1 and 2. Hero-change and
 * grid-exchange events that involve that hero id rerun HandleEvent for one group. HandleEvent
 * flood-fills the clusters, picks the largest one, matches its size against the ranges in
 * summonUnits, moves the configured buffs onto it and rewrites that group's element in
 * groupSummon. OnUpdate advances the timer of each element that can summon, plays the entry show
 * shortly before the spawn, and calls CreateUnit to queue the spawn as a frame action. groupSummon
 * is the state shared by the event path and the update path.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class HeroConnectSummonEvent : EventBase
    {
        /// <summary>
        /// Summon state for one group. canSummon gates OnUpdate, and relCD is the time elapsed in
        /// the current cycle, in the units of OnUpdate's delta. index is the matched row of
        /// summonUnits, heroStar is the summed step of the cluster, and heroMax is the cluster
        /// size. firstSummon becomes true after the first activation. targetGrid, x and z are set
        /// in OnAwake. heroShow records whether this cycle's entry show has already played.
        /// </summary>
        private class HeroConnectSummonElement
        {
            public bool canSummon;
            public int relCD;
            public int index;
            public int heroStar;
            public int heroMax;
            public bool firstSummon;
            public int targetGrid;
            public int x;
            public int z;
            public bool heroShow;
            public List<BattleHeroEntity> heroList;
        }

        private Dictionary<int, HeroConnectSummonElement> groupSummon = new Dictionary<int, HeroConnectSummonElement>();
        private int baseId;
        private int gridIndex;
        private List<int> buffs;
        /// <summary>
        /// Rows read from config. HandleEvent reads [0] and [1] as inclusive bounds on cluster
        /// size, and OnUpdate passes [3] as the base id of the summoned unit.
        /// </summary>
        private List<List<int>> summonUnits;

        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
            // Both keys must exist before any event or update arrives, because HandleEvent and
            // OnUpdate index groupSummon[1] and [2] directly without checking.
            groupSummon[1] = new HeroConnectSummonElement();
            groupSummon[2] = new HeroConnectSummonElement();

            baseId = GetInt("英雄ID", 0);
            gridIndex = GetInt("格子索引", 0);
            buffs = GetIntList("BUFFID");
            if (battleProxy.IsCooperate() || battleProxy.IsSingleMode())
            {
                summonUnits = GetInt2DList("召唤pve单位");
            }
            else
            {
                summonUnits = GetInt2DList("召唤pvp单位");
            }

            // With gridIndex 0, targetGrid, x and z stay 0 for both groups.
            if (gridIndex > 0)
            {
                for (int i = 1; i <= 2; i++)
                {
                    var data = groupSummon[i];
                    int group = 0;
                    // Only the out value is used here, as the line to look up. Cooperative and
                    // single modes shift it by 2, as CreateUnit does with its lineId.
                    battlePvpCtrl.GetFinalGroupAndLine(i, out group);
                    if (battleProxy.IsCooperate() || battleProxy.IsSingleMode())
                    {
                        group += 2;
                    }
                    RouteElement line = battleLevelProxy.GetLine(group);
                    int grid1 = battleLevelProxy.GetLineGridByIndex(line, gridIndex);
                    int grid2 = battleLevelProxy.GetLineGridByIndex(line, gridIndex + 1);
                    // The spawn point is derived from the grid at gridIndex on the line and the
                    // grid after it. targetGrid keeps the first of the two.
                    VInt3 pos = BattleUtils.GetGridPosByOffset(grid1, grid2, 0, BattleDefine.GridOffsetDir.none, grid1, battleProxy.battleType);
                    data.targetGrid = grid1;
                    data.x = pos.x;
                    data.z = pos.z;
                }
            }

            var param = new BattleEventParam
            {
                callParam = OnHeroChangeEvent
            };
            AddEvent(BattleDefine.Event.battle_hero_change, param);

            param = new BattleEventParam
            {
                callParam = OnExchangeGridEvent
            };
            AddEvent(BattleDefine.Event.exchange_grid, param);
        }

        /// <summary>
        /// Reruns the cluster scan when either side of the swap carries this hero id. Otherwise it
        /// returns 1.
        /// </summary>
        private long OnExchangeGridEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventExchangeGridCallParam)_param;
            if ((param.lastBaseId != 0 && baseId == param.lastBaseId) ||
                (param.selectBaseId != 0 && baseId == param.selectBaseId))
            {
                return HandleEvent(param.groupIndex);
            }
            return 1;
        }

        /// <summary>
        /// Returns 0 for heroes with any other base id.
        /// </summary>
        private long OnHeroChangeEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventHeroChangeCallParam)_param;
            if (baseId != param.baseId)
            {
                return 0;
            }

            return HandleEvent(param.groupIndex);
        }

        //连接相同的英雄
        private int HandleEvent(int groupIndex)
        {
            var dicGridHeroEntity = new Dictionary<int, BattleHeroEntity>();
            // summonEntitys collects every matching hero in the group, not only the chosen
            // cluster. This lets RemoveBuff strip buffs from heroes that have dropped out of the
            // cluster. It is released on both return paths.
            var summonEntitys = FindHeroEntityPool.Get();

            List<BattleHeroEntity> heroEntitys = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, heroEntitys);
            foreach (var entity in heroEntitys)
            {
                if (entity.entityData.baseId == baseId)
                {
                    // Keyed by grid, so each grid maps to one hero. A later hero on the same grid
                    // replaces the earlier one in the map, but both remain in summonEntitys.
                    dicGridHeroEntity[entity.curGrid] = entity;
                    summonEntitys.Add(entity);
                }
            }
            FindHeroEntityPool.Release(heroEntitys);

            var dicIterateGrid = new HashSet<int>();
            var connectLoop = new List<HeroConnectResult>();
            {
                foreach (var pair in dicGridHeroEntity)
                {
                    var headGrid = pair.Key;
                    var linkEntity = pair.Value;
                    var GatherHeroEntitys = new List<BattleHeroEntity>();
                    // A head grid already reached by an earlier flood fill is skipped here. Its
                    // neighbours are all visited, so ConnectLoop adds nothing and the list stays
                    // empty, which avoids a duplicate cluster.
                    if (!dicIterateGrid.Contains(headGrid))
                    {
                        dicIterateGrid.Add(headGrid);
                        GatherHeroEntitys.Add(linkEntity);
                    }
                    ConnectLoop(headGrid, dicIterateGrid, dicGridHeroEntity, GatherHeroEntitys);
                    if (GatherHeroEntitys.Count > 0)
                    {
                        // Descending id order makes firstId the largest entity id in the cluster.
                        GatherHeroEntitys.Sort( new HeroConnectComparer());
                        connectLoop.Add(new HeroConnectResult
                        {
                            firstId = GatherHeroEntitys[0].entityData.id,
                            list = GatherHeroEntitys
                        });
                    }
                }
            }

            if (connectLoop.Count > 0)
            {
                // GetMaxConnectLoop replaces its pick only on a strictly larger count. After this
                // descending firstId sort, a tie goes to the cluster holding the highest id.
                // Example: two clusters of size 3 led by ids 7 and 9 give the cluster led by 9.
                connectLoop.Sort(new HeroConnectResultComparer());
                var result = GetMaxConnectLoop(connectLoop);
                int realCount = result.list.Count;
                //卡段
                int index = -1;
                int starCount = 0;
                // The first row whose range contains the size wins. Example: rows [3,4,..] and
                // [5,9,..] with a cluster of 5 give index 1, and starCount becomes the sum of the
                // five heroes' step values.
                for(int i = 0; i < summonUnits.Count; ++i)
                {
                    var summonUnit = summonUnits[i];
                    if (realCount >= summonUnit[0] && realCount <= summonUnit[1])
                    {
                        index = i;
                        foreach (var sentity in result.list)
                        {
                            starCount += sentity.GetEntityData().step;
                        }
                        break;
                    }
                }
                
                // The largest cluster fits no range. Summoning stops and the buffs come off, but
                // heroMax still records the size.
                if (index == -1)
                {
                    RemoveBuff(summonEntitys);
                    groupSummon[groupIndex].canSummon = false;
                    groupSummon[groupIndex].relCD = 0;
                    groupSummon[groupIndex].index = 0;
                    groupSummon[groupIndex].heroStar = 0;
                    groupSummon[groupIndex].heroMax = realCount;
                    groupSummon[groupIndex].heroList = null;
                    FindHeroEntityPool.Release(summonEntitys);
                    return 1;
                }
                //召唤中...
                if (groupSummon[groupIndex].canSummon == false)
                {
                    AddBuff(result.list);
                    groupSummon[groupIndex].canSummon = true;
                    groupSummon[groupIndex].relCD = 0;//避免瞬间一起
                    groupSummon[groupIndex].index = index;
                    groupSummon[groupIndex].heroStar = starCount;
                    groupSummon[groupIndex].heroMax = realCount;
                    groupSummon[groupIndex].heroList = result.list;
                    if (groupSummon[groupIndex].firstSummon == false)
                    {
                        // Only the first activation is shortened. With an interval of 5000 and a
                        // show time of 1000, relCD starts at 4000. The show plays on the next
                        // update and the unit spawns once 1000 more has accumulated.
                        groupSummon[groupIndex].relCD = GetInt("召唤间隔", 0);
                        if (GetInt("出场时间", 0) != 0)
                        {
                            groupSummon[groupIndex].relCD = groupSummon[groupIndex].relCD - GetInt("出场时间", 0);
                        }
                        groupSummon[groupIndex].firstSummon = true;
                    }
                }
                else
                {
                    // Already summoning. relCD is left unchanged so the running timer carries
                    // over. Buffs are flagged off all matching heroes before new ones are created
                    // on the current cluster.
                    RemoveBuff(summonEntitys);
                    AddBuff(result.list);
                    groupSummon[groupIndex].index = index;
                    groupSummon[groupIndex].heroStar = starCount;
                    groupSummon[groupIndex].heroMax = realCount;
                    groupSummon[groupIndex].heroList = result.list;
                }
            }
            else
            {
                // No hero of this id is left in the group, so everything is reset and heroMax
                // becomes 0.
                RemoveBuff(summonEntitys);
                groupSummon[groupIndex].canSummon = false;
                groupSummon[groupIndex].relCD = 0;
                groupSummon[groupIndex].index = 0;
                groupSummon[groupIndex].heroStar = 0;
                groupSummon[groupIndex].heroMax = 0;
                groupSummon[groupIndex].heroList = null;
            }
            FindHeroEntityPool.Release(summonEntitys);
            return 1;
        }

        private class HeroConnectResult
        {
            public int firstId;
            public List<BattleHeroEntity> list;
        }

        /// <summary>
        /// Expects a non-empty list, which HandleEvent guarantees by checking the count before
        /// calling. Index 0 is returned if every list were empty.
        /// </summary>
        private HeroConnectResult GetMaxConnectLoop(List<HeroConnectResult> result)
        {
            int maxCount = 0;
            int maxIndex = 0;
            int cur = 0;
            for (int i = 0; i < result.Count; ++i)
            {
                cur = result[i].list.Count;
                if (cur > maxCount)
                {
                    maxCount = cur;
                    maxIndex = i;
                }
            }
            return result[maxIndex];
        }

        /// <summary>
        /// Orders entities by descending entityData.id.
        /// </summary>
        class HeroConnectComparer : IComparer<BattleBaseEntity>
        {
            public int Compare(BattleBaseEntity x1, BattleBaseEntity x2)
            {
                if (x1.entityData.id < x2.entityData.id)
                    return 1;
                else if ((x1.entityData.id > x2.entityData.id))
                    return -1;
                return 0;
            }
        }

        /// <summary>
        /// Orders cluster results by descending firstId.
        /// </summary>
        class HeroConnectResultComparer : IComparer<HeroConnectResult>
        {
            public int Compare(HeroConnectResult x1, HeroConnectResult x2)
            {
                if (x1.firstId < x2.firstId)
                    return 1;
                else if ((x1.firstId > x2.firstId))
                    return -1;
                return 0;
            }
        }


        // 宫格的上下左右 大于2就是连接 连接的状态下面是相同友军单位
        private void ConnectLoop(int headGrid, HashSet<int> dicGrid, Dictionary<int, BattleHeroEntity> dicHero, List<BattleHeroEntity> list)
        {
            int[][] heads = new int[4][]
            {
                new int[]{1,0},
                new int[]{-1,0},
                new int[]{0,1},
                new int[]{0,-1}
            };

            foreach (var grid in BattleUtils.GetRangeGrids( headGrid, heads))
            {
                if (!dicGrid.Contains(grid) && dicHero.ContainsKey(grid))
                {
                    dicGrid.Add(grid);
                    list.Add(dicHero[grid]);

                    ConnectLoop(grid, dicGrid, dicHero, list);
                }
            }
        }

        /// <summary>
        /// Each active group accumulates delta into relCD. The entry show fires once per cycle at
        /// interval minus show time, and the spawn fires at the full interval. After a spawn, relCD
        /// and heroShow reset for the next cycle.
        /// </summary>
        protected override void OnUpdate(int delta)
        {
            for (int i = 1; i <= 2; i++)
            {
                var data = groupSummon[i];
                if (data.canSummon)
                {
                    data.relCD = data.relCD + delta;
                    int showTime = GetInt("出场时间", 0);
                    int showEffect = GetInt("出场特效", 0);
                    int relCD = GetInt("召唤间隔", 0);

                    // Skipped when the show time is 0. Example: with an interval of 5000 and a
                    // show time of 1000, the show fires once relCD reaches 4000.
                    if (showTime != 0 && data.heroShow == false && data.relCD >= (relCD - showTime))
                    {
                        PlaySummonAnim(data.targetGrid, data.heroList);
                        // Only effect values 3, 4 and 5 play a map effect. Any other value plays
                        // just the buff-based animation.
                        if (showEffect == 3)
                        {
                            MapEffect.Instance.ShowMonsterEnterEffect3(data.targetGrid, data.x, data.z);
                        }
                        else if(showEffect == 4)
                        {
                            MapEffect.Instance.ShowMonsterEnterEffect4(data.targetGrid, data.x, data.z);
                        }
                        else if(showEffect == 5)
                        {
                            MapEffect.Instance.ShowMonsterEnterEffect5(data.targetGrid, data.x, data.z);
                        }
                        data.heroShow = true;
                    }
                    

                    if (data.relCD >= relCD)
                    {
                        // The count is the cluster size, the step is the summed star value, and
                        // the matched row index is passed as monsterSkillLev.
                        var summon = summonUnits[data.index];
                        CreateUnit(i, gridIndex, data.heroMax, summon[3], data.heroStar, data.index);
                        data.heroShow = false;
                        data.relCD = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when "表现Buff" is 0 or no cluster is stored. Otherwise each matching valid
        /// hero gets placeGird set to the target grid before the show buff is created on it.
        /// </summary>
        private void PlaySummonAnim(int grid, List<BattleHeroEntity> heroList)
        {
            int buff = GetInt("表现Buff", 0);
            if (buff == 0 || heroList == null)
            {
                return;
            }
            foreach (var entity in heroList)
            {
                if (entity.entityData.baseId == GetInt("英雄ID", 0) &&
                battleChessProxy.IsVaildHero(entity.entityData.id))
                {
                    entity.GetEntityData().placeGird = grid;
                    BuffBase.Create(buff, entity, null, false);
                }
            }
        }

        /// <summary>
        /// The baseId parameter is the unit to spawn from summonUnits. The hero's id is read again
        /// from config as heroBaseId. relatedMoveSpeedFactor stays 0.
        /// </summary>
        private void CreateUnit(int groupIndex, int gridIndex, int num, int baseId, int step, int monsterSkillLev)
        {
            int groupIndex2 = 0;
            int lineId = 0;
            // The return value becomes the action's group index, and the out value becomes the
            // line. The line is shifted by 2 in cooperative and single modes.
            groupIndex2 = battlePvpCtrl.GetFinalGroupAndLine(groupIndex, out lineId);
            int round = battlePvpProxy.round;
            int gateId = battlePvpProxy.curGateId;
            int relatedLevFactor = 0; int relatedLevFixValue = 0;
            int relatedMoveSpeedFactor = 0;
            int relatedLevAtkFactor = 0; int relatedLevAtkFixValue = 0;
            if (battleProxy.IsCooperate() || battleProxy.IsSingleMode())
            {
                lineId = lineId + 2;
            }
            // The summon config is keyed by unit id and summed star step. When no entry exists,
            // all four factors stay 0.
            var config = battleConfigProxy.GetBattleData_data_get_summon(Define.ConfigKey(baseId, step));
            if(config != null)
            {
                bool isPvp = battleProxy.IsPvp();
                relatedLevFactor = isPvp ? config.pvp_factor : config.pve_factor;
                relatedLevFixValue = isPvp ? config.pvp_fix_value : config.pve_fix_value;
                relatedLevAtkFactor = isPvp ? config.pvp_atk_factor : config.pve_atk_factor;
                relatedLevAtkFixValue = isPvp ? config.pvp_atk_fix_value : config.pve_atk_fix_value;
            }
            var heroBaseId = GetInt("英雄ID", 0);
            // The own role's attributes are used when the group is the local player's, and the pvp
            // proxy's copy otherwise. Only spec_attr entries with the fixAdd way add to attrValue.
            var attr = battlePvpProxy.IsMe(groupIndex) ? battleProxy.GetRoleAttrByBaseId(heroBaseId) : battlePvpProxy.GetRoleAttrByBaseId(heroBaseId);
            var attrValue = 0;

            if (attr != null)
            {
                foreach (var data in attr.baseData.spec_attr)
                {
                    if (data.way == (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.fixAdd)
                        attrValue += data.value;
                }
            }

            var modifyRelatedLevFactor = GetInt("个数加成", 0);
            if (modifyRelatedLevFactor != 0)
            {
                // Example: a "个数加成" of 10, an attrValue of 5, 4 heroes and a config factor of 100
                // give (10+5)*4+100 = 160.
                relatedLevFactor = (modifyRelatedLevFactor + attrValue) * num + relatedLevFactor;
            }

            // The first hero of this id found in the group becomes the parent of the spawned unit.
            // It stays 0 when none remains.
            int heroEntityId = 0;
            var entitys = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, entitys);
            foreach (var cell in entitys)
            {
                if (cell.entityData.baseId == heroBaseId)
                {
                    heroEntityId = cell.entityData.id;
                    break;
                }
            }
            FindHeroEntityPool.Release(entitys);

            CreateOppositeUnitFrameAction action = new CreateOppositeUnitFrameAction
            {
                round = round,
                gateId = gateId,
                baseId = baseId,
                lineId = lineId,
                groupIndex = groupIndex2,
                gridIndex = gridIndex,
                hasTransmitEffect = false,
                parentEntityId = heroEntityId,
                relatedLevFactor = relatedLevFactor,
                relatedLevFixValue = relatedLevFixValue,
                step = step,
                relatedMoveSpeedFactor = relatedMoveSpeedFactor,
                monsterSkillLev = monsterSkillLev,
                relatedLevAtkFactor = relatedLevAtkFactor,
                relatedLevAtkFixValue = relatedLevAtkFixValue
            };
            battleFrameActionCtrl.AddCreateOppositeUnit(action);
        }

        private void AddBuff(List<BattleHeroEntity> entitys)
        {
            foreach (var entity in entitys)
            {
                foreach (var buff in buffs)
                {
                    BuffBase.Create(buff, entity, null, false);
                }
            }
        }

        /// <summary>
        /// SetRemove only flags a buff for removal, so the buff may still be found on the entity
        /// until it is actually removed.
        /// </summary>
        private void RemoveBuff(List<BattleHeroEntity> entitys)
        {
            foreach (var entity in entitys)
            {
                foreach (var buff in buffs)
                {
                    var buffbase = entity.GetBuffById(buff);
                    if (buffbase != null)
                    {
                        buffbase.SetRemove(true);
                    }
                }
            }
        }
    }
}
