/*
 * Behaviour-tree action node that spawns BattleSummonHeroActionEntity units for the caster named
 * by the tree input's relEntityId. It offers four placement modes, chosen by the summonType
 * parameter read in OnAwake. OnUpdate dispatches to the matching method. Each method resolves the
 * summoner, picks aim positions or grids, fills a SummonHeroUnitEntityData with the caster's
 * group, skill and transform, then creates the entity and registers it with battleEntityProxy. The
 * two crystal golem paths record every grid they use through battleDataProxy.SetCrystalGolem, and
 * their grid filters read that record back through ExistCrystalGolem, so later casts avoid those
 * grids.
 */
using static Game.Bussiness.BattleDefine;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class ActionSummonHeroUnit : BNodeAction
    {
        /// <summary>
        /// Placement mode, cast from the integer node parameter summonType. It is defense (0) until
        /// OnAwake has run, and a value outside the enum makes OnUpdate summon nothing.
        /// </summary>
        private SummonType summonType;

        /// <summary>
        /// Only defers to the base reload. summonType is not re-read here, so a changed parameter
        /// takes effect only on the next OnAwake.
        /// </summary>
        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        /// <summary>
        /// Integer values match the summonType node parameter. wooden_pile covers both crystal
        /// golem variants, which are told apart by skill id in OnUpdate.
        /// </summary>
        private enum SummonType
        {
            defense = 0, // 召唤护卫
            flyBullet = 1, // 飞弹召唤法角色
            kingMount = 2, // 召唤王座
            wooden_pile = 3,// 木桩召唤
        }

        public override void OnAwake()
        {
            summonType = (SummonType)GetInt("summonType");
        }

        /// <summary>
        /// Runs the selected summon once and reports success whether or not any unit was created.
        /// This includes a missing summoner and the case where no grid qualifies.
        /// </summary>
        protected override BNodeState OnUpdate(int delta)
        {

            if (summonType == SummonType.defense)
            {
                SummonDefenseAction();
            }
            else if (summonType == SummonType.flyBullet)
            {
                SummonFlyBulletAction();
            }
            else if (summonType == SummonType.kingMount)
            {
                SummonKingMount();
            }
            else if (summonType == SummonType.wooden_pile)
            {
                // Skill id 50313 takes the small golem path; any other skill in this mode takes
                // the larger golem path.
                if (GetInput().skill.skillId == 50313)
                {
                    SummonSmallCrystalGolem();
                } 
                else
                {
                    SummonCrystalGolem();
                }
            }
            return BNodeState.success;
        }

        /// <summary>
        /// Spawns one flying unit per cached target, aimed at that target's current position, up to
        /// the skill's target count. A missing summoner or a null targets list ends the method with
        /// nothing spawned. No grid is set here, and the unit is registered with
        /// AddAtkEntityNextFrame rather than the AddAtkEntity used by the other modes.
        /// </summary>
        private void SummonFlyBulletAction()
        {
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            BattleBaseEntity sourceEnt = battleEntityProxy.GetEntity(input.relEntityId); // 召唤者
            if (sourceEnt == null)
            {
                return;
            }
            // Only hero summoners pass their step to the summoned unit; any other summoner type
            // yields step 0.
            bool isHeroSummon = sourceEnt.entityData.entityType == EntityType.hero;
            int sourceGroupIndex = sourceEnt.entityData.groupIndex;
            List<int> targets = GetCacheData<List<int>>("targets");
            int targetNum = input.skill.GetTargetNum();
            if (targets == null)
            {
                return;
            }
            foreach (int tarId in targets)
            {
                // Only targets that still exist use up the budget. With targetNum 2 and targets
                // [a, gone, b, c], units go to a and b, and c is skipped. A target count of 0 or
                // less spawns nothing.
                if (targetNum <= 0)
                {
                    return;
                }
                BattleBaseEntity tarEnt = battleEntityProxy.GetEntity(tarId); // 目标
                if (tarEnt != null)
                {
                    targetNum--;
                    VInt3 tarPos = tarEnt.GetPos();
                    SummonHeroUnitEntityData entityData = new SummonHeroUnitEntityData();
                    entityData.centerGrid = input.centerGrid;
                    entityData.entityType = EntityType.btree;
                    entityData.id = battleEntityProxy.GetEntityUniqueId(sourceGroupIndex);
                    entityData.group = sourceEnt.entityData.group;
                    entityData.groupIndex = sourceGroupIndex;
                    entityData.relId = input.relEntityId;
                    entityData.skill = skill;
                    entityData.skillId = skill.skillId;
                    entityData.skillLev = skill.skillLev;
                    entityData.transInfo = input.transInfo;
                    // Builds the aim point from the target's x, y and z at the moment of the
                    // summon.
                    entityData.targetPos = VInt3.Pop(tarPos.x, tarPos.y, tarPos.z);
                    entityData.step = isHeroSummon ? sourceEnt.entityData.step : 0;
                    entityData.isHeroSummon = isHeroSummon;
                    entityData.attr = new EntityAttrDataInfo();
                    // All summon paths configure the entity the same way before Create and
                    // registration: node parameters, fly mode from flyMode, and the two move speed
                    // attributes.
                    var entity = new BattleSummonHeroActionEntity(entityData);
                    entity.nodeParam = param;
                    entity.curFlyMode = GetInt("flyMode");
                    entity.InitAttr("base_move_speed");
                    entity.InitAttr("add_move_speed");
                    entity.Create();
                    battleEntityProxy.AddAtkEntityNextFrame(entityData.id, entity);
                }
            }
        }

        /// <summary>
        /// Places guard units near the summoner's rampart, or at the cast position when the summon
        /// config has no range. With a range, candidate grids come from FindGridsRampartLatelyDis.
        /// Each chosen grid is then moved as high up its column as a free grid allows.
        /// </summary>
        private void SummonDefenseAction()
        {
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            BattleBaseEntity sourceEnt = battleEntityProxy.GetEntity(input.relEntityId); // 召唤者
            if (sourceEnt == null)
            {
                return;
            }
            bool isHeroSummon = sourceEnt.entityData.entityType == EntityType.hero;
            int sourceGroupIndex = sourceEnt.entityData.groupIndex;
            // Summon config is looked up by the summoner's group, the node's baseId and the
            // summoner's step. Only whether its range is null is used below; the range contents
            // are not read.
            Game.BussinessData.UnitHeroSummonInfo heroSummonInfo = battleConfigProxy.GetUnitHeroSummonData(sourceGroupIndex, GetInt("baseId"), sourceEnt.entityData.step);
            Game.BussinessData.DynamicValueInfo dynamicValue = BattleUtils.GetSummonGeometryRange(battleProxy.battleType, battleProxy.battleSubType, heroSummonInfo).range; // 优先级召唤范围
            int targetNum = input.skill.GetTargetNum();
            // Clamped to at least 1, so a target count of 0 behaves like 1.
            int val = targetNum > 1 ? targetNum : 1;
            List<int> targetGrids = new List<int>();
            if (dynamicValue != null)
            {
                // Grid search distance defaults to 3, and the column scan starts at row 15.
                // Cooperative battles start the scan at row 21 instead.
                int maxLatelyDis = 3;
                int sumMaxRow = 15;
                if (battleProxy.IsCooperate())
                {
                    sumMaxRow = 21;
                    maxLatelyDis = 3;
                }
                // A multi-target skill widens the search distance to its target count; for
                // example, targetNum 4 gives maxLatelyDis 4.
                if (val > 1)
                {
                    maxLatelyDis = val;
                }
                // Whether buff 1220071 is on the summoner is passed to the grid search as its
                // extra flag.
                bool extraEffect = sourceEnt.GetBuffById(1220071) != null; // 额外占格效果
                List<BattleMonsterGridCtrl.GridsRampartLatelyDis> grids = battleMonsterGridCtrl.FindGridsRampartLatelyDis(sourceGroupIndex, maxLatelyDis, extraEffect); // 最近召唤点的格子
                // If no candidate grid is found, no guard is summoned.
                if (grids.Count == 0)
                {
                    return;
                }
                // Multi-target casts use every grid the search returned, so the number of guards
                // follows the grid count rather than targetNum. A single-target cast picks one
                // grid at random.
                if (val > 1)
                {
                    foreach (var item in grids)
                    {
                        targetGrids.Add(item.grid);
                    }
                }
                else
                {
                    int rd = BattleHelper.Random(0, grids.Count - 1);
                    BattleMonsterGridCtrl.GridsRampartLatelyDis grid = grids[rd];
                    targetGrids.Add(grid.grid);
                }
                // A grid counts as empty when it has grid attributes with addType none, is
                // walkable, and holds no scene object, barrier or hero platform for this group.
                System.Func<int, bool> isCalIsEmptyGrid = (int grid) =>
                {
                    GridAttrElement gridAttr = battleLevelProxy.GetGridAttr(grid, sourceGroupIndex); // 原始格子
                    BattleStrategyEntity sceneObj = battleChessProxy.GetSceneObjectStrategyEntityByGrid(grid, sourceGroupIndex);
                    BattleStrategyEntity barrier = battleChessProxy.GetBarrierStrategyEntityByGrid(grid, sourceGroupIndex);
                    BattleStrategyEntity platformEnt = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, sourceGroupIndex);
                    return gridAttr != null && gridAttr.addType == BattleDefine.GridAddType.none && battleLevelProxy.IsCanWalkGrid(grid, sourceGroupIndex) &&
                        (sceneObj == null && barrier == null && platformEnt == null);
                };
                for (int ix = 0; ix < targetGrids.Count; ix++)
                {
                    int grid = targetGrids[ix];
                    ColRow colRow = battleLevelProxy.GetGridColRow(grid);
                    int col = colRow.col;
                    // Scans the chosen grid's column from the top row down to the grid's own row
                    // and takes the first empty grid. For example, outside cooperative mode a grid
                    // in row 5 checks rows 15, 14, … 5. If none is empty, or the grid's row is
                    // already above sumMaxRow, the original grid is kept.
                    for (int removeIndex = colRow.row, row = sumMaxRow; row >= removeIndex; --row)
                    {
                        int temGrid = battleLevelProxy.ColRowToGrid(col, row);
                        if (isCalIsEmptyGrid(temGrid))
                        {
                            targetGrids[ix] = temGrid;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Without a range, a single guard spawns on the grid under the cast position.
                targetGrids.Add(battleLevelProxy.PosToGrid(input.transInfo.posX, input.transInfo.posZ));
            }
            foreach (var grid in targetGrids)
            {
                // 召唤单位,无碰撞
                SummonHeroUnitEntityData entityData = new SummonHeroUnitEntityData();
                entityData.centerGrid = input.centerGrid;
                entityData.entityType = EntityType.btree;
                entityData.id = battleEntityProxy.GetEntityUniqueId(sourceGroupIndex);
                entityData.group = sourceEnt.entityData.group;
                entityData.groupIndex = sourceGroupIndex;
                entityData.relId = input.relEntityId;
                entityData.skill = skill;
                entityData.skillId = skill.skillId;
                entityData.skillLev = skill.skillLev;
                entityData.transInfo = input.transInfo;
                entityData.grid = grid;
                entityData.step = isHeroSummon ? sourceEnt.entityData.step : 0;
                entityData.isHeroSummon = isHeroSummon;
                entityData.attr = new EntityAttrDataInfo();
                BattleSummonHeroActionEntity entity = new BattleSummonHeroActionEntity(entityData);
                entity.nodeParam = param;
                entity.curFlyMode = GetInt("flyMode");
                entity.InitAttr("base_move_speed");
                entity.InitAttr("add_move_speed");
                entity.Create();
                // Registered at once with AddAtkEntity, unlike the flying units.
                battleEntityProxy.AddAtkEntity(entityData.id, entity);
            }

        }

        /// <summary>
        /// Spawns a single throne unit on the grid under the cast position. The unit is given step
        /// 0 and isHeroSummon false, even when a hero casts it.
        /// </summary>
        private void SummonKingMount()
        {
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            BattleBaseEntity sourceEnt = battleEntityProxy.GetEntity(input.relEntityId); // 召唤者
            if (sourceEnt == null)
            {
                return;
            }
            int sourceGroupIndex = sourceEnt.entityData.groupIndex;
            List<int> targetGrids = new List<int>();
            int exitGrid = battleLevelProxy.PosToGrid(input.transInfo.posX, input.transInfo.posZ); // 王座出生点
            targetGrids.Add(exitGrid);
            // The list holds only that one grid, so the loop body runs once.
            foreach (var grid in targetGrids)
            {
                // 召唤单位,无碰撞
                SummonHeroUnitEntityData entityData = new SummonHeroUnitEntityData();
                entityData.centerGrid = input.centerGrid;
                entityData.entityType = EntityType.btree;
                entityData.id = battleEntityProxy.GetEntityUniqueId(sourceGroupIndex);
                entityData.group = sourceEnt.entityData.group;
                entityData.groupIndex = sourceGroupIndex;
                entityData.relId = input.relEntityId;
                entityData.skill = skill;
                entityData.skillId = skill.skillId;
                entityData.skillLev = skill.skillLev;
                entityData.transInfo = input.transInfo;
                entityData.grid = grid;
                entityData.step = 0;
                entityData.isHeroSummon = false;
                entityData.attr = new EntityAttrDataInfo();
                BattleSummonHeroActionEntity entity = new BattleSummonHeroActionEntity(entityData);
                entity.nodeParam = param;
                entity.curFlyMode = GetInt("flyMode");
                entity.InitAttr("base_move_speed");
                entity.InitAttr("add_move_speed");
                entity.Create();
                battleEntityProxy.AddAtkEntity(entityData.id, entity);
            }
        }

        // 召唤小水晶
        private void SummonSmallCrystalGolem()
        {
            // Spawns up to targetNum golems on grids in the summon range around the input's
            // centerGrid. Grids that already list an entity are preferred, and each golem gets
            // bonus hp and attack scaled from the summoner.
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            BattleBaseEntity sourceEnt = battleEntityProxy.GetEntity(input.relEntityId); // 召唤者
            if (sourceEnt == null)
            {
                return;
            }

            var sourceGroupIndex = sourceEnt.entityData.groupIndex;
            var targetNum = skill.GetTargetNum();
            var summonerHp = sourceEnt.GetTotalAttr(Attr.max_hp);

            var summonerEnt = battleChessProxy.GetRoleStrategyEntity(sourceGroupIndex);
            // If no role entity exists, atk falls back to 0. relId further down falls back to
            // the summoner id in that case.
            var summonerAtk = summonerEnt != null ? summonerEnt.GetTotalAttr(Attr.phy_atk) : 0;

            // Bonus stats are per mille of the source. hp is the summoner's total max_hp times
            // hpFactor / 1000; for example, 20000 max_hp with hpFactor 250 gives 5000. atk scales
            // the role entity's phy_atk the same way with atkFactor.
            var hp = IntMath.Divide(summonerHp * GetInt("hpFactor"), 1000);
            var atk = IntMath.Divide(summonerAtk * GetInt("atkFactor"), 1000);

            var isCop = battleProxy.IsCooperate();
            // Free grid test: the same checks as the guard path, plus no crystal golem already
            // recorded on the grid for this group.
            System.Func<int, bool> isCanHit = (int grid) =>
            {
                GridAttrElement gridAttr = battleLevelProxy.GetGridAttr(grid, sourceGroupIndex); // 原始格子
                BattleStrategyEntity sceneObj = battleChessProxy.GetSceneObjectStrategyEntityByGrid(grid, sourceGroupIndex);
                BattleStrategyEntity barrier = battleChessProxy.GetBarrierStrategyEntityByGrid(grid, sourceGroupIndex);
                BattleStrategyEntity platformEnt = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, sourceGroupIndex);
                var exist = battleDataProxy.ExistCrystalGolem(isCop, sourceGroupIndex, grid);

                return gridAttr != null && !exist && gridAttr.addType == BattleDefine.GridAddType.none && battleLevelProxy.IsCanWalkGrid(grid, sourceGroupIndex) &&
                    (sceneObj == null && barrier == null && platformEnt == null);
            };

            var heroSummonInfo = battleConfigProxy.GetUnitHeroSummonData(sourceGroupIndex, GetInt("baseId"), sourceEnt.entityData.step);
            var geometryEntitySkill = BattleUtils.GetSummonGeometryRange(battleProxy.battleType, battleProxy.battleSubType, heroSummonInfo);
            var sourceGrid = input.centerGrid;
            // Candidate grids come from the summon range applied around the input's centerGrid.
            List<int> targetGrids = BattleUtils.GetRangeGrids(sourceGrid, geometryEntitySkill.range.ToArrayArrayInt());  // 最近召唤点的格子
            var existById = new HashSet<int>();
            var aryTable = battleLevelProxy.GetAllGridAttr(sourceGroupIndex);
            List<int> exits = new List<int>();
            // First pass keeps grids whose attribute entry lists at least one entity and that hold
            // no golem yet. isCanHit is not applied to these grids.
            foreach (var grid in targetGrids)
            {
                if (aryTable.TryGetValue(grid, out var element))
                {
                    if (element.entitys.Count > 0)
                    {
                        if (!battleDataProxy.ExistCrystalGolem(isCop, sourceGroupIndex, grid))
                        {
                            existById.Add(grid);
                            exits.Add(grid);
                        }
                    }
                }
            }

            // The second pass runs only when the first pass found fewer than targetNum grids. It
            // then adds every remaining grid that passes isCanHit, not just enough to cover the
            // shortfall.
            var more = targetNum - exits.Count;
            if (more > 0)
            {
                foreach (var grid in targetGrids)
                {
                    if (!existById.Contains(grid))
                    {
                        if (isCanHit(grid))
                        {
                            exits.Add(grid);
                            existById.Add(grid);
                        }
                    }
                }
            }

            // Shuffling mixes both passes, so once the second pass has run the occupied grids are
            // no longer favoured. With targetNum 3, two occupied grids and four free ones, any
            // three of the six may be picked.
            BattleHelper.Shuffle(exits);

            // Spawns at most targetNum golems, and fewer when the pool is smaller.
            for (int i = 0; i < targetNum; i++)
            {
                if (i >= exits.Count)
                {
                    break;
                }
                var grid = exits[i];
                SummonHeroUnitEntityData entityData = new SummonHeroUnitEntityData();
                entityData.centerGrid = sourceGrid;
                entityData.entityType = EntityType.btree;
                entityData.id = battleEntityProxy.GetEntityUniqueId(sourceGroupIndex);
                entityData.group = sourceEnt.entityData.group;
                entityData.groupIndex = sourceGroupIndex;
                // The golem is tied to the group's role entity when one exists; otherwise it is
                // tied to the caster.
                entityData.relId = summonerEnt != null ? summonerEnt.entityData.id : input.relEntityId;
                entityData.skill = skill;
                entityData.skillId = skill.skillId;
                entityData.skillLev = skill.skillLev;
                entityData.transInfo = input.transInfo;
                entityData.grid = grid;
                entityData.step = 0;
                entityData.isHeroSummon = false;
                entityData.isWoodenPile = true;
                entityData.addCrystalGolemHp = hp;
                entityData.addCrystalGolemAtk = atk;
                entityData.attr = new EntityAttrDataInfo();
                BattleSummonHeroActionEntity entity = new BattleSummonHeroActionEntity(entityData);
                entity.nodeParam = param;
                entity.curFlyMode = GetInt("flyMode");
                entity.InitAttr("base_move_speed");
                entity.InitAttr("add_move_speed");
                entity.Create();
                // Records the grid so ExistCrystalGolem excludes it on later casts.
                battleDataProxy.SetCrystalGolem(sourceGroupIndex, grid);
                battleEntityProxy.AddAtkEntity(entityData.id, entity);
            }
        }

        // 召唤水晶魔像
        private void SummonCrystalGolem()
        {
            // First sets the life time of this group's existing hero summons with baseId 97008 to
            // 0. It then spawns up to targetNum golems on grids listed directly in a config range.
            // The search range replaces the summon range when the first rampart distance entry
            // exceeds 5. Each listed grid is mirrored for group 2 in cooperative battles, then
            // moved down its column by HandleGrid until a free grid is found.
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            BattleBaseEntity sourceEnt = battleEntityProxy.GetEntity(input.relEntityId); // 召唤者
            if (sourceEnt == null)
            {
                return;
            }
            var sourceGroupIndex = sourceEnt.entityData.groupIndex;

            // Pooled list filled by the proxy and returned to the pool after the loop; it must not
            // be used after Release.
            var heros = FindNpcEntityPool.Get();
            battleEntityProxy.GetHeroSummonListByGroupIndex(sourceGroupIndex, heros);
            foreach (var hero in heros)
            {
                if (hero.entityData.baseId == 97008)
                {
                    hero.SetLifeTime(0);
                }
            }
            FindNpcEntityPool.Release(heros);

            var targetNum = skill.GetTargetNum();
            var sourceInfo = sourceEnt.entityData;

            var heroSummonInfo = battleConfigProxy.GetUnitHeroSummonData(sourceGroupIndex, GetInt("baseId"), sourceEnt.entityData.step);
            var latelyList = battleMonsterGridCtrl.FindGridsRampartLatelyDis(sourceGroupIndex, 1, false);

            // less5 stays true when the rampart search returns nothing, which keeps the summon
            // range. Otherwise it holds when the first entry's distance is at most 5.
            var less5 = true;
            if (latelyList.Count > 0)
            {
                less5 = latelyList[0].dis <= 5;
            }

            var dynamicValue = BattleUtils.GetSummonGeometryRange(battleProxy.battleType, battleProxy.battleSubType, heroSummonInfo).range;

            if (!less5)
            {
                // The search range is used only if it exists and lists at least one grid.
                var searchRangeInfo = BattleUtils.GetSearchGeometryRange(battleProxy.battleType, battleProxy.battleSubType, heroSummonInfo);
                if (searchRangeInfo.range != null && searchRangeInfo.range.GetArrayInt().Count > 0)
                {
                    dynamicValue = searchRangeInfo.range;
                }
            }
            var isCop = battleProxy.IsCooperate();
            System.Func<int, bool> isCanHit = (int grid) =>
            {
                GridAttrElement gridAttr = battleLevelProxy.GetGridAttr(grid, sourceGroupIndex); // 原始格子
                BattleStrategyEntity sceneObj = battleChessProxy.GetSceneObjectStrategyEntityByGrid(grid, sourceGroupIndex);
                BattleStrategyEntity barrier = battleChessProxy.GetBarrierStrategyEntityByGrid(grid, sourceGroupIndex);
                BattleStrategyEntity platformEnt = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, sourceGroupIndex);
                var exist = battleDataProxy.ExistCrystalGolem(isCop, sourceGroupIndex, grid);

                return gridAttr != null && !exist && gridAttr.addType == BattleDefine.GridAddType.none && battleLevelProxy.IsCanWalkGrid(grid, sourceGroupIndex) &&
                    (sceneObj == null && barrier == null && platformEnt == null);
            };

            var summonerEnt = battleChessProxy.GetRoleStrategyEntity(sourceGroupIndex);
            // Unlike the small golem, hp scales from the group's initial max life in
            // battlePvpProxy rather than the summoner's max_hp. Both variants use hpFactor / 1000.
            var summonerHp = battlePvpProxy.GetInitMaxLife(sourceGroupIndex);
            var atk = IntMath.Divide((summonerEnt != null ? summonerEnt.GetTotalAttr(Attr.phy_atk) : 0) * GetInt("atkFactor"), 1000);
            var hp = IntMath.Divide(summonerHp * GetInt("hpFactor"), 1000);

            // Range values are read as grid ids and tried in config order, with no shuffle, up to
            // targetNum.
            List<int> grids = dynamicValue.GetArrayInt();

            for (int i = 0; i < targetNum; i++)
            {
                if (i >= grids.Count)
                {
                    break;
                }
                var grid = grids[i];

                // In cooperative battles, group 2 mirrors the column as 14 - col and keeps the
                // row; for example, column 3 becomes 11.
                if (isCop && sourceGroupIndex == 2)
                {
                    var colRow = battleLevelProxy.GetGridColRow(grid);
                    grid = battleLevelProxy.ColRowToGrid(14 - colRow.col, colRow.row);
                }

                // A result of 0 means no free grid was found. That slot is skipped but still
                // counts toward targetNum, and no further list entry is tried in its place.
                grid = HandleGrid(grid, isCanHit, 1);
                if (grid != 0)
                {
                    SummonHeroUnitEntityData entityData = new SummonHeroUnitEntityData();
                    entityData.centerGrid = input.centerGrid;
                    entityData.entityType = EntityType.btree;
                    entityData.id = battleEntityProxy.GetEntityUniqueId(sourceGroupIndex);
                    entityData.group = sourceEnt.entityData.group;
                    entityData.groupIndex = sourceGroupIndex;
                    entityData.relId = input.relEntityId;
                    entityData.skill = skill;
                    entityData.skillId = skill.skillId;
                    entityData.skillLev = skill.skillLev;
                    entityData.transInfo = input.transInfo;
                    entityData.grid = grid;
                    entityData.step = 0;
                    entityData.isHeroSummon = false;
                    entityData.isWoodenPile = true;
                    entityData.addCrystalGolemHp = hp;
                    entityData.addCrystalGolemAtk = atk;
                    entityData.attr = new EntityAttrDataInfo();
                    BattleSummonHeroActionEntity entity = new BattleSummonHeroActionEntity(entityData);
                    entity.nodeParam = param;
                    entity.curFlyMode = GetInt("flyMode");
                    entity.InitAttr("base_move_speed");
                    entity.InitAttr("add_move_speed");
                    entity.Create();
                    battleDataProxy.SetCrystalGolem(sourceGroupIndex, grid);
                    battleEntityProxy.AddAtkEntity(entityData.id, entity);
                }
            }
        }

        /// <summary>
        /// Returns the first grid that passes isCanHit among the given grid and up to six rows
        /// below it in the same column. It returns 0 if none passes or a grid of 0 is reached.
        /// Callers start count at 1, so counts 1 to 7 are checked: a blocked grid in row 10 tries
        /// rows 10 down to 4.
        /// </summary>
        private int HandleGrid(int grid, System.Func<int, bool> isCanHit, int count)
        {
            if (count >= 8)
            {
                return 0;
            }
            if (grid == 0)
            {
                return 0;
            }
            if (isCanHit(grid))
            {
                return grid;
            }
            var colRow = battleLevelProxy.GetGridColRow(grid);
            // Steps one row down; the recursion ends at the count limit or at a grid of 0.
            var newGrid = battleLevelProxy.ColRowToGrid(colRow.col, colRow.row - 1);
            return HandleGrid(newGrid, isCanHit, count + 1);
        }
    }
}
