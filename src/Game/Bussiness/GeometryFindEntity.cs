/*
 * Picks battle target entity ids for a finding entity. GetEntityByRange gathers candidates for the
 * requested target type from the proxies and grid controller cached by Initialize. It then drops
 * entities that fail selectability, range or hit-volume and target-filter checks, sorts the rest,
 * and appends up to targetNum ids to the caller's list. IsInRange and InRangeEntity test a point
 * against the shape described by a RangeInfo, with GetPosByOffset pushing the shape's centre along
 * the facing direction. CheckEntityVolume tests that shape against a boss, elite or hero-summon
 * hit box. Initialize must run before any search, because the search reads the static proxy fields
 * it fills.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class GeometryFindEntity
    {
        /// <summary>
        /// Private so the class is only used through its static members.
        /// </summary>
        private GeometryFindEntity()
        {
        }

        /// <summary>
        /// 初始代理变量
        /// </summary>
        public static void Initialize()
        {
            // Each reference is fetched only while its field is still null, so repeated calls keep
            // the first instances. Until this runs the fields are null, and any search that
            // touches them throws NullReferenceException.
            if (battleProxy == null)
                battleProxy = Facade.GetProxy<BattleProxy>();
            if (battleEntityProxy == null)
                battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            if (battleChessProxy == null)
                battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            if (battleConfigProxy == null)
                battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            if (battlePvpProxy == null)
                battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            if (battleMonsterGridCtrl == null)
                battleMonsterGridCtrl = Facade.GetCtrl<BattleMonsterGridCtrl>();
            if (battleLevelProxy == null)
                battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
        }

        public static void ResetData()
        {
           
        }

        /// <summary>
        /// Allocates a new result list and fills it through the overload below. Call that overload
        /// directly to reuse a caller-owned list.
        /// </summary>
        public static List<int> GetEntityByRange(FindEntityParam findParam,
            RangeInfo rangeParam,
            FindEntityDefine.OperateType operateType)
        {
            var rangeEntitys = new List<int>();
            GetEntityByRange(findParam, rangeParam, operateType, rangeEntitys);
            return rangeEntitys;
        }

        /// <summary>
        ///     1.查找符合范围内的对象
        ///     检查用的坐标统一使用目标自身的格子
        /// </summary>
        public static void GetEntityByRange(FindEntityParam findParam,
            RangeInfo rangeParam,
            FindEntityDefine.OperateType operateType,
            List<int> rangeEntitys)
        {
           
            // The operation is written onto findParam before GetEntity is called, so every later
            // helper that receives findParam sees the operation of this search.
            findParam.operateType = operateType;
            IEntityAble commonEntity = findParam.GetEntity();
            
            // With no target type the finder targets itself. Its own id is appended and the method
            // returns before any pooled list is borrowed.
            if (findParam.targetType == BattleDefine.TargetType.none)
            {
                rangeEntitys.Add(commonEntity.GetEntityId());
                return;
            }

            // A missing or none range falls back to a circle of radius 3000 centred on the
            // transInfo position, the same default InRangeEntity uses. A new RangeInfo is built
            // rather than editing the caller's object, so the caller's data stays untouched.
            if (rangeParam == null || rangeParam.type == RangeDefine.RangeType.none)
            {
                rangeParam = new RangeInfo();
                rangeParam.type = RangeDefine.RangeType.circle;
                rangeParam.radius = 3000;
                rangeParam.outRadius = 0;
            }

            BattleDefine.TargetType targetType = findParam.targetType;
            int skillId = findParam.skillId;
            int skillLev = findParam.skillLev;
            int groupIndex = commonEntity.GetGroupIndex();
            bool isHero = commonEntity.IsHero();
            // isBoss, together with isAttackRampartRare below, turns off the rampart-first rules
            // in the rampart, hero_platform and hero_rampart branches.
            bool isBoss = FindEntityUtils.IsBoss(commonEntity);

           
            // Overwritten on every call, so the flag is true only while searching for top_enemy.
            findParam.isFindTop = targetType == BattleDefine.TargetType.top_enemy;

         

            // Candidate list borrowed from FindEntityPool. Each early return from here on releases
            // it, and the normal path releases it once the filtering loop is done.
            List<BattleBaseEntity> aryEntityList = FindEntityPool.Get();
            // isRangeCheckEntitys is cleared only by the enemy branch, whose candidates come from
            // the grid controller, which receives rangeParam itself. isSortEntitys is cleared for
            // spec_find_monster and target_lately_dis, so the candidate order they produce is
            // kept.
            bool isRangeCheckEntitys = true;
            bool isSortEntitys = true;
            bool isFindHero = false;
            bool isFindRampartFirst = false;
         
            // Skills listed in dicOnlyAttackRampartSkillId narrow a rampart search to a single
            // entity in the finder's grid column, and they are exempt from sneer redirection.
            bool isOnlyAttackRampart = dicOnlyAttackRampartSkillId.Contains(skillId);
         
            bool isCooperative = battleProxy.IsCooperate();
            
            bool isGoldDungeon = battleProxy.IsSingleGoldDungeon();
            bool isWeekChallenge = battleProxy.IsSingleWeekChallenge();
            bool isChristmasChallenge = battleProxy.IsSingleChristmasChallenge();  

            int targetGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
            
            var isAttackRampartRare = false;
            // A monster whose real_all_resist total is at least 1000 is treated like a boss and
            // skips the rampart-first rules. The cast assumes monsters are BattleNpcEntity
            // instances.
            if (commonEntity.IsMonster())
                isAttackRampartRare =
                    ((BattleNpcEntity) commonEntity).GetTotalAttr(BattleDefine.Attr.real_all_resist, 0, 0) >= 1000;
            // Rampart search. Intercepting monsters first see their group's hero_summon units,
            // plus the opposite group's when the battle is cooperative. Then real rampart strategy
            // entities are added from the same groups.
            if (targetType == BattleDefine.TargetType.rampart)
            {
                if (FindEntityUtils.IsCanInterceptMonster(commonEntity, skillId))
                {
                    foreach (var item in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon,
                        groupIndex).Items())
                        aryEntityList.Add(item.Value);

                    if (isCooperative)
                        foreach (var item in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon,
                            targetGroupIndex).Items())
                            aryEntityList.Add(item.Value);
                }
                
                 battleChessProxy.GetRealRampartStrategyEntitys(groupIndex, aryEntityList);

                if (isCooperative) battleChessProxy.GetRealRampartStrategyEntitys(targetGroupIndex, aryEntityList);
               

                // Decides whether flying or ranged monsters should go for summons first. Solo
                // example: with 8 ranged monsters (below 12) and rampartLength 9, the limit of 7
                // fails and mayAttackRampart becomes false. Cooperative example: the limit is 10,
                // but with fewer than 12 monsters in the group it drops to 4 and rampart-first is
                // forced on.
                if (!isBoss && !isAttackRampartRare)
                {
                    isFindRampartFirst = FindEntityUtils.IsFlyMonster((BattleNpcEntity) commonEntity) ||
                                         FindEntityUtils.IsRangedMonster((BattleNpcEntity) commonEntity);
                    var mayAttackRampart = true;
                    if (isCooperative)
                    {
                        var targetRampartLength = ((BattleNpcEntity) commonEntity).rampartLength;
                        mayAttackRampart = targetRampartLength <= 10;
                        if (battleEntityProxy.GetMonsterCountByGroupIndex(groupIndex) < 12)
                        {
                            mayAttackRampart = targetRampartLength <= 4;
                            isFindRampartFirst = true;
                        }
                    }
                    else
                    {
                        if (battlePvpProxy.GetRangedMonsterCount() < 12)
                            mayAttackRampart = ((BattleNpcEntity) commonEntity).rampartLength <= 7;
                    }

                    // A monster ranged attack may always attack ramparts, whatever the length
                    // limits above decided.
                    if (findParam.isMonsterRangeAttack && !mayAttackRampart) mayAttackRampart = true;
                    // && binds tighter than ||, so skill 810034 adds summons even when the
                    // rampart-first test fails. This still happens only inside the non-boss,
                    // non-rare block.
                    if (isFindRampartFirst && mayAttackRampart || skillId == 810034)
                    {
                        foreach (var item in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon,
                            groupIndex).Items())
                            aryEntityList.Add(item.Value);

                        if (isCooperative)
                            foreach (var item in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon,
                                targetGroupIndex).Items())
                                aryEntityList.Add(item.Value);
                    }
                }

                // Keeps only the first candidate that shares the finder's grid column. The loop
                // breaks right after Clear and Add, so the enumerator is never advanced over the
                // changed list. If no candidate shares the column, the list is left as it was.
                if (isOnlyAttackRampart && commonEntity != null)
                {
                    var col = battleLevelProxy.GetGridCol(commonEntity.curGrid);
                    foreach (var battleBaseEntity in aryEntityList)
                    {
                        if (battleLevelProxy.GetGridCol(battleBaseEntity.curGrid) == col)
                        {
                            aryEntityList.Clear();
                            aryEntityList.Add(battleBaseEntity);
                            break;
                        }
                    }
                }
            }
            else if (targetType == BattleDefine.TargetType.hero_summon)
            {
                foreach (var item in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, groupIndex)
                    .Items())
                    aryEntityList.Add(item.Value);

                if (isCooperative)
                    foreach (var item in battleEntityProxy
                        .GetEntitySubList(BattleDefine.EntityType.hero_summon, targetGroupIndex).Items())
                        aryEntityList.Add(item.Value);
            }
            else if (targetType == BattleDefine.TargetType.enemy ||
                     targetType == BattleDefine.TargetType.enemy_floor ||
                     targetType == BattleDefine.TargetType.top_enemy)
            {
                // Enemy searches enable the elite and boss supplement that runs after the
                // filtering loop.
                isFindHero = true;

                // Under standard_random, a mage sets isSelectMaxGrid with a 40 percent chance and
                // a warlock with a 50 percent chance, except the warlock whose baseId is 30038.
                // isSelectMaxGrid also disables the elite/boss rule further down.
                var skillPriority = findParam.targetPriorityType == BattleDefine.TargetPriorityType.standard_random;
                if (skillPriority && commonEntity.IsMage()) findParam.isSelectMaxGrid = BattleHelper.ProbPctValue(40);
                if (skillPriority && commonEntity.IsWarlock() && commonEntity.GetBaseId() != 30038)
                    findParam.isSelectMaxGrid = BattleHelper.ProbPctValue(50);

                // Summon priority ends the search at once. A single id is drawn at random from
                // SummonPriority's result, regardless of targetNum, and no filtering or sorting
                // runs on it.
                if (findParam.isSummonPriority == 1)
                {
                    var sumEntitys =
                        battleMonsterGridCtrl.SummonPriority(groupIndex, targetGroupIndex, findParam, rangeParam);
                    if (sumEntitys.Count > 0)
                    {
                        var index = BattleHelper.Random(0, sumEntitys.Count - 1);
                        rangeEntitys.Add(sumEntitys[index]);
                        FindEntityPool.Release(aryEntityList);
                        return;
                    }
                }

                // The elite/boss lock is skipped in gold dungeon and Christmas challenge battles,
                // and for skills with no base config.
                var skillData = battleConfigProxy.Get_SkillData_data_skill_base(skillId);
                if (!isGoldDungeon && !isChristmasChallenge && skillData != null)
                {
                    // The rule applies only when the skill config's is_elite_boss is nonzero and
                    // the search does not opt out of elite and boss priority or select the max
                    // grid. It also needs either the search to ask for elite and boss priority or
                    // the skill's extra_param to carry the first key checked here.
                    var findEliteAndBossRule = !findParam.noPriorityEliteAndBoss &&
                                               !findParam.isSelectMaxGrid &&
                                               (findParam.priorityEliteAndBoss ||
                                                skillData.extra_param.ContainsKey("重复锁精英")) &&
                                               skillData.is_elite_boss != 0;
                    // When the second extra_param key is present, its integer value is passed to
                    // ProbPctValue as a percent. For example, a value of 30 keeps the rule on that
                    // call only when the roll passes.
                    if (findEliteAndBossRule && skillData.extra_param.ContainsKey("锁精英BOSS概率"))
                        findEliteAndBossRule = BattleHelper.ProbPctValue(
                            ConfigUtils.GetParamInt(skillData.extra_param, "锁精英BOSS概率", 0));

                    if (findEliteAndBossRule)
                    {
                        // is_elite_boss is cast straight to FindEliteAndBossRule, so the config
                        // value must match that enum.
                        battleMonsterGridCtrl.FirstFindEliteAndBoss(groupIndex,
                            findParam,
                            rangeParam,
                            (FindEntityDefine.FindEliteAndBossRule) skillData.is_elite_boss,
                            rangeEntitys);
                        // Any id written by FirstFindEliteAndBoss becomes the whole result.
                        // Nothing else is added or filtered.
                        if (rangeEntitys.Count > 0)
                        {
                            FindEntityPool.Release(aryEntityList);
                            return;
                        }
                    }
                }

                // selectMaxCount is the count handed to the grid controller. It is targetNum by
                // default, 0 for the listed random, hp and distance priorities, and 10 for
                // hp_height, because that assignment follows the one that set 0.
                var priorityType = findParam.targetPriorityType;
                var selectMaxCount = findParam.targetNum;
                if (priorityType == BattleDefine.TargetPriorityType.random ||
                    priorityType == BattleDefine.TargetPriorityType.not_slow_down ||
                    priorityType == BattleDefine.TargetPriorityType.not_sign ||
                    priorityType == BattleDefine.TargetPriorityType.hp_height ||
                    priorityType == BattleDefine.TargetPriorityType.hp_low ||
                    priorityType == BattleDefine.TargetPriorityType.self_lately_dis ||
                    priorityType == BattleDefine.TargetPriorityType.random_max_interval)
                {
                    selectMaxCount = 0;
                }
                if (priorityType == BattleDefine.TargetPriorityType.hp_height)
                {
                    selectMaxCount = 10;
                }

                if (priorityType == BattleDefine.TargetPriorityType.spec_find_monster)
                {
                    // spec_find_monster fills the pooled list in place. Its order is kept because
                    // sorting is turned off.
                    battleMonsterGridCtrl.HeroSpecFindMonster(groupIndex, selectMaxCount, findParam, rangeParam,
                        aryEntityList);
                    
                    isSortEntitys = false;
                }
                else
                {
                    // GetMonsterList returns the list to use, which may differ from the one passed
                    // in, so the variable is reassigned. With target_lately_dis its order is kept
                    // and no sort runs.
                    aryEntityList = battleMonsterGridCtrl.GetMonsterList(groupIndex, selectMaxCount, findParam,
                        rangeParam,
                        aryEntityList);
                    
                    
                    isSortEntitys = priorityType != BattleDefine.TargetPriorityType.target_lately_dis;
                }

                // Enemy candidates skip the per-entity range test in the filtering loop.
                isRangeCheckEntitys = false;
            }
            else if (targetType == BattleDefine.TargetType.hero_platform)
            {
                // Hero platform search. Own-group ramparts come first. Own summons are added for a
                // gold-dungeon car head or carriage, or for skills 820052 and 820062. The opposite
                // group's ramparts are added in cooperative mode, then every opened hero platform
                // strategy of the finder's group.
                battleChessProxy.GetRealRampartStrategyEntitys(groupIndex, aryEntityList);

                if (isGoldDungeon && (FindEntityUtils.IsCarHead(commonEntity) || FindEntityUtils.IsCarriage(commonEntity)) || findParam.skillId == 820052 || findParam.skillId == 820062)
                    foreach (var item in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon,
                        groupIndex).Items())
                        aryEntityList.Add(item.Value);

                if (isCooperative) battleChessProxy.GetRealRampartStrategyEntitys(targetGroupIndex, aryEntityList);

                // dicOpenedHeroPlatformStrategy is indexed by group index, so it must hold an
                // entry for groupIndex.
                foreach (var item in
                    battleChessProxy.dicOpenedHeroPlatformStrategy[groupIndex].Items())
                {
                    var strategyEntity = item.Value;
                    aryEntityList.Add(strategyEntity);
                }

                // Flying or ranged monsters that are neither bosses nor resistant also get the own
                // group's summons as candidates, and they can lock one of them in the filtering
                // loop.
                if (!isBoss && !isAttackRampartRare)
                {
                    isFindRampartFirst = FindEntityUtils.IsFlyMonster((BattleNpcEntity) commonEntity) ||
                                         FindEntityUtils.IsRangedMonster((BattleNpcEntity) commonEntity);
                    if (isFindRampartFirst)
                        foreach (var item in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon,
                            groupIndex).Items())
                            aryEntityList.Add(item.Value);
                }
            }
            else if (targetType == BattleDefine.TargetType.opposite_strategy)
            {
                // Strategy entities of the opposite group.
                battleEntityProxy.GetRoleStrategyListByGroupIndex(
                    battleEntityProxy.GetOppositeGroupIndex(groupIndex), aryEntityList);
            }
            else if (targetType == BattleDefine.TargetType.my_strategy)
            {
                // Strategy entities of the finder's own group.
                battleEntityProxy.GetRoleStrategyListByGroupIndex(groupIndex, aryEntityList);
            }
            else if (targetType == BattleDefine.TargetType.friend)
            {
                // Friend search for heroes. HeroFindHeroes receives the finder's id, and in
                // cooperative mode a support hero also searches the other group, unless it is
                // casting one of the ignoreSupport skills.
                if (commonEntity.GetEntityType() == BattleDefine.EntityType.hero)
                {
                    // On the first search of skill 40301, the entity recorded as the group's angel
                    // possession target is returned alone whenever it still exists. No
                    // selectability or range check runs on it.
                    if (findParam.skillId == 40301 && findParam.isSkillFirstFind)
                    {
                        var lastAngelId = battlePvpProxy.GetAngelPossessId(groupIndex);
                        var lastAngelEntity = battleEntityProxy.GetEntity(lastAngelId);
                        if (lastAngelEntity != null)
                        {
                            FindEntityPool.Release(aryEntityList);
                            rangeEntitys.Clear();
                            rangeEntitys.Add(lastAngelId);
                            return;
                        }
                    }

                    battleMonsterGridCtrl.HeroFindHeroes(groupIndex, findParam, rangeParam,
                        aryEntityList,
                        commonEntity.GetEntityId());

                    var ignoreSupport =
                        findParam.skillId == 12702 ||
                        findParam.skillId == 12706;
                    if (isCooperative)
                        if (commonEntity.IsSupport() && !ignoreSupport)
                            battleMonsterGridCtrl.HeroFindHeroes(targetGroupIndex, findParam, rangeParam,
                                aryEntityList,
                                commonEntity.GetEntityId());

                    // The replacement lists from SortMulCondRand and SupportFindFriend take the
                    // place of aryEntityList, and that replacement is what gets released after the
                    // loop.
                    if (ignoreSupport)
                        aryEntityList = SortMulCondRand(aryEntityList, findParam);
                    else if (commonEntity.IsSupport()) aryEntityList = SupportFindFriend(aryEntityList, findParam);
                }
                else if (commonEntity.GetEntityType() == BattleDefine.EntityType.monster)
                {
                    // A monster searching for friends takes its own group's monsters from the grid
                    // controller with a count of 0.
                    aryEntityList = battleMonsterGridCtrl.GetMonsterList(groupIndex, 0, findParam,
                        rangeParam,
                        aryEntityList);
                }
                else
                {
                    // Any other finder takes its group's heroes, passing its own id to
                    // GetHeroListByGroupIndex.
                    battleEntityProxy.GetHeroListByGroupIndex(groupIndex, aryEntityList, commonEntity.GetEntityId());
                }
            }
            else if (targetType == BattleDefine.TargetType.friend_in_self)
            {
                // Same as the friend search, but 0 is passed where the friend branch passes the
                // finder's id. The cooperative second search still passes the id.
                battleMonsterGridCtrl.HeroFindHeroes(groupIndex, findParam, rangeParam,
                    aryEntityList, 0);
                if (isCooperative)
                    if (commonEntity.IsSupport())
                        battleMonsterGridCtrl.HeroFindHeroes(targetGroupIndex, findParam, rangeParam,
                            aryEntityList,
                            commonEntity.GetEntityId());

                if (commonEntity.IsSupport()) aryEntityList = SupportFindFriend(aryEntityList, findParam);
            }
            else if (targetType == BattleDefine.TargetType.my_similar)
            {
                // In this branch the conditional resolves to groupIndex. Candidates share the
                // finder's entity type and baseId.
                var newGroupIndex =
                    targetType == BattleDefine.TargetType.my_similar ? groupIndex : targetGroupIndex;
                var baseId = commonEntity.GetBaseId();
                battleEntityProxy.GetEntityListByGroupIndex(
                    commonEntity.GetEntityType(),
                    newGroupIndex,
                    aryEntityList, 0,
                    BattleDefine.EntityGroup.ignore,
                    0,
                    false,
                    baseId);
            }
            else if (targetType == BattleDefine.TargetType.opposite_similar)
            {
                // Here targetType is opposite_similar, so the conditional resolves to
                // targetGroupIndex and the same-baseId search runs on the opposite group.
                var newGroupIndex =
                    targetType == BattleDefine.TargetType.my_similar ? groupIndex : targetGroupIndex;
                var baseId = commonEntity.GetBaseId();
                battleEntityProxy.GetEntityListByGroupIndex(
                    commonEntity.GetEntityType(),
                    newGroupIndex,
                    aryEntityList, 0,
                    BattleDefine.EntityGroup.ignore,
                    0,
                    false,
                    baseId);
            }
            else if (targetType == BattleDefine.TargetType.all_hero)
            {
                // A monster, or an entity with ShockWaveAtkEntityData, that has a range other than
                // full lets MonsterFindHeroes write ids straight into rangeEntitys. The filtering,
                // sorting and targetNum cap below are all skipped. Otherwise heroes of both groups
                // become candidates.
                var isFull = rangeParam.type == RangeDefine.RangeType.full;
                if (commonEntity.GetEntityType() == BattleDefine.EntityType.monster
                    || commonEntity.GetBaseEntityData() is ShockWaveAtkEntityData)
                {
                    if (!isFull)
                    {
                        FindEntityPool.Release(aryEntityList);
                        battleMonsterGridCtrl.MonsterFindHeroes(rangeEntitys, groupIndex, findParam.centerGrid,
                            findParam.targetNum,
                            operateType, findParam,
                            rangeParam);
                        return;
                    }
                }

                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, aryEntityList);
                battleEntityProxy.GetHeroListByGroupIndex(
                    battleEntityProxy.GetOppositeGroupIndex(groupIndex),
                    aryEntityList);
            }
            else if (targetType == BattleDefine.TargetType.self_hero)
            {
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, aryEntityList);
            }
            else if (targetType == BattleDefine.TargetType.output_hero)
            {
                // Only heroes whose configured career is archer, mage, warrior or warlock are
                // kept. The temporary list is a plain allocation, not a pooled one.
                var hpHeroList = new List<BattleHeroEntity>();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, hpHeroList);
                foreach (var hero in hpHeroList)
                {
                    var career = (HeroEnum.Career) hero.GetConfigData().career;
                    if (career == HeroEnum.Career.archer || career == HeroEnum.Career.mage ||
                        career == HeroEnum.Career.warrior ||
                        career == HeroEnum.Career.warlock)
                    {
                        aryEntityList.Add(hero);
                    }
                }
            }
            else if (targetType == BattleDefine.TargetType.all_monster)
            {
                // Unlike the monster friend search, this passes targetNum as the count to the grid
                // controller.
                aryEntityList = battleMonsterGridCtrl.GetMonsterList(groupIndex, findParam.targetNum, findParam,
                    rangeParam,
                    aryEntityList);
            }
            else if (targetType == BattleDefine.TargetType.enemy_unit)
            {
               
                if (commonEntity.GetEntityType() == BattleDefine.EntityType.monster)
                {
                    if (rangeParam.type != RangeDefine.RangeType.none)
                    {
                       
                        // A monster's hero search writes ids directly into rangeEntitys, for the
                        // second group too in cooperative mode, and returns without the later
                        // filtering.
                        battleMonsterGridCtrl.MonsterFindHeroes(rangeEntitys,
                            groupIndex,
                            findParam.centerGrid,
                            findParam.targetNum,
                            operateType, findParam,
                            rangeParam);
                        if (isCooperative)
                        {
                            battleMonsterGridCtrl.MonsterFindHeroes(rangeEntitys,
                                targetGroupIndex,
                                findParam.centerGrid,
                                findParam.targetNum,
                                operateType, findParam,
                                rangeParam);
                        }
                        FindEntityPool.Release(aryEntityList);
                        return;
                    }

                    battleEntityProxy.GetHeroListByGroupIndex(groupIndex, aryEntityList);
                    if (isCooperative) battleEntityProxy.GetHeroListByGroupIndex(targetGroupIndex, aryEntityList);
                }
                else
                {
                   
                        // A non-monster finder takes every hero of the opposite group.
                        battleEntityProxy.GetHeroListByGroupIndex(
                            battleEntityProxy.GetOppositeGroupIndex(groupIndex),
                            aryEntityList);
                   
                }
            }
            else if (targetType == BattleDefine.TargetType.hero_rampart)
            {
                if (rangeParam.type != RangeDefine.RangeType.none)
                {
                    var heroIds = new List<int>();
                    // Ids found by MonsterFindHeroes are collected in a local list and turned back
                    // into entities, so they go through the same filtering as the ramparts added
                    // below.
                    battleMonsterGridCtrl.MonsterFindHeroes(heroIds,
                        groupIndex,
                        findParam.centerGrid,
                        findParam.targetNum,
                        operateType,
                        findParam,
                        rangeParam,
                        true);
                    if (isCooperative)
                        battleMonsterGridCtrl.MonsterFindHeroes(heroIds,
                            targetGroupIndex,
                            findParam.centerGrid,
                            findParam.targetNum,
                            operateType,
                            findParam,
                            rangeParam,
                            true);

                    foreach (var heroId in heroIds)
                    {
                        var heroEntity = battleEntityProxy.GetEntity(heroId);
                        aryEntityList.Add(heroEntity);
                    }
                }
                else
                {
                    battleEntityProxy.GetHeroListByGroupIndex(groupIndex, aryEntityList);
                    if (isCooperative) battleEntityProxy.GetHeroListByGroupIndex(targetGroupIndex, aryEntityList);
                }

               
                battleChessProxy.GetRealRampartStrategyEntitys(groupIndex, aryEntityList);
               

                if (isCooperative) battleChessProxy.GetRealRampartStrategyEntitys(targetGroupIndex, aryEntityList);
               

                // Same rampart-first rules as the rampart branch, with one difference: in solo
                // battles a skill-tree finder is never held to the length limit of 7.
                if (!isBoss && !isAttackRampartRare)
                {
                    isFindRampartFirst = FindEntityUtils.IsFlyMonster((BattleBaseEntity) commonEntity) ||
                                         FindEntityUtils.IsRangedMonster((BattleBaseEntity) commonEntity);
                    var mayAttackRampart = true;
                    if (isCooperative)
                    {
                        var targetRampartLength = commonEntity.rampartLength;
                        mayAttackRampart = targetRampartLength <= 10;
                        if (battleEntityProxy.GetMonsterCountByGroupIndex(groupIndex) < 12)
                        {
                            mayAttackRampart = targetRampartLength <= 4;
                            isFindRampartFirst = true;
                        }
                    }
                    else
                    {
                        if (!commonEntity.IsSkillTree() && battlePvpProxy.GetRangedMonsterCount() < 12)
                            mayAttackRampart = commonEntity.rampartLength <= 7;
                    }

                    if (findParam.isMonsterRangeAttack && !mayAttackRampart) mayAttackRampart = true;
                    if (isFindRampartFirst && mayAttackRampart)
                    {
                        foreach (var item in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon,
                            groupIndex).Items())
                            aryEntityList.Add(item.Value);

                        if (isCooperative)
                            foreach (var item in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon,
                                targetGroupIndex).Items())
                                aryEntityList.Add(item.Value);
                    }
                }
            }
            else
            {
                // An unsupported type only logs. The search then continues with an empty candidate
                // list, so only the last attack target can still be returned.
                PrintUtils.LogErrorFormat("此类型[{0}]还没有支持", targetType);
            }

            var targetList = FindEntityPool.Get();
            var lastAtkEntityId = commonEntity.lastAtkEntityId;
            var needCheckLastAtkTarget = false;
            // Quick find puts the last attacked entity first, provided it still exists and can be
            // selected for attack. needCheckLastAtkTarget then keeps it out of the candidate loop
            // and the elite supplement, so it appears only once.
            if (findParam.isQuickFindTarget && lastAtkEntityId != 0)
            {
                var lastAtkEntity = battleEntityProxy.GetEntity(lastAtkEntityId);
                if (lastAtkEntity != null && FindEntityUtils.IsCanSelect(lastAtkEntity,
                    FindEntityDefine.OperateType.atk, false, BattleDefine.AtkType.none))
                {
                    targetList.Add(lastAtkEntity);
                    needCheckLastAtkTarget = true;
                }
            }

            BattleBaseEntity lockEntity = null;
            // The sneer state stores an entity id. When that entity exists, it can be forced to
            // the front of the candidates below, and it blocks rampart locking in the loop.
            var sneerEntityId = commonEntity.GetStateInt(BattleDefine.EntityState.sneer);
            var sneerEntity = battleEntityProxy.GetEntity(sneerEntityId);
            var hasSneerEntitys = sneerEntity != null;
            if (hasSneerEntitys)
            {
                // Redirection happens only for a real skill with id and level set, and not for a
                // resistant monster, an only-rampart skill, skill 60034 or a monster ranged
                // attack. The skill level must also deal damage through dmg_factor or dmg_append,
                // or the search must use monster_atk_priority.
                if (!isAttackRampartRare && skillId != 0 && skillLev != 0 && !isOnlyAttackRampart &&
                    skillId != 60034 && !findParam.isMonsterRangeAttack)
                {
                    var skillLevInfo = battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(skillId,
                        skillLev));
                    if (skillLevInfo != null)
                    {
                        if (skillLevInfo.dmg_factor != 0 ||
                            skillLevInfo.dmg_append != 0 ||
                            findParam.targetPriorityType == BattleDefine.TargetPriorityType.monster_atk_priority)
                        {
                            // With a single target, every other candidate is dropped. Remove then
                            // Insert leaves the sneer entity exactly once at index 0. It still has
                            // to pass the selectability and range checks in the loop.
                            if (findParam.targetNum == 1)
                            {
                                aryEntityList.Clear();
                            }

                            aryEntityList.Remove(sneerEntity);
                            aryEntityList.Insert(0, sneerEntity);
                        }
                    }
                }
            }

            // Records bosses and elites already accepted, so the supplement after the loop does
            // not add them a second time.
            var dicBoss = new Dictionary<int, bool>();
            foreach (var entity in aryEntityList)
            {
                var entityId = entity.entityData.id;
                // The finder is passed to IsCanSelect only on a skill's first search. The excluded
                // id is compared first, so an excluded entity never reaches IsCanSelect.
                var ok = entityId != findParam.excludeEntityId &&
                         FindEntityUtils.IsCanSelect(entity, operateType,
                             findParam.isSkillFirstFind,
                             findParam.atkType,
                             findParam.isSkillFirstFind ? commonEntity : null);
                if (needCheckLastAtkTarget) ok = ok && entityId != lastAtkEntityId; // 检测是不是上次攻击的对象，如果是则不是有效目标了；
                if (ok)
                {
                    var rangeOk = true;
                    // Hero summons are tested by their hit volume against the shape. Other
                    // entities are tested by their position alone.
                    if (isRangeCheckEntitys)
                    {
                        if (entity.entityData.isHeroSummon)
                            rangeOk = CheckEntityVolume(entity, findParam.transInfo, rangeParam);
                        else
                            rangeOk = IsInRange(entity.GetPos(), rangeParam, findParam.transInfo);
                    }

                    // HandleTargetFilter returns true when some filter matches, which means the
                    // entity is rejected.
                    var filterOk = HandleTargetFilter(findParam, entity, commonEntity);

                    if (rangeOk && !filterOk)
                    {
                        targetList.Add(entity);
                        if (FindEntityUtils.IsBossOrElite(entity))
                            dicBoss[entity.entityData.id] = true;

                        // Rampart-first lock. The summon is asked to lock onto the finder. On
                        // success it becomes the only target and the loop stops. On failure it is
                        // removed from the targets again, unless this is a monster ranged attack,
                        // which keeps it and goes on without locking.
                        if (isFindRampartFirst && entity.entityData.isHeroSummon && !hasSneerEntitys)
                        {
                            var lockOk = entity.SetLockSelectAttackEntityId(commonEntity.GetEntityId(), true);
                            if (!findParam.isMonsterRangeAttack)
                            {
                                if (lockOk)
                                {
                                    lockEntity = entity;
                                    break;
                                }

                                targetList.RemoveAt(targetList.Count - 1);
                            }
                        }
                    }
                }
            }

            // The candidate list goes back to the pool here, so the entities below are read only
            // from targetList and packData.
            FindEntityPool.Release(aryEntityList);

            // A successful lock overrides everything gathered before it, including the last attack
            // target.
            if (lockEntity != null)
            {
                targetList.Clear();
                targetList.Add(lockEntity);
            }
            else if (isFindHero)
            {
                
                // Enemy searches also consider up to targetNum elites and bosses from
                // GetEliteAndBossByGroupIndex. Each one must pass the exclude ids, the filters,
                // dicBoss, the last-target check, selectability and CheckEntityVolume. That lets a
                // boss or elite whose hit box overlaps the shape be added even when the grid
                // search left it out.
                var packData = FindNpcEntityPool.Get();
                battleEntityProxy.GetEliteAndBossByGroupIndex(groupIndex, packData, findParam.targetNum);
                foreach (var entityBaseData in packData)
                {
                    var isExcludeEntityId = false;
                    if (findParam.excludeEntityIds != null)
                        foreach (var excludeEntityId in findParam.excludeEntityIds)
                            // 上一次选择的对象
                            if (entityBaseData.entityData.id == excludeEntityId)
                                isExcludeEntityId = true;

                    var filterOk = HandleTargetFilter(findParam, entityBaseData, commonEntity);

                    if (!isExcludeEntityId && !filterOk && !dicBoss.ContainsKey(entityBaseData.entityData.id) &&
                        !(needCheckLastAtkTarget && entityBaseData.entityData.id == lastAtkEntityId))
                    {
                        if (FindEntityUtils.IsCanSelect(entityBaseData, operateType,
                                findParam.isSkillFirstFind,
                                findParam.atkType,
                                findParam.isSkillFirstFind ? commonEntity : null)
                            && CheckEntityVolume(entityBaseData, findParam.transInfo, rangeParam))
                            targetList.Add(entityBaseData);
                    }
                }

                FindNpcEntityPool.Release(packData);
            }

            // Unlike the success path, which appends, an empty result clears whatever the caller's
            // list already held.
            if (targetList.Count == 0)
            {
                FindEntityPool.Release(targetList);
                rangeEntitys.Clear();
                return;
            }

            // 2.按优先级排序
            if (isSortEntitys || rangeParam.type == RangeDefine.RangeType.fixed_grid)
                targetList = FindEntitySort.EntitySort(findParam, targetList);

            // A monster ranged attack keeps only ramparts in one grid column, by default the
            // finder's column. Rows are walked from the end so RemoveAt does not skip entries.
            if (findParam.isMonsterRangeAttack)
            {
                var existCol = battleLevelProxy.GetGridCol(commonEntity.curGrid);
                // For these two skills the column comes from a hero with the highest step.
                // Example: heroes at steps 2, 3 and 3 give maxStep 3 and two tied heroes, one of
                // which is drawn at random. Heroes at step 0 or below are never counted, because
                // maxStep starts at 0.
                if (skillId == 810114 || skillId == 810115)
                {
                    var entityList = new List<BattleBaseEntity>();
                    var maxStep = 0;
                    foreach (var entity in targetList)
                    {
                        if (entity.IsHero())
                        {
                            if (entity.entityData.step > maxStep)
                            {
                                maxStep = entity.entityData.step;
                                entityList.Clear();
                                entityList.Add(entity);
                            }
                            else if (entity.entityData.step == maxStep)
                            {
                                entityList.Add(entity);
                            }
                        }
                    }

                    BattleBaseEntity attackRankEntity = null;
                    if (entityList.Count >= 1)
                    {
                        var index = BattleHelper.Random(0, entityList.Count - 1);
                        attackRankEntity = entityList[index];
                        existCol = battleLevelProxy.GetGridCol(attackRankEntity.curGrid);
                    }

                    for (var i = targetList.Count - 1; i >= 0; i--)
                    {
                        var entity = targetList[i];
                        // Only non-hero real ramparts outside the chosen column are removed, so
                        // heroes stay whatever column they are in.
                        if (!entity.IsHero() && entity.IsRealRampart())
                        {
                            if (existCol != battleLevelProxy.GetGridCol(entity.curGrid))
                            {
                                targetList.RemoveAt(i);
                            }
                        }
                    }
                }
                else
                {
                    for (var i = targetList.Count - 1; i >= 0; i--)
                    {
                        var entity = targetList[i];
                        if (entity.IsRealRampart() && existCol != battleLevelProxy.GetGridCol(entity.curGrid))
                            targetList.RemoveAt(i);
                    }
                }
            }

            // Ids are appended in sorted order, and the loop stops after targetNum of them. A
            // targetNum of 0 means no cap. Example: targetNum 2 with 5 targets adds indexes 0 and
            // 1, then breaks because 1 + 1 >= 2.
            for (var i = 0; i < targetList.Count; i++)
            {
                var entity = targetList[i];
                rangeEntitys.Add(entity.entityData.id);

                if (i + 1 >= findParam.targetNum && findParam.targetNum != 0) break;
            }

            FindEntityPool.Release(targetList);
        }

        /// <summary>
        /// Returns true as soon as any filter in targetFilter matches the entity. A null filter
        /// list rejects nothing.
        /// </summary>
        private static bool HandleTargetFilter(FindEntityParam findParam, BattleBaseEntity entity, IEntityAble findParamEntity)
        {
            bool isF = false;
            if (findParam.targetFilter != null)
            {
                foreach (var filter in findParam.targetFilter)
                {
                    if (FilterEntity.IsFilter(entity, filter, findParamEntity))
                    {
                        isF = true;
                        break;
                    }
                }
            }
            return isF;
        }


        private static int SortMaxHpHeight(BattleBaseEntity a, BattleBaseEntity b)
        {
            return FindEntitySort.ReturnSortResult(FindEntitySort.SortMaxHpHeightAction(a, b), a, b);
        }

        /// <summary>
        /// Scratch vectors shared by IsInRange and InRangeEntity. Each call overwrites them, so
        /// their values are only meaningful inside one call.
        /// </summary>
        private static readonly VInt2 vint21 = new VInt2();
        private static readonly VInt2 vint22 = new VInt2();
        private static readonly VInt2 vint23 = new VInt2();

        /// <summary>
        /// Tests a target's x and z against the range shape. Most shapes are centred on the
        /// transInfo position pushed along the facing direction by rangeParam.offset. Only circle
        /// and aabb honour reverse == 1, which inverts the result. Fixed and full always pass, and
        /// unlisted types return false without logging.
        /// </summary>
        public static bool IsInRange(VInt3 targetPos, RangeInfo rangeParam, SkillRelTransInfo transInfo)
        {
            vint21.Set(targetPos.x, targetPos.z);

            bool inRange = false;
            if (rangeParam.type == RangeDefine.RangeType.full)
            {
                inRange = true;
            }
            else if (rangeParam.type == RangeDefine.RangeType.circle)
            {//圆
                // Sectors, annulus sectors and OBB lines also take the facing direction, set into
                // vint23, as their orientation.
                var posOfset = GetPosByOffset(transInfo.posX, transInfo.posZ, transInfo.dirX, transInfo.dirZ, rangeParam.offset);
                int posX = posOfset.x; int posZ = posOfset.z;
                vint22.Set(posX, posZ);
                inRange = IntMath.PointInCircle(vint21, vint22, rangeParam.radius);
                if (rangeParam.reverse == 1)
                    inRange = !inRange;
            }
            else if (rangeParam.type == RangeDefine.RangeType.annulus)
            {//圆环
                var posOfset = GetPosByOffset(transInfo.posX, transInfo.posZ, transInfo.dirX, transInfo.dirZ, rangeParam.offset);
                int posX = posOfset.x;
                int posZ = posOfset.z;

                vint22.Set(posX, posZ);

                inRange = IntMath.PointInAnnulus(vint21, vint22, rangeParam.radius, rangeParam.inRadius);
            }
            else if (rangeParam.type == RangeDefine.RangeType.sector)
            {//扇形
                var posOfset = GetPosByOffset(transInfo.posX, transInfo.posZ, transInfo.dirX, transInfo.dirZ, rangeParam.offset);
                int posX = posOfset.x;
                int posZ = posOfset.z;

                vint22.Set(posX, posZ);
                vint23.Set(transInfo.dirX, transInfo.dirZ);

                inRange = IntMath.PointInSector(vint21, vint22, vint23, rangeParam.angle, rangeParam.radius);
            }
            else if (rangeParam.type == RangeDefine.RangeType.annulus_sector)
            {//环形扇形
                var posOfset = GetPosByOffset(transInfo.posX, transInfo.posZ, transInfo.dirX, transInfo.dirZ, rangeParam.offset);
                int posX = posOfset.x;
                int posZ = posOfset.z;

                vint22.Set(posX, posZ);
                vint23.Set(transInfo.dirX, transInfo.dirZ);

                inRange = IntMath.PointInAnnulusSector(vint21, vint22, vint23, rangeParam.angle, rangeParam.radius, rangeParam.inRadius);
            }
            else if (rangeParam.type == RangeDefine.RangeType.aabb)
            {//矩形
                var posOfset = GetPosByOffset(transInfo.posX, transInfo.posZ, transInfo.dirX, transInfo.dirZ, rangeParam.offset);
                int posX = posOfset.x;
                int posZ = posOfset.z;

                vint22.Set(posX, posZ);

                inRange = IntMath.PointInAABBRect(vint21, vint22, rangeParam.width, rangeParam.height);
                if (rangeParam.reverse == 1)
                    inRange = !inRange;
            }
            else if (rangeParam.type == RangeDefine.RangeType.obb)
            {//线型
                var posOfset = GetPosByOffset(transInfo.posX, transInfo.posZ, transInfo.dirX, transInfo.dirZ, rangeParam.offset);
                int posX = posOfset.x;
                int posZ = posOfset.z;

                vint22.Set(posX, posZ);
                vint23.Set(transInfo.dirX, transInfo.dirZ);

                inRange = IntMath.PointInOBBRect(vint21, vint22, vint23, rangeParam.width, rangeParam.height);
            }
            else if (rangeParam.type == RangeDefine.RangeType.polygon)
            {
                // Polygons ignore offset. With dir == 1 the polygon is rotated to the facing
                // direction around the transInfo position.
                vint22.Set(transInfo.posX, transInfo.posZ);
                if (rangeParam.dir == 1)
                {
                    vint23.Set(transInfo.dirX, transInfo.dirZ);

                    inRange = IntMath.PointInDirPolygon(vint21, vint22, vint23, rangeParam.pos);
                }
                else
                {
                    // Otherwise the polygon points are read as relative to the transInfo position.
                    // vint23 is filled with the target's position minus that origin, and this
                    // relative point is what gets tested.
                    VInt2.Sub(vint21, vint22, vint23);

                    inRange = IntMath.PointInPolygon(vint23, rangeParam.pos);
                }
            }
            else if (rangeParam.type == RangeDefine.RangeType.Fixed)
            {
                inRange = true;
            }
            return inRange;
        }
        
        /// <summary>
        /// Moves (posX, posZ) by offset along the (dirX, dirZ) direction using integer math. A
        /// negative offset moves backwards. Example: direction (3, 4) with offset 500 gives roughly
        /// (posX + 300, posZ + 400).
        /// </summary>
        public static TinyPos GetPosByOffset(int posX,int posZ,int dirX,int dirZ,int offset) 
        {
            TinyPos retPos = new TinyPos();
            //偏移为0 ,直接返回
            if (offset == 0) 
            {
                retPos.Set(posX, posZ);
                return retPos;
            }
            //方向为（0，0）也直接返回
            tempDir.Set(dirX, 0, dirZ);
            tempDir.Normalize();
            dirX = tempDir.x;
            dirZ = tempDir.z;
            if (dirX == 0 && dirZ == 0) 
            {
                retPos.Set(posX, posZ);
                return retPos;
            }
            // Directions along one axis skip the division below, which would divide by zero when
            // dirX is 0.
            if (dirX == 0) 
            {
                retPos.Set(posX, posZ + (dirZ > 0 ? offset : -offset));
                return retPos;
            }

            if (dirZ == 0) 
            {
                retPos.Set(posX + (dirX > 0 ? offset : -offset), posZ);
                return retPos;
            }

            // 1,4,2,3都适用的公式
            long offsetSqr = offset;
            // Squared tangent scaled by 1000. For direction (3, 4) this is 16 * 1000 / 9, about
            // 1777.
            long tanCSqrTimes1000 = IntMath.Divide((long)dirZ * dirZ * 1000,
                                         (long)dirX * dirX);
            // The x displacement magnitude, |offset| times |dirX| / |dir|. For offset 500:
            // 250,000,000 / 2777 is about 90025, whose square root is about 300.
            int sinAB = IntMath.Sqrt(IntMath.Divide(offsetSqr * offsetSqr * 1000,
                                                 1000 + tanCSqrTimes1000));
            // The z displacement is the x one scaled by |dirZ| / |dirX|, so 300 * 4 / 3 = 400 in
            // the example.
            int cosAB = IntMath.Divide(sinAB * System.Math.Abs(dirZ),
                                      System.Math.Abs(dirX));
            // Both magnitudes are positive at this point. A negative offset flips both, and then
            // each axis takes the sign of its direction component.
            if (offset < 0)
            {
                sinAB = -sinAB;
                cosAB = -cosAB;
            }
            if (dirX < 0)
                sinAB = -sinAB;

            if (dirZ < 0)
                cosAB = -cosAB;
            retPos.Set(posX + sinAB, posZ + cosAB);
            return retPos;

        }
        /// <summary>
        /// 判断某个位置是否在技能命中范围内
        /// </summary>
        /// <param name="targetPos">目标位置</param>
        /// <param name="rangeTransInfo">技能位置信息</param>
        /// <param name="rangeParam">范围信息</param>
        /// <returns>是否在范围内</returns>
        public static bool InRangeEntity(VInt3 targetPos, SkillRelTransInfo rangeTransInfo,RangeInfo rangeParam)
        {
            // Same shape tests as IsInRange, but a missing or none range defaults to a circle of
            // radius 3000. Fixed logs an error and returns false, and unknown types also log.
            if (rangeParam == null || rangeParam.type == RangeDefine.RangeType.none)
            {
                rangeParam = new RangeInfo();
                rangeParam.type = RangeDefine.RangeType.circle;
                rangeParam.radius = 3000;
                rangeParam.outRadius = 0;
            }
            
            vint21.Set(targetPos.x, targetPos.z);
            
            bool inRange = false;
            if (rangeParam.type == RangeDefine.RangeType.full)
            {
                inRange = true;
            }
            else if (rangeParam.type == RangeDefine.RangeType.circle)
            { // 圆
                var posOfset= GetPosByOffset(rangeTransInfo.posX, rangeTransInfo.posZ, rangeTransInfo.dirX, rangeTransInfo.dirZ, rangeParam.offset);
                vint22.Set(posOfset.x, posOfset.z);
                inRange = IntMath.PointInCircle(vint21, vint22, rangeParam.radius);
                if (rangeParam.reverse == 1)
                    inRange = !inRange;
            }
            else if (rangeParam.type == RangeDefine.RangeType.annulus)
            {// 圆环     
                var posOfset = GetPosByOffset(rangeTransInfo.posX, rangeTransInfo.posZ, rangeTransInfo.dirX, rangeTransInfo.dirZ, rangeParam.offset);
                vint22.Set(posOfset.x, posOfset.z);
                inRange = IntMath.PointInAnnulus(vint21, vint22, rangeParam.radius, rangeParam.inRadius);
            }
            else if (rangeParam.type == RangeDefine.RangeType.sector)
            {//扇形
                var posOfset = GetPosByOffset(rangeTransInfo.posX, rangeTransInfo.posZ, rangeTransInfo.dirX, rangeTransInfo.dirZ, rangeParam.offset);
                vint22.Set(posOfset.x,posOfset.z);
                vint23.Set(rangeTransInfo.dirX, rangeTransInfo.dirZ);
                inRange = IntMath.PointInSector(vint21, vint22, vint23, rangeParam.angle, rangeParam.radius);
            }
            else if (rangeParam.type == RangeDefine.RangeType.annulus_sector)
            {//环形扇形
                var posOfset = GetPosByOffset(rangeTransInfo.posX, rangeTransInfo.posZ, rangeTransInfo.dirX, rangeTransInfo.dirZ, rangeParam.offset);
                vint22.Set(posOfset.x, posOfset.z);
                vint23.Set(rangeTransInfo.dirX, rangeTransInfo.dirZ);
                inRange = IntMath.PointInAnnulusSector(vint21, vint22, vint23, rangeParam.angle, rangeParam.radius, rangeParam.inRadius);
            }
            else if (rangeParam.type == RangeDefine.RangeType.aabb)
            {//矩形
                var posOfset = GetPosByOffset(rangeTransInfo.posX, rangeTransInfo.posZ, rangeTransInfo.dirX, rangeTransInfo.dirZ, rangeParam.offset);
                vint22.Set(posOfset.x, posOfset.z);
                inRange = IntMath.PointInAABBRect(vint21, vint22, rangeParam.width, rangeParam.height);
                if (rangeParam.reverse == 1)
                    inRange = !inRange;
            }
            else if (rangeParam.type == RangeDefine.RangeType.obb)
            {//线型
                var posOfset = GetPosByOffset(rangeTransInfo.posX, rangeTransInfo.posZ, rangeTransInfo.dirX, rangeTransInfo.dirZ, rangeParam.offset);
                vint22.Set(posOfset.x,posOfset.z);
                vint23.Set(rangeTransInfo.dirX, rangeTransInfo.dirZ);
                inRange = IntMath.PointInOBBRect(vint21, vint22, vint23, rangeParam.width, rangeParam.height);
            }
            else if (rangeParam.type == RangeDefine.RangeType.polygon)
            {
                vint22.Set(rangeTransInfo.posX, rangeTransInfo.posZ);

                if (rangeParam.dir == 1)
                {
                    vint23.Set(rangeTransInfo.dirX, rangeTransInfo.dirZ);
                    inRange = IntMath.PointInDirPolygon(vint21, vint22, vint23, rangeParam.pos);
                }
                else
                {
                    VInt2.Sub(vint21, vint22, vint23);

                    inRange = IntMath.PointInPolygon(vint23, rangeParam.pos);
                }
            }
            else if (rangeParam.type == RangeDefine.RangeType.Fixed)
            {
                PrintUtils.LogError("Fixed");
            }
            else 
            {
                PrintUtils.LogErrorFormat("未知的范围类型[{0}]", rangeParam.type);
            }
            return inRange;
        }

        /// <summary>
        /// Narrows a support hero's friend list. Ids listed in excludeEntityIds are dropped. Other
        /// support heroes are kept only when a passive range check applies or the skill is 40301.
        /// The input list is released to the pool, so the caller must use the returned list.
        /// </summary>
        private static List<BattleBaseEntity> SupportFindFriend(List<BattleBaseEntity> aryEntityList,
            FindEntityParam findParam)
        {
            var step = findParam.GetCommonEntity().entityData.step;
            var selectMaxNum = findParam.targetNum;
            var isMaxFriend = findParam.skillId == 40301;
            var specSign = findParam.specSign;
            var isCheckPassive = findParam.passiveId != 0 && findParam.passiveRangeStep != 0;
            isCheckPassive = isCheckPassive || isMaxFriend;
            var checkEntityList = FindEntityPool.Get();
            foreach (var entity in aryEntityList)
            {
                var isExcludeEntityId = false;
                if (findParam.excludeEntityIds != null)
                    foreach (var excludeEntityId in findParam.excludeEntityIds)
                        // 上一次选择的对象
                        if (entity.entityData.id == excludeEntityId)
                            isExcludeEntityId = true;

                if (!isExcludeEntityId && (!entity.IsSupport() || isCheckPassive)) checkEntityList.Add(entity);
            }

            FindEntityPool.Release(aryEntityList);

            var checkListCount = checkEntityList.Count;
            // Trimming happens only when there are more candidates than targetNum and either the
            // caster stands beyond step 1 or the skill is 40301. Otherwise every surviving
            // candidate is returned and the final loop caps the count.
            if (selectMaxNum > 0 && checkListCount > selectMaxNum && (step > 1 || isMaxFriend))
            {
                var frontList = FindEntityPool.Get();
                var otherList = new List<BattleBaseEntity>();
                var specList = new List<BattleBaseEntity>();
                // Each entity goes into exactly one list. Skill 40301 supports and holders of the
                // specSign buff go to specList. Same-step heroes, or any hero for skill 40301, go
                // to frontList. The rest go to otherList.
                foreach (var entity in checkEntityList)
                {
                    var isFront = entity.entityData.step == step;
                    var iscontinue = false;
                    if (isMaxFriend && entity.IsSupport() || specSign != 0 && entity.GetBuffById(specSign) != null)
                    {
                        specList.Add(entity);
                        iscontinue = true;
                    }
                
                    if (!iscontinue && (isFront || isMaxFriend))
                    {
                        frontList.Add(entity);
                        iscontinue = true;
                    }

                    if (!iscontinue && !isFront)
                        otherList.Add(entity);
                }

                // 优先满足前排
                if (frontList.Count >= selectMaxNum)
                {
                    FindEntityPool.Release(checkEntityList);
                    return frontList;
                }

                // The shortfall is filled from otherList, then from specList. Example: targetNum 3
                // and 1 front hero give diffCount 2 for FetchDiffRandom to fill from otherList.
                var diffCount = selectMaxNum - frontList.Count;
                FindEntitySort.FetchDiffRandom(otherList, diffCount, frontList);

                if (frontList.Count >= selectMaxNum)
                {
                    FindEntityPool.Release(checkEntityList);
                    return frontList;
                }

                diffCount = selectMaxNum - frontList.Count;
                FindEntitySort.FetchDiffRandom(specList, diffCount, frontList);
                FindEntityPool.Release(checkEntityList);
                return frontList;
            }

            return checkEntityList;
        }
        

        /// <summary>
        /// Splits unfiltered candidates by step relative to the finder: those with a greater step
        /// go to otherList, the rest to frontList. It returns up to targetNum entries drawn by
        /// FetchDiffRandom, from otherList first. Lists of zero or one entry come back unchanged,
        /// without filtering.
        /// </summary>
        public static List<BattleBaseEntity> SortMulCondRand(List<BattleBaseEntity> aryEntityList,
            FindEntityParam findParam)
        {
            if (aryEntityList.Count <= 1) return aryEntityList;

            var step = findParam.GetEntity().GetBaseEntityData().step;
            var selectMaxNum = findParam.targetNum;
            var otherList = new List<BattleBaseEntity>();
            var frontList = new List<BattleBaseEntity>();
            foreach (var entity in aryEntityList)
            {
                var isCheckOk = false;
                // Entities matching any target filter are left out of both lists.
                if (findParam.targetFilter != null)
                {
                    foreach (var filter in findParam.targetFilter)
                    {
                        if (FilterEntity.IsFilter(entity, filter, findParam.GetEntity()))
                        {
                            isCheckOk = true;
                            break;
                        }
                    }
                }

                if (!isCheckOk)
                {
                    if (entity.entityData.step > step)
                        otherList.Add(entity);
                    else
                        frontList.Add(entity);
                }
            }

            // 优先随机后排目标
            var result = new List<BattleBaseEntity>();
            FindEntitySort.FetchDiffRandom(otherList, selectMaxNum, result);

            if (result.Count >= selectMaxNum) return result;

            // Only the shortfall is drawn from frontList. Example: targetNum 3 with 1 back-row
            // entity leaves 2 to draw.
            var diffCount = selectMaxNum - result.Count;
            FindEntitySort.FetchDiffRandom(frontList, diffCount, result);

            return result;
        }

        /// <summary>
        /// Tests the range shape against the hit volume of a boss, elite or hero summon. Bosses use
        /// a 4800 by 5600 box and elites a 2000 by 2000 box, while summons use their configured
        /// be_hit_volume. Every other entity, and a summon without unit config, returns false
        /// before any pooled vector is taken.
        /// </summary>
        public static bool CheckEntityVolume(BattleBaseEntity entity, SkillRelTransInfo transInfo,
            RangeInfo rangeParam)
        {
            var pos = entity.GetPos();
            var posX = transInfo.posX;
            var posZ = transInfo.posZ;
            var dirX = transInfo.dirX;
            var dirZ = transInfo.dirZ;

            var targetType = RangeDefine.RangeType.none;
            var targetWidth = 0;
            var targetHeight = 0;
            var targetRadius = 0;
            var targetOffset = 0;

            if (FindEntityUtils.IsBoss(entity))
            {
                targetType = RangeDefine.RangeType.aabb;
                targetWidth = 4800;
                targetHeight = 5600;
                targetOffset = 2400;
            }
            else if (FindEntityUtils.IsElite(entity))
            {
                targetType = RangeDefine.RangeType.aabb;
                targetWidth = 2000;
                targetHeight = 2000;
                targetOffset = 1000;
            }
            else if (entity.entityData.isHeroSummon)
            {
                var unit = ((BattleNpcEntity) entity).heroSummonUnitConfig;
                if (unit != null)
                {
                    var rangeInfo = unit.be_hit_volume;
                    targetType = rangeInfo.type;
                    targetWidth = rangeInfo.width;
                    targetHeight = rangeInfo.height;;

                    targetRadius = rangeInfo.radius;
                    targetOffset = rangeInfo.offset;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            // These locals shadow the static scratch fields and come from the VInt2 pool. All
            // three are pushed back before the single return below. The hit volume's centre is
            // moved up the z axis by targetOffset.
            var vint21 = VInt2.Pop(posX, posZ);
            var vint22 = VInt2.Pop(pos.x, pos.z + targetOffset);
            var vint23 = VInt2.Pop(dirX, dirZ);

            var isCol = false;
            if (targetType == RangeDefine.RangeType.aabb)
            {
                // A box against a circle uses the caster position without offset. Lines,
                // rectangles and sectors first shift their origin along the facing direction. A
                // none range tests whether the caster position lies inside the box.
                if (rangeParam.type == RangeDefine.RangeType.circle)
                {
                    isCol = IntMath.CircleInAABBRect(vint21, rangeParam.radius, vint22, targetWidth, targetHeight);
                }
                else if (rangeParam.type == RangeDefine.RangeType.obb || rangeParam.type == RangeDefine.RangeType.aabb)
                {
                    var posOfset = GetPosByOffset(posX, posZ, dirX, dirZ, rangeParam.offset);
                      vint21.Set(posOfset.x,posOfset.z);
                    isCol = IntMath.IsOBBIntersectRect(vint21, vint23, rangeParam.width,
                        rangeParam.height, vint22, targetWidth, targetHeight);
                }
                else if (rangeParam.type == RangeDefine.RangeType.sector)
                {
                    var posOfset = GetPosByOffset(posX, posZ, dirX, dirZ, rangeParam.offset);
                    vint21.Set(posOfset.x,posOfset.z);
                    isCol = IntMath.IsSectorIntersectRect(vint21, vint23, rangeParam.radius, rangeParam.angle,
                        vint22, targetWidth, targetHeight);
                }
                else if (rangeParam.type == RangeDefine.RangeType.none)
                {
                    isCol = IntMath.PointInAABBRect(vint21, vint22, targetWidth, targetHeight);
                }
            }
            else if (targetType == RangeDefine.RangeType.circle)
            {
                // A circular summon volume is matched against circle, line, rectangle or sector
                // ranges. Any combination not listed here leaves isCol false.
                if (rangeParam.type == RangeDefine.RangeType.circle)
                {
                    isCol = IntMath.CircleInCircle(vint21, rangeParam.radius, vint22, targetRadius);
                }
                else if (rangeParam.type == RangeDefine.RangeType.obb || rangeParam.type == RangeDefine.RangeType.aabb)
                {
                    var posOfset = GetPosByOffset(posX, posZ, dirX, dirZ, rangeParam.offset);
                    vint21.Set(posOfset.x,posOfset.z);
                    isCol = IntMath.CircleInAABBRect(vint22, targetRadius, vint21, rangeParam.width, rangeParam.height);
                }
                else if (rangeParam.type == RangeDefine.RangeType.sector)
                {
                    var posOfset = GetPosByOffset(posX, posZ, dirX, dirZ, rangeParam.offset);
                    vint21.Set(posOfset.x,posOfset.z);
                    isCol = IntMath.CircleInSector(vint22, targetRadius, vint21, vint23, rangeParam.angle,
                        rangeParam.radius);
                }
            }

            VInt2.Push(vint21);
            VInt2.Push(vint22);
            VInt2.Push(vint23);
            return isCol;
        }

        /// <summary>
        /// Skill ids that limit a rampart search to the finder's column and exempt the search from
        /// sneer redirection.
        /// </summary>
        private static readonly HashSet<int> dicOnlyAttackRampartSkillId = new HashSet<int>
        {
            820081, 820087, 820088,
        };

        /// <summary>
        /// Cached by Initialize, and shared by every static search in this class.
        /// </summary>
        private static BattleProxy battleProxy;
        private static BattleEntityProxy battleEntityProxy;
        private static BattleChessProxy battleChessProxy;
        private static BattleConfigProxy battleConfigProxy;
        private static BattlePvpProxy battlePvpProxy;
        private static BattleMonsterGridCtrl battleMonsterGridCtrl;
        private static BattleLevelProxy battleLevelProxy;
        /// <summary>
        /// Scratch direction used only by GetPosByOffset to normalize the facing vector.
        /// </summary>
        static VInt3 tempDir = new VInt3(0,0,0);
    }
}
