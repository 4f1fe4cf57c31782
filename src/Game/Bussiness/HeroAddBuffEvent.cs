/*
 * Applies the configured buffs to battle heroes by one rule, chosen by the "方式" string that
 * OnAwake reads along with the buff ids, thresholds and filters. OnAwake always subscribes
 * OnHeroChangeEvent to hero step changes. Depending on the rule, it also subscribes to rogue
 * picks, grid openings, gate starts or dragon changes. OnHeroChangeEvent dispatches on the same
 * rule string. It either recounts heroes on the current board or reads counters that other
 * handlers keep in fields, such as hitNum, the per-key pick dictionaries filled by
 * OnUseRogueEvent, and the layer counts set by OnGateStartEvent. Buffs are added with
 * BuffBase.Create, passing counts under keys such as "hitNum" and "addNum", and are taken off by
 * marking existing buffs with SetRemove.
 */
using System.Collections.Generic;
using System;
using Game.Logic;
using Game.BussinessData;


using fin = System.Single;
using Game.Bussiness;

namespace Game.Bussiness
{
    /// <summary>
    /// Each rule creates or removes only the buff ids read from "BUFFID", whether through the
    /// buffIds field or through the local lists the dragon handlers read again from the same key.
    /// </summary>
    public class HeroAddBuffEvent : EventBase
    {
        BattleDefine.HeroDmgType dmgType = BattleDefine.HeroDmgType.none;
        /// <summary>
        /// Shared counter whose meaning depends on way: heroes at or above the star threshold for
        /// "个数", distinct hero ids for "不同英雄个数", whole multiples of step for "总数", matching picks
        /// for "BD个数", and 1 when no grid is free for "没空格子".
        /// </summary>
        int hitNum;
        List<int> buffIds;
        /// <summary>
        /// Star threshold from "星数". For "总数" it is instead the divisor applied to the summed
        /// stars, so the buff level rises by one for every step stars on the board.
        /// </summary>
        int step;
        string way;
        string needGroupIndex;
        bool isShowRogueTips;
        int career;
        /// <summary>
        /// For "职业个数", the count of heroes of career found on the previous call; comparing it with
        /// the new count shows whether needNum was crossed upward or downward.
        /// </summary>
        int careerCount;
        int needNum;
        /// <summary>
        /// Cooperative layers won by group 1 (layerNum) and group 2 (layerPkNum) in
        /// OnGateStartEvent, each capped at layerMax.
        /// </summary>
        int layerNum;
        int layerPkNum;
        int layerMax;
        HashSet<int> dicHeroSign = new HashSet<int>();
        Dictionary<int, int> dicHeroCareerCount = new Dictionary<int, int>();
        Dictionary<int, int> dicHeroDmgTypeCount = new Dictionary<int, int>();
        /// <summary>
        /// Slots keyed 1 to needNum holding the heroes that currently carry the "有数量最高星" buffs; the
        /// map is kept between calls so old holders lose their buffs before the slots are refilled.
        /// </summary>
        FifoMap<int, BattleBaseEntity> maxStars = new FifoMap<int, BattleBaseEntity>();
        Dictionary<int, int> dicCareerBDCount = new Dictionary<int, int>();
        /// <summary>
        /// Keyed by career for "同职业每BD个数" (whole stacks reached) but by hero baseId for
        /// "同英雄或职业BD个数" (picks naming that hero), so the key type depends on the rule.
        /// </summary>
        Dictionary<int, int> dicHitNum = new Dictionary<int, int>();
        /// <summary>
        /// Hero currently holding the "龙魂最多" buffs; maxDragon is the highest dragon count seen, and
        /// it only resets when maxEntity stops being a valid hero.
        /// </summary>
        BattleBaseEntity maxEntity;
        int maxDragon;
        /// <summary>
        /// Read from "BD个数" as the picks per stack for "同职业每BD个数", or from "限制个数" (default 9999) as
        /// the cap for "单个职业个数".
        /// </summary>
        int limitCount;
        /// <summary>
        /// Only built when "城墙属性" is nonzero and a career is set; among the rules, only "职业个数"
        /// reads it, and null means no strategy entity is buffed there.
        /// </summary>
        List<BattleCareerStrategyEntity> careerStrategys;

        public override void OnAwake()
        {
            // This subscription is made whatever way is, because OnHeroChangeEvent is where most
            // rules recompute; the subscriptions further down depend on way.
            AddEvent(BattleDefine.Event.change_hero_step, new Game.Bussiness.BattleEventParam { callParam = OnHeroChangeEvent });
            hitNum = 0;
            buffIds = GetIntList("BUFFID");
            
            step = GetInt("星数", 0);
            way = GetString("方式");
            needGroupIndex = GetString("是否分组");
            string dmgTypeName = GetString("派系");
            // With no 派系 set, dmgType stays none and OnHeroChangeEvent skips its damage-type
            // filter.
            if (!string.IsNullOrEmpty(dmgTypeName))
            {
                dmgType = BattleDefine.HeroDmgNameToType[dmgTypeName];
            }
            string careerName = GetString("职业");
            if (!string.IsNullOrEmpty(careerName))
            {
                // career stays 0 when 职业 is not set; the "BD个数" rule reads 0 as any career.
                career = HeroEnum.ConfigCareerName[careerName];
                careerCount = 0;
                needNum = GetInt("个数", 0);
            }
            
            //旅店加BD时，让职业策略也生效
            if (GetInt("城墙属性", 0) != 0 && career != 0)
            {
                // Keeps only this group's strategy entities whose career matches, so the "职业个数"
                // rule can buff them together with the heroes once the count reaches needNum.
                careerStrategys = new List<BattleCareerStrategyEntity>();
                List<BattleCareerStrategyEntity> all = battleLiveHeroDataCtrl.GetAllCareerStrategy(groupIndex);
                foreach (var item in all)
                {
                    if ((int)item.GetEntityData().career == career)
                    {
                        careerStrategys.Add(item);
                    }
                }
            }
            
            // The rogue tip is only ever updated for the "没空格子" rule and only when a rogue id is
            // attached to this event.
            isShowRogueTips = rogueId != 0 && ( way == "没空格子");

            if (way == "没空格子")
            {
                AddEvent(BattleDefine.Event.open_grid, new BattleEventParam { callParam = OnOpenGridEvent });
                // Called once with a null param to set hitNum and the buffs for the board as it
                // stands; OnOpenGridEvent does not read its param, so null is accepted.
                OnOpenGridEvent(null, BattleDefine.Event.open_grid);
           
            }
            else if(way == "BD个数")
            {
                AddEvent(BattleDefine.Event.use_rogue, new Game.Bussiness.BattleEventParam { callParam = OnUseRogueEvent, groupIndex = groupIndex });

            }
            else if(way == "同英雄或职业BD个数"|| way == "同职业每BD个数")
            {
                // Both BD-count rules start from empty per-key counters; OnUseRogueEvent fills
                // them and OnHeroChangeEvent reads them.
                dicHitNum.Clear();
                dicCareerBDCount.Clear();
                AddEvent(BattleDefine.Event.use_rogue, new Game.Bussiness.BattleEventParam { callParam = OnUseRogueEvent, groupIndex = groupIndex });

                if(way == "同职业每BD个数")
                {
                    dicCareerBDCount.Clear();
                    dicHitNum.Clear();
                    // limitCount here is the number of same-career picks per stack and becomes the
                    // divisor for IntMath.DivideFloor in OnUseRogueEvent.
                    limitCount = GetInt("BD个数",0);
                }
            }
            else if(way == "有数量最高星")
            {
                // No extra subscription: "有数量最高星" is recomputed on every hero step change, and
                // needNum is the number of top slots filled.
                maxStars.Clear();
                needNum = GetInt("个数", 0);
            }
            else if(way == "职业英雄最多")
            {
                // needNum here is how many of the most common careers get the buffs in
                // HandleMulCareerMax.
                dicHeroCareerCount = new Dictionary<int, int>();
                needNum = GetInt("个数", 0);
            }
            else if(way == "合作输出高")
            {
                // Layers are earned at each gate start and then applied per hero on step change by
                // HandleCopOutPutHigh.
                AddEvent(BattleDefine.Event.gate_start, new Game.Bussiness.BattleEventParam { callParam = OnGateStartEvent });
                layerNum = 0;
                layerPkNum = 0;
                layerMax = GetInt("最大层数",0);
            }
            else if(way == "龙魂最多")
            {
                AddEvent(BattleDefine.Event.dragon_change, new Game.Bussiness.BattleEventParam { callParam = OnDragonChangeEvent, groupIndex = groupIndex });
                maxEntity = null;
                maxDragon = 0;
                // Runs once now so a qualifying hero already on the board gets the buffs before
                // any dragon change event arrives.
                OnPlaceDragon();
            }
            else if(way == "单个职业个数")
            {
                // Without the "限制个数" key the cap is 9999, which in practice leaves the career
                // count unclamped.
                limitCount = GetInt("限制个数", 9999);
            }
        }

        /// <summary>
        /// Adds nothing to the base teardown; the collections held here are simply dropped with the
        /// object.
        /// </summary>
        protected override void __delete()
        {
            base.__delete();
        }

        /// <summary>
        /// Finds the highest star level over both groups and sets isSameDmgType when at least one
        /// hero at that level has dmgType as its main attribute; only then does every hero of both
        /// groups get the buffs with rogueId and fixValue attached. Example with dmgType A: steps
        /// 3(A), 5(B), 5(A) give max 3 and true, then max 5 and false, then the tie with an A hero
        /// makes it true. It always returns 1.
        /// </summary>
        int HandleAllHighStar(BattleEventCallParam param)
        {
            List<BattleHeroEntity> bHeroList = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(1, bHeroList);
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(2, bHeroList);
            int maxStep = 0;
            bool isSameDmgType = false;
            foreach (var bHero in bHeroList)
            {
                int lastStep = bHero.entityData.step;
                if(lastStep > maxStep)
                {
                    maxStep = lastStep;
                    isSameDmgType = (int)dmgType == bHero.GetConfigData().main_attr_type;
                }
                else if(lastStep == maxStep && !isSameDmgType)
                {
                    // A tie at the current maximum can only turn the flag on, never off, so any
                    // one matching hero at the top level is enough.
                    isSameDmgType = (int)dmgType == bHero.GetConfigData().main_attr_type;
                }
            }

            if (isSameDmgType)
            {
                foreach (var bHero in bHeroList)
                {
                    foreach (var buffId in buffIds)
                    {

                        BuffBase.Create(buffId, bHero, new Dictionary<string, object>()
                        {
                            {"rogueId", rogueId},
                            {"fixValue", fixValue},
                        });
                    }
                }
            }
            FindHeroEntityPool.Release(bHeroList);

            return 1;
        }
        long OnHeroChangeEvent(BattleEventCallParam _param, int eventType)
        {
            // Relies on change_hero_step always delivering a BattleEventHeroChangeCallParam;
            // entityId, newStep and oldStep describe the hero whose stars changed.
            BattleEventHeroChangeCallParam param = (BattleEventHeroChangeCallParam)_param;
            int entityId = param.entityId;
            int newStep = param.newStep;
            int oldStep = param.oldStep;
            // 双方最高星看主动技能二转的逻辑
            if (way == "双方最高星" )
            {
                // These four rules return before the damage-type and group filters below, so they
                // react to changes on either side and to any hero.
                return HandleAllHighStar(param);
            }
            if (way == "有数量最高星")
            {
                return HandleAllMulMaxStar(param);
            }
            if(way == "职业英雄最多")
            {
                return HandleMulCareerMax(param);
            }
            if(way == "合作输出高")
            {
                return HandleCopOutPutHigh(param);
            }

            

            

            //旋涡追击
            if (dmgType != BattleDefine.HeroDmgType.none)
            {
                // When 派系 is set, a change on a hero whose main attribute differs, or whose entity
                // is no longer found, is ignored by every rule below.
                BattleHeroEntity entity = ((BattleHeroEntity)battleEntityProxy.GetEntity(entityId));

                if (entity == null || (int)dmgType != entity.GetConfigData().main_attr_type)
                {
                    return 0;
                }
            }

            // With 是否分组 set, only changes in this event's own group count.
            if (!string.IsNullOrEmpty(needGroupIndex) && groupIndex != param.groupIndex)
            {
                return 0;
            }

            if (way == "个数")
            {
                int oldHitNum = hitNum;
                // hitNum moves only when a hero crosses the step threshold. With step 3: 2→3 adds
                // one, 3→2 removes one, and 3→5 or 1→2 leave it unchanged.
                if (param.newStep >= step && param.oldStep < step)
                {
                    hitNum++;
                }
                if (param.newStep < step && param.oldStep >= step)
                {
                    hitNum--;
                }
                HandleNumWayBuff(oldHitNum,param);
            }
            else if (way == "不同英雄个数")
            {
                int oldHitNum = hitNum;
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, heroList);
                // The distinct count is rebuilt from this group's heroes on each change instead of
                // being adjusted. Example: baseIds 5, 5 and 7 give hitNum 2.
                dicHeroSign.Clear();
                hitNum = 0;
                foreach (BattleHeroEntity item in heroList)
                {
                    if (!dicHeroSign.Contains(item.entityData.baseId))
                    {
                        dicHeroSign.Add(item.entityData.baseId);
                        hitNum++;
                    }
                }
                FindHeroEntityPool.Release(heroList);

                HandleNumWayBuff(oldHitNum, param);
            }
            else if (way == "同系个数")
            {
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, heroList);
                // Counts heroes per main attribute type in this group, then gives each hero its
                // own type's count. Example: three heroes of type A and one of type B give the A
                // heroes addNum 3 and the B hero addNum 1.
                dicHeroDmgTypeCount.Clear();
                foreach (var item in heroList)
                {
                    int mainAttrType = item.GetConfigData().main_attr_type;
                    if (dicHeroDmgTypeCount.ContainsKey(mainAttrType))
                    {
                        dicHeroDmgTypeCount[mainAttrType] = dicHeroDmgTypeCount[mainAttrType] + 1;
                    }
                    else
                    {
                        dicHeroDmgTypeCount[mainAttrType] = 1;
                    }
                }

                foreach (var item in heroList)
                {
                    var mainAttrType = item.GetConfigData().main_attr_type;
                    // The lookup always succeeds here, because the dictionary was just built from
                    // the same list.
                    int addNum = dicHeroDmgTypeCount.TryGetValue(mainAttrType, out addNum) ? addNum : 0;
                    foreach (var buffId in buffIds)
                    {
                        BuffBase.Create(buffId, item, new Dictionary<string, object>
                        {
                            { "hitNum", addNum },
                            {"addNum", addNum},
                            {"fixValue", fixValue},
                        });
                    }
                }
            }
            else if(way == "单个职业个数")
            {
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, heroList);
                // This local shadows the careerCount field, which this rule leaves untouched.
                int careerCount = 0;
                foreach (var item in heroList)
                {
                    if(item.GetConfigData().career == career)
                    {
                        careerCount++;
                    }
                }
                // Every hero in the group gets the clamped count whatever its own career. Example:
                // four heroes of career with a limit of 3 gives every hero addNum 3.
                careerCount = Math.Min(limitCount, careerCount);
                foreach (var item in heroList)
                {
                    foreach (var buffId in buffIds)
                    {
                        BuffBase.Create(buffId, item, new Dictionary<string, object>
                        {
                            {"addNum", careerCount},
                        });
                    }
                }
                FindHeroEntityPool.Release(heroList);
            }
            else if (way == "同职业个数")
            {
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, heroList);
                // Same per-key counting as "同系个数" but keyed by career; the local career below
                // shadows the configured career field.
                dicHeroCareerCount.Clear();
                foreach (var item in heroList)
                {
                    int career = item.GetConfigData().career;
                    if (dicHeroCareerCount.ContainsKey(career))
                    {
                        dicHeroCareerCount[career] = dicHeroCareerCount[career] + 1;
                    }
                    else
                    {
                        dicHeroCareerCount[career] = 1;
                    }
                }

                foreach (var item in heroList)
                {
                    int career = item.GetConfigData().career;
                    int addNum = dicHeroCareerCount.TryGetValue(career, out addNum) ? addNum : 0;
                    foreach (var buffId in buffIds)
                    {
                        BuffBase.Create(buffId, item, new Dictionary<string, object>
                        {
                            { "hitNum", addNum },
                            {"addNum", addNum},
                            {"fixValue", fixValue},
                        });
                    }
                }
                FindHeroEntityPool.Release(heroList);
            }
            else if (way == "职业个数")
            {
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(1, heroList);
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(2, heroList);
                // Counted over both groups, unlike the rules above that look only at this group.
                int count = 0;
                foreach (var item in heroList)
                {
                    if (career == item.GetConfigData().career)
                    {
                        count++;
                    }
                }

                // Acts only when the count crosses needNum, using careerCount from the previous
                // call. With needNum 3: going from 2 to 3 adds buffs to every hero of both groups,
                // 3 to 4 does nothing, and 3 to 2 marks them for removal.
                if(count >= needNum && careerCount < needNum)
                {
                    foreach (var item in heroList)
                    {
                        foreach (var buffId in buffIds)
                        {
                            BuffBase.Create(buffId, item);
                        }
                    }

                    // The strategy entities of the career, gathered in OnAwake, get the same buffs
                    // when the threshold is reached.
                    if(careerStrategys != null)
                    {
                        foreach (var item in careerStrategys)
                        {
                            foreach (var buffId in buffIds)
                            {
                                BuffBase.Create(buffId, item);
                            }
                        }
                    }
                    
                }
                else if (count < needNum && careerCount >= needNum)
                {
                    foreach (var item in heroList)
                    {
                        foreach (var buffId in buffIds)
                        {
                            BuffBase bBase = item.GetBuffById(buffId);
                            if (bBase!=null)
                            {
                                bBase.SetRemove(true);
                            }
                        }
                    }
                }
                FindHeroEntityPool.Release(heroList);
                // Saved after acting so the next call can tell which way the count crossed.
                careerCount = count;
            }
            else if (way == "总数")
            {
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(1, heroList);
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(2, heroList);
                int totalCount = 0;
                foreach (var item in heroList)
                {
                    totalCount += item.entityData.step;
                }
                // Stars are summed over both groups and divided by step, rounding down. Example:
                // steps 2, 3 and 4 with step 4 give 9 / 4 = 2.
                int curHitNum = IntMath.DivideFloor(totalCount, step);
                // A new nonzero level re-creates the buffs on every hero with the new hitNum.
                if (hitNum != curHitNum && curHitNum != 0)
                {
                    hitNum = curHitNum;
                    foreach (var item in heroList)
                    {
                        foreach (var buffId in buffIds)
                        {
                            BuffBase.Create(buffId, item, new Dictionary<string, object>
                            {
                                {"hitNum", hitNum},
                                {"addNum", hitNum },
                                {"fixValue", fixValue},
                                {"rogueId",rogueId},
                            });
                        }
                    }
                }
                else if (hitNum != curHitNum && curHitNum == 0)
                {
                    // Falling to level 0 marks the buffs for removal on every hero instead.
                    hitNum = curHitNum;
                    foreach (var item in heroList)
                    {
                        foreach (var buffId in buffIds)
                        {
                            BuffBase bBase = item.GetBuffById(buffId);
                            if (bBase!=null)
                            {
                                bBase.SetRemove(true);
                            }
                            
                        }
                    }
                }
                else if (hitNum > 0 && param.newStep >= param.oldStep)
                {
                    // Level unchanged and the changed hero did not lose stars: only that hero gets
                    // the buff with the current level.
                    BattleBaseEntity entity = battleEntityProxy.GetEntity(entityId);
                    foreach (var buffId in buffIds)
                    {
                        BuffBase.Create(buffId, entity, new Dictionary<string, object>
                        {
                            {"hitNum", hitNum},
                            {"addNum", hitNum},
                            {"fixValue", fixValue},
                            {"rogueId",rogueId},
                        });
                    }
                }

                FindHeroEntityPool.Release(heroList);
            }
            else if (way == "没空格子")
            {
                // Free grids are rechecked on every hero change as well, so the buff value follows
                // the board.
                OnOpenGridEvent(param, eventType);
            }
            else if (way == "BD个数")
            {
                // hitNum here is the count of matching picks raised by OnUseRogueEvent; before any
                // such pick the changed hero gets nothing.
                if (hitNum > 0)
                {
                    BattleHeroEntity entity = ((BattleHeroEntity)battleEntityProxy.GetEntity(entityId));
                    bool addBuff = true;
                    if (career != 0)
                    {
                        // With a career set, only a changed hero of that career is buffed.
                        addBuff = entity.GetConfigData().career == career;
                    }

                    if (addBuff)
                    {
                        foreach (var item in buffIds)
                        {
                            BuffBase.Create(item, entity, new Dictionary<string, object>
                            {
                                {"hitNum", hitNum},
                                {"addNum", hitNum},
                                {"fixValue", fixValue},
                            });
                        }
                    }

                }
            }
            else if (way == "同职业每BD个数")
            {
                BattleHeroEntity entity = ((BattleHeroEntity)battleEntityProxy.GetEntity(entityId));
                // dicHitNum holds whole stacks per career, written by OnUseRogueEvent; heroes of
                // careers without a stack are skipped.
                if (dicHitNum.TryGetValue(entity.GetConfigData().career, out int num) && num > 0)
                {
                    foreach (var item in buffIds)
                    {
                        BuffBase.Create(item, entity, new Dictionary<string, object>
                        {
                            {"addNum", num},
                            {"fixValue", fixValue},
                        });
                    }
                }
            }
            else if (way == "同英雄或职业BD个数")
            {
                BattleHeroEntity entity = ((BattleHeroEntity)battleEntityProxy.GetEntity(entityId));
                // A hero's value is the picks naming its hero id plus the picks naming its career.
                // Example: two picks for its hero id and one for its career give hitNum and addNum
                // 3.
                int bdNum = dicHitNum.TryGetValue(entity.entityData.baseId, out bdNum) ? bdNum : 0;
                int careerBDNum = dicCareerBDCount.TryGetValue(entity.GetConfigData().career, out careerBDNum) ? careerBDNum : 0 ;
                bdNum += careerBDNum;
                if (bdNum > 0)
                {
                    foreach (var item in buffIds)
                    {
                        BuffBase.Create(item, entity, new Dictionary<string, object>
                        {
                            {"hitNum", bdNum},
                            {"addNum", bdNum},
                            {"fixValue", fixValue},
                        });
                    }
                }
            }
            else if (way == "龙魂最多")
            {
                // Moves the buffs only when the current holder has left the dragon dictionary and
                // a hero of the base id checked in OnPlaceDragon with more stars is present.
                OnPlaceDragon();
            }
            else if (way == "肉鸽英雄ID")
            {
                // Buffs follow the configuration of this event's own rogue pick, not the hero that
                // changed.
                RogueInfo rogueConfig = battleRogueCtrl.GetRogueConfig(rogueId);
                if (rogueConfig != null)
                {
                    List<BattleHeroEntity> bHeroList = FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, bHeroList, 0, true);

                    // A pick with a hero id buffs every listed hero of that base id; otherwise,
                    // for tag 6, the career comes from the first precondition whose 条件 is
                    // "存在派系英雄".
                    if (rogueConfig.hero_id != 0)
                    {
                        foreach (var hero in bHeroList)
                        {
                            if (rogueConfig.hero_id == hero.entityData.baseId)
                            {
                                foreach (var buffId in buffIds)
                                {

                                    BuffBase.Create(buffId, hero, new Dictionary<string, object>()
                                    {
                                        {"targetId", hero.entityData.id},
                                    });
                                }
                            }
                        }
                    }
                    else if (rogueConfig.tag == 6)
                    {
                        int HeroCareer = 0;
                        for (int i = 0; i < rogueConfig.precondition.Count; i++)
                        {
                            var preStr = ConfigUtils.GetParamString(rogueConfig.precondition[i], "条件");
                            if (preStr == "存在派系英雄")
                            {
                                var careerName = ConfigUtils.GetParamString(rogueConfig.precondition[i], "派系", "");
                                HeroCareer = HeroEnum.ConfigCareerName[careerName];
                                break;
                            }
                        }

                        // If no such precondition is found, HeroCareer stays 0 and no hero is
                        // buffed.
                        if (HeroCareer != 0)
                        {
                            foreach (var hero in bHeroList)
                            {
                                if (hero.GetConfigData().career == HeroCareer)
                                {
                                    foreach (var buffId in buffIds)
                                    {

                                        BuffBase.Create(buffId, hero, new Dictionary<string, object>()
                                        {
                                            {"targetId", hero.entityData.id},
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every rule that reaches this point returns 1; only the filters above return 0.
            return 1;
        }

        /// <summary>
        /// Handles rogue picks in this group; it is registered only for the three BD rules in
        /// OnAwake.
        /// </summary>
        long OnUseRogueEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventUseRogueCallParam param = (BattleEventUseRogueCallParam)_param;
            // A missing rogue id becomes 0.
            int rogueId1 = param.rogueId ?? default;

            if (way == "BD个数")
            {
                bool isSameCareer = true;
                if (career != 0)
                {
                    // The pick's career comes from the hero table when the pick names a hero,
                    // otherwise from DicCareerBD, otherwise it stays 0; it must equal the
                    // configured career for the pick to count.
                    int bdCareer = 0;
                    RogueInfo rogueCfg = battleRogueCtrl.GetRogueConfig(rogueId1);
                    if (rogueCfg.hero_id != 0)
                    {
                        if (Game.BussinessData.DT.HeroData.data_get_base.TryGetValue(rogueCfg.hero_id, out HeroInfo heroInfo))
                        {
                            bdCareer = heroInfo.career;
                        }
                    }
                    else
                    {
                        bdCareer = BattleDefine.DicCareerBD.ContainsKey(rogueId1) ? (int)BattleDefine.DicCareerBD[rogueId1] : 0;
                    }
                    isSameCareer = bdCareer == career;
                }
                if (isSameCareer)
                {
                    // Each matching pick raises hitNum by one and re-creates the buffs on every
                    // hero of this group with the new count; with no career set, every pick counts
                    // and every hero is buffed.
                    hitNum++;
                    List<BattleHeroEntity> bHeroList = FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, bHeroList);
                    foreach (var bHero in bHeroList)
                    {
                        bool addBuff = true;
                        if (career != 0)
                        {
                            addBuff = bHero.GetConfigData().career == career;
                        }

                        if (addBuff)
                        {

                            foreach (var buffId in buffIds)
                            {
                                BuffBase.Create(buffId, bHero, new Dictionary<string, object>()
                                {
                                    {"hitNum", hitNum},
                                    {"addNum", hitNum},
                                    {"fixValue", fixValue},
                                });
                            }
                        }
                    }

                    //防御策略
                    if (ExistsParams("城墙属性"))
                    {
                        List<BattleCareerStrategyEntity> entities = battleLiveHeroDataCtrl.GetAllCareerStrategy(groupIndex);
                        int attrId = GetInt("城墙属性", 0);
                        // Strategy entities get fixValue converted through FixStrategyAttr for the
                        // 城墙属性 attribute; when fixValue is 0 they get 0.
                        int fix = 0;
                        if(fixValue != 0)
                        {
                            fix = battleLiveHeroDataCtrl.FixStrategyAttr(attrId, fixValue);
                        }
                        foreach (var item in entities)
                        {
                            bool addBuff = true;
                            if (career != 0)
                            {
                                addBuff = (int)item.GetEntityData().career == career;
                            }
                            if (addBuff)
                            {
                                foreach (var buffId in buffIds)
                                {
                                    BuffBase.Create(buffId, item, new Dictionary<string, object>()
                                    {
                                        {"hitNum", hitNum},
                                        {"addNum", hitNum},
                                        {"fixValue", fix},
                                    });
                                }
                            }
                        }
                    }






                    FindHeroEntityPool.Release(bHeroList);
                }
            }
            else if (way == "同职业每BD个数")
            {
                // This local career is the pick's career; it shadows the configured career field,
                // which this rule does not use.
                int career = 0;
                RogueInfo rogueCfg = battleRogueCtrl.GetRogueConfig(rogueId1);
                if (rogueCfg.hero_id != 0)
                {
                    if (Game.BussinessData.DT.HeroData.data_get_base.TryGetValue(rogueCfg.hero_id, out HeroInfo heroInfo))
                    {
                        career = heroInfo.career;
                    }
                }
                else
                {
                    if (BattleDefine.DicCareerBD.TryGetValue(rogueId1, out HeroEnum.Career ca))
                    {
                        career = (int)ca;
                    }
                }
                // Picks whose career cannot be resolved change no counter.
                if (career == 0) { return 0; }

                int careerBDNum;
                if (dicCareerBDCount.TryGetValue(career, out careerBDNum))
                {
                    careerBDNum += 1;
                }
                else
                {
                    careerBDNum = 1;
                }
                dicCareerBDCount[career] = careerBDNum;
                if (!dicHitNum.TryGetValue(career, out int lastHitNum))
                {
                    lastHitNum = 0;
                }

                // The local hitNum shadows the field and counts whole stacks of limitCount picks.
                // Example with limitCount 3: picks 1 and 2 give 0, pick 3 gives 1 and refreshes,
                // picks 4 and 5 stay at 1, and pick 6 gives 2.
                int hitNum = IntMath.DivideFloor(careerBDNum, limitCount);
                // Buffs are refreshed only when a new whole stack is reached; the new count is
                // stored in dicHitNum for later picks and hero changes.
                if (hitNum > lastHitNum)
                {
                    dicHitNum[career] = hitNum;
                    List<BattleHeroEntity> bHeroList = FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, bHeroList);
                    foreach (var bHero in bHeroList)
                    {
                        if (bHero.GetConfigData().career == career)
                        {
                            foreach (var buffId in buffIds)
                            {
                                BuffBase.Create(buffId, bHero, new Dictionary<string, object>()
                        {
                            {"addNum", hitNum},
                            {"fixValue", fixValue},
                        });
                            }
                        }
                    }

                    //防御策略
                    if (ExistsParams("城墙属性"))
                    {
                        // Strategy entities of the pick's career get the same stack count, with
                        // fixValue passed as it is rather than converted as in "BD个数".
                        List<BattleCareerStrategyEntity> entities = battleLiveHeroDataCtrl.GetAllCareerStrategy(groupIndex);
                        foreach (var item in entities)
                        {
                            if ((int)item.GetEntityData().career == career)
                            {
                                foreach (var buffId in buffIds)
                                {
                                    BuffBase.Create(buffId, item, new Dictionary<string, object>()
                                    {
                                        {"addNum", hitNum},
                                        {"fixValue", fixValue},
                                    });
                                }
                            }
                        }
                    }

                    FindHeroEntityPool.Release(bHeroList);
                }
            }
            else if (way == "同英雄或职业BD个数")
            {
                //战力提升过快有概率导致初始没有加buff
                if (BattleDefine.logicFrame <= 20){return 0;}
                // A pick either names a hero through hero_id or, failing that, a career through
                // DicCareerBD; the two branches below fill separate counters.
                HeroEnum.Career career = HeroEnum.Career.none;
                int heroId = 0;
                RogueInfo rogueCfg = battleRogueCtrl.GetRogueConfig(param.rogueId.Value);
                if (rogueCfg.hero_id != 0)
                {
                    heroId = rogueCfg.hero_id;
                }
                else
                {
                    // A pick without a hero id that is missing from the career pick table stays
                    // none and is ignored.
                    career = BattleDefine.DicCareerBD.ContainsKey(param.rogueId.Value) ? BattleDefine.DicCareerBD[param.rogueId.Value] : HeroEnum.Career.none;
                }

                // A pick naming neither a hero nor a listed career changes no counter.
                if (career == HeroEnum.Career.none && heroId == 0) { return 0; }

                if(heroId != 0)
                {
                    int heroBDNum;
                    if (dicHitNum.TryGetValue(heroId, out heroBDNum))
                    {
                        heroBDNum += 1;
                    }
                    else
                    {
                        heroBDNum = 1;
                    }
                    // These per-hero and per-career pick counts only grow after OnAwake clears
                    // them.
                    dicHitNum[heroId] = heroBDNum;
                }

                if (career != HeroEnum.Career.none)
                {
                    int careerBDNum;
                    if (dicCareerBDCount.TryGetValue((int)career, out careerBDNum))
                    {
                        careerBDNum += 1;
                    }
                    else
                    {
                        careerBDNum = 1;
                    }
                    dicCareerBDCount[(int)career] = careerBDNum;
                }


                List<BattleHeroEntity> bHeroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, bHeroList);
                // Only heroes related to this pick are refreshed. For a hero pick, heroes of that
                // base id get their hero count plus their career count; for a career pick, heroes
                // of that career get their own hero count plus the career count.
                foreach (var bHero in bHeroList)
                {
                    bool hasBuff = false;
                    int num = 0;
                    if (heroId != 0)
                    {
                        hasBuff = bHero.entityData.baseId == heroId;
                        if (hasBuff)
                        {
                            int careerNum = dicCareerBDCount.TryGetValue(bHero.GetConfigData().career, out careerNum) ? careerNum : 0;
                            // dicHitNum[heroId] is present because it was just written above.
                            num = dicHitNum[heroId] + careerNum;
                        }
                    }
                    else if (career != HeroEnum.Career.none)
                    {
                        hasBuff = bHero.GetConfigData().career == (int)career;
                        if (hasBuff)
                        {
                            int heroBDNum = dicHitNum.TryGetValue(bHero.entityData.baseId, out heroBDNum) ? heroBDNum : 0;
                            // dicCareerBDCount[(int)career] is present because it was just written
                            // above.
                            num = heroBDNum + dicCareerBDCount[(int)career];
                        }
                    }

                    if(hasBuff)
                    {
                        foreach (var item in buffIds)
                        {
                            BuffBase.Create(item, bHero, new Dictionary<string, object>
                            {
                                {"hitNum", num},
                                {"addNum", num},
                                {"fixValue", fixValue},
                            });
                        }
                    }
                }
                FindHeroEntityPool.Release(bHeroList);
            }

            return 1;
        }



        /// <summary>
        /// Sets hitNum to 1 when neither group has a free place grid and to 0 otherwise, then
        /// re-creates the buffs on every hero of both groups with that value. At 0 the buffs are
        /// still created, carrying addNum 0 rather than being removed.
        /// </summary>
        long OnOpenGridEvent(BattleEventCallParam _param, int eventType)
        {
            if (way == "没空格子")
            {

                List<int> bGrids1 = battleLevelProxy.GetAvailablePlaceGrid(1);
                List<int> bGrids2 = battleLevelProxy.GetAvailablePlaceGrid(2);
                if (bGrids1.Count == 0 && bGrids2.Count == 0)
                {
                    hitNum = 1;
                }
                else
                {
                    hitNum = 0;
                }

                List<BattleHeroEntity> bHeroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(1, bHeroList);
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(2, bHeroList);
                foreach (var bHero in bHeroList)
                {
                    foreach (var buffId in buffIds)
                    {
                        BuffBase.Create(buffId, bHero, new Dictionary<string, object>()
                        {
                            {"addNum", hitNum},
                            {"fixValue", fixValue},
                            {"rogueId",rogueId},
                        });
                    }
                }

                // Only for this client's own group, and only when isShowRogueTips was set in
                // OnAwake; the tip item for rogueId is greyed while grids are still free.
                if (battlePvpProxy.IsMe(groupIndex) && isShowRogueTips)
                {
                    battleFacade.NotifyEvent("UpdateRogueTipsItem", rogueId, new RogueTipsItem
                    {
                        grey = hitNum == 0,
                    });
                }

                FindHeroEntityPool.Release(bHeroList);



            }


            return 1;
        }


        /// <summary>
        /// Keeps the buffs on maxEntity while its entityId is still a key in the dragon dictionary,
        /// returning true early. Otherwise it looks in this group for the hero with base id 30037
        /// whose step is above the previous holder's step, or above 0 when there is none, moves the
        /// buffs from the old holder to that hero, and returns false. Both calls in this class
        /// ignore the result.
        /// </summary>
        bool OnPlaceDragon()
        {
            var DicDragon = battlePvpProxy.GetDicDragon();
            if (maxEntity != null 
                && DicDragon.TryGetValue(maxEntity.entityId, out int bDragon)) 
            {
                return true; 
            }

            BattleHeroEntity target = null;
            int maxStep = 0;
            // Starting from the old holder's step means a replacement must have strictly more
            // stars; with no such hero, maxEntity is kept even though it left the dictionary.
            if (maxEntity != null)
            {
                maxStep = maxEntity.entityData.step;
            }
            var heroList = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, heroList);
            foreach (var bHero in heroList)
            {
                if(bHero.entityData.baseId == 30037)
                {
                    if(bHero.entityData.step > maxStep)
                    {
                        maxStep = bHero.entityData.step;
                        target = bHero;
                    }
                }
            }
            FindHeroEntityPool.Release(heroList);

            if (target != null)
            {
                // This local list hides the buffIds field; both are read from the same "BUFFID"
                // key.
                var buffIds = GetIntList("BUFFID");
                if (maxEntity != null)
                {
                    foreach (var buffId in buffIds)
                    {
                        BuffBase bBase = maxEntity.GetBuffById(buffId);
                        if(bBase != null)
                        {
                            bBase.SetRemove(true);
                        }
                    }
                }

                maxEntity = target;
                foreach (var buffId in buffIds)
                {
                    Dictionary<string, object> extraData = new Dictionary<string, object>();
                    extraData.Add("targetId", target.entityData.id);
                    extraData.Add("rogueId", rogueId);
                    BuffBase.Create(buffId, target, extraData);
                }
            }
            return false;
        }

        /// <summary>
        /// Only dragon changes for this group matter. A holder that is no longer a valid hero is
        /// dropped and maxDragon reset, so any hero with dragons can take over.
        /// </summary>
        long OnDragonChangeEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventDragonChangeCallParam param = (BattleEventDragonChangeCallParam)_param;
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }
            if(maxEntity != null && !battleChessProxy.IsVaildHero(maxEntity.entityId))
            {
                maxEntity = null;
                maxDragon = 0;
            }

            BattleBaseEntity target = null;
            var DicDragon = battlePvpProxy.GetDicDragon();
            List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, heroList);
            // maxDragon is not reset for each scan, so a new target must beat the highest count
            // seen so far. Example: with maxDragon 4, a hero rising to 4 is not picked, but one
            // reaching 5 is. If no hero exceeds it, target stays null and nothing changes.
            foreach (var bHero in heroList)
            {
                if (DicDragon.TryGetValue(bHero.entityData.id, out int bDragon))
                {
                    if (bDragon > maxDragon)
                    {
                        maxDragon = bDragon;
                        target = bHero;
                    }
                }
            }
            FindHeroEntityPool.Release(heroList);
            // Same holder as before: its buffs stay, and only maxDragon may have risen.
            if (maxEntity != null && target != null && maxEntity.entityId == target.entityData.id)
            {
                return 1;
            }


            // The old holder loses its buffs only when a new target exists.
            if (maxEntity != null && target != null)
            {
                var buffIds = GetIntList("BUFFID");
                foreach (var buffId in buffIds)
                {
                    BuffBase bBase = maxEntity.GetBuffById(buffId);
                    if (bBase != null)
                    {
                        bBase.SetRemove(true);
                    }
                }
            }

            if (target != null)
            {
                maxEntity = target;
                foreach (var buffId in GetIntList("BUFFID"))
                {
                    BuffBase.Create(buffId, target, new Dictionary<string, object>()
                    {
                        {"targetId", target.entityData.id},
                        {"rogueId", rogueId},
                    });
                }
            }

            return 1;
        }

        /// <summary>
        /// At each gate start, totals this round's damage for groups 1 and 2 and gives one layer to
        /// the side that dealt more, up to layerMax each. Group 1 wins ties only when its damage is
        /// above 0; when both are 0 neither side gains. Example with layerMax 2: group 1 ahead
        /// three times gives layerNum 1, then 2, then stays at 2 and no buff is sent.
        /// </summary>
        long OnGateStartEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventGateStartCallParam param = (BattleEventGateStartCallParam)_param;
            Dictionary<int, long> dmgs = new Dictionary<int, long>
            {
                {1, 0},
                {2, 0},
            };
            for (int i = 1; i <= 2; i++)
            {
                // heroRoundDmgs is read for groups 1 and 2, and every entry's value is added to
                // that group's total.
                foreach (var item in battleResultProxy.heroRoundDmgs[i])
                {
                    dmgs[i] += item.value;
                }
            }

            // Debug logging of the gate id, the damage totals and the layer counts; it does not
            // affect the result.
            PrintUtils.LogColorFormat("gateId {0}", param.gateId);
            PrintUtils.LogTable("dmgs", dmgs);

            int pos = 0;
            int layer = 0;
            if (dmgs[1] >= dmgs[2] 
                && dmgs[1] > 0 
                && layerNum < layerMax)
            {
                layerNum++;
                pos = 1;
                layer = layerNum;
            }
            else if(dmgs[1] < dmgs[2] 
                && layerPkNum < layerMax)
            {
                layerPkNum++;
                pos = 2;
                layer = layerPkNum;
            }

            PrintUtils.LogColorFormat("layerNum {0} layerPkNum {1}", layerNum, layerPkNum);

            // The winning group's heroes get buffs carrying its total layer count, not only the
            // new layer.
            if(pos > 0 && layer > 0)
            {
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(pos, heroList);
                foreach (var hero in heroList)
                {
                    foreach (var buffId in buffIds)
                    {
                        BuffBase.Create(buffId, hero, new Dictionary<string, object>()
                        {
                            {"addNum", layer },
                        });
                    }
                }

                FindHeroEntityPool.Release(heroList);
            }

            return 1;
        }

        /// <summary>
        /// Used by the "个数" and "不同英雄个数" rules after they update hitNum. A changed count re-creates
        /// the buffs on all heroes of both groups, or marks them for removal when hitNum is 0 or
        /// below. An unchanged positive count buffs only the changed hero, and only when its step
        /// did not drop.
        /// </summary>
        private void HandleNumWayBuff(int oldHitNum,BattleEventHeroChangeCallParam param)
        {
            if (oldHitNum != hitNum)
            {
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(1, heroList);
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(2, heroList);
                if (hitNum > 0)
                {
                    foreach (BattleHeroEntity item in heroList)
                    {
                        foreach (var buffId in buffIds)
                        {
                            BuffBase.Create(buffId, item, new Dictionary<string, object>()
            {
                {"hitNum", hitNum},
                {"addNum", hitNum },
            });
                        }
                    }
                }
                else
                {
                    foreach (BattleHeroEntity item in heroList)
                    {
                        foreach (var buffId in buffIds)
                        {
                            BuffBase bBase = item.GetBuffById(buffId);
                            if (bBase != null)
                            {
                                bBase.SetRemove(true);
                            }
                        }
                    }
                }

                FindHeroEntityPool.Release(heroList);
            }
            else if (hitNum > 0 && param.newStep >= param.oldStep)
            {
                BattleBaseEntity entity = battleEntityProxy.GetEntity(param.entityId);
                foreach (var buffId in buffIds)
                {
                    BuffBase.Create(buffId, entity, new Dictionary<string, object>()
    {
        {"hitNum", hitNum},
        {"addNum", hitNum },
    });
                }
            }
        }


        /// <summary>
        /// Gives the changed hero buffs carrying the layers its own group has won in
        /// OnGateStartEvent; any groupIndex other than 1 reads layerPkNum. A missing entity is
        /// skipped, and the method always returns 1.
        /// </summary>
        private int HandleCopOutPutHigh(BattleEventHeroChangeCallParam param)
        {
            BattleBaseEntity entity = battleEntityProxy.GetEntity(param.entityId);
            if(entity != null)
            {
                int add = 0;
                if(entity.entityData.groupIndex == 1)
                {
                    add = layerNum;
                }
                else
                {
                    add = layerPkNum;
                }

                foreach (var buffId in buffIds)
                {
                    BuffBase.Create(buffId, entity, new Dictionary<string, object>()
                    {
                        {"addNum", add },
                    });
                }
            }
            return 1;
        }

        /// <summary>
        /// Pairs a career with its hero count so the counts can be sorted.
        /// </summary>
        class CareerElement
        {
            public int career;
            public int count;
        }
        /// <summary>
        /// Counts heroes per career over both groups and marks these buffs for removal on every
        /// hero. It then re-creates the buffs on heroes whose career is among the first needNum
        /// entries after sorting with CareerSorter. Example with needNum 2 and sorted counts A 3, B
        /// 2, C 1: A and B heroes get the buffs and C heroes do not. An empty board returns 0 and
        /// leaves the buffs untouched.
        /// </summary>
        int HandleMulCareerMax(BattleEventHeroChangeCallParam param)
        {
            static int CareerSorter(CareerElement x1, CareerElement x2)
            {
                return AlgoUtils.SortBigThan(x1.count, x2.count);
            }
            List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(1, heroList);
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(2, heroList);
            if (heroList.Count == 0)
            {
                FindHeroEntityPool.Release(heroList);
                return 0;
            }

            // dicHeroCareerCount is rebuilt from the current board on every call.
            dicHeroCareerCount.Clear();
            foreach (var hero in heroList)
            {
                int tempCareer = hero.GetConfigData().career;
                if (dicHeroCareerCount.ContainsKey(tempCareer))
                {
                    dicHeroCareerCount[tempCareer] = dicHeroCareerCount[tempCareer] + 1;
                }
                else
                {
                    dicHeroCareerCount[tempCareer] = 1;
                }

                foreach (var item in buffIds)
                {
                    BuffBase bBase = hero.GetBuffById(item);
                    if(bBase != null)
                    {
                        bBase.SetRemove(true);
                    }
                }
            }

            List<CareerElement> targets = new List<CareerElement>();
            bool filterCareer(int career)
            {
                bool has = false;
                // Checks the first needNum positions of the count-sorted list, starting with the
                // top career; targets.Count must exceed i.
                for (int i = 0; i < needNum; i++)
                {
                    if(targets.Count > i && targets[i].career == career)
                    {
                        has = true;
                        break;
                    }
                }
                return has;
            }
            foreach (var p in dicHeroCareerCount)
            {
                targets.Add(new CareerElement
                {
                    career = p.Key,
                    count = p.Value,
                });
            }

            // Sorted once before filtering, because filterCareer reads targets by index.
            targets.Sort(CareerSorter);

            foreach (var hero in heroList)
            {
                if(filterCareer(hero.GetConfigData().career))
                {
                    foreach (var item in buffIds)
                    {
                        BuffBase.Create(item, hero);
                    }
                }
            }


            FindHeroEntityPool.Release(heroList);
            return 1;
        }

        /// <summary>
        /// Refills up to needNum slots in maxStars from the heroes of both groups, taken in
        /// HeroSorter order. Buffs are first marked for removal on every stored slot holder. Each
        /// slot from 1 to needNum then takes the first unused hero in order: an empty slot takes
        /// it, a slot whose holder has fewer stars is replaced, and an equal-star hero leaves the
        /// holder in place. Finally every slot holder gets the buffs again. An empty board returns
        /// 0 without touching the buffs.
        /// </summary>
        int HandleAllMulMaxStar(BattleEventHeroChangeCallParam param)
        {
            int HeroSorter(BattleHeroEntity x1, BattleHeroEntity x2)
            {
                return FindEntitySort.ReturnSortResult(FindEntitySort.SortOneMaxHeroLev(x1, x2), x1, x2);
            }


            List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(1, heroList);
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(2, heroList);
            if (heroList.Count == 0)
            {
                FindHeroEntityPool.Release(heroList);
                return 0;
            }
            List<BattleHeroEntity> targets = FindHeroEntityPool.Get();
            int maxStep = 0;
            foreach (var hero in heroList)
            {
                if (hero.entityData.step > maxStep)
                {
                    maxStep = hero.entityData.step;
                }
                targets.Add(hero);
            }
            targets.Sort(HeroSorter);

            foreach (var elem in maxStars.Items())
            {
                BattleBaseEntity hero = elem.Value;
                foreach (var item in buffIds)
                {
                    BuffBase bBase = hero.GetBuffById(item);
                    if (bBase != null)
                    {
                        bBase.SetRemove(true);
                    }
                }
            }

            HashSet<int> uniqueCheck = new HashSet<int>();
            for (int i = 1; i <= needNum; i++)
            {
                foreach (var hero in targets)
                {
                    if(!uniqueCheck.Contains(hero.entityData.id))
                    {
                        // maxStars.Get gives null for an unfilled slot, as the null check here
                        // reads it.
                        BattleBaseEntity hero1 = maxStars.Get(i);
                        if (hero1 == null)
                        {

                            maxStars.PushBack(i, hero);
                            uniqueCheck.Add(hero.entityData.id);
                            break;
                        }
                        else if (hero1 != null && hero.entityData.step > hero1.entityData.step)
                        {
                            maxStars.Update(i, hero);
                            uniqueCheck.Add(hero.entityData.id);
                            break;
                        }
                        else if (hero1 != null && hero.entityData.step == hero1.entityData.step)
                        {
                            // An equal-star hero is marked used but the slot keeps its holder, so
                            // holders stay put among ties; a hero with fewer stars is not marked
                            // and can still fill a later slot.
                            uniqueCheck.Add(hero.entityData.id);
                            break;
                        }
                    }
                }

            }

            foreach (var elem in maxStars.Items())
            {
                BattleBaseEntity hero = elem.Value;
                foreach (var item in buffIds)
                {
                    BuffBase.Create(item, hero);
                }
            }

            FindHeroEntityPool.Release(heroList);
            FindHeroEntityPool.Release(targets);
            return 1;
        }
    }
}
