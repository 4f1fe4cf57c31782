/*
 * Applies buffs, passives and timed enemy summons driven by hero star levels, according to the
 * condition string read from "条件". OnAwake reads every parameter, subscribes OnEvent to hero step
 * changes, subscribes OnHeroChangeEvent to hero changes when count buffs are configured, and then
 * calls HandleFieldHero once for heroes already on the board. OnEvent sends each later step change
 * to one handler per condition. Each handler compares the new ranking with the state kept in the
 * fields and in groupSummon, grants buffs to new holders and marks them removed on old ones.
 * OnUpdate drives the per-group summon timer and, when a big skill id is configured, the angel
 * skill cooldown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unity.Mathematics;
using AlgoUtils = Game.Logic.AlgoUtils;
using Game.Logic;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// Holds the state for one configured event instance. The group it belongs to is the inherited
    /// groupIndex, and most handlers return early for events from the other group.
    /// </summary>
    public class CalHeroStarEvent : EventBase
    {
        /// <summary>
        /// Base id of the hero the condition tracks. In the single-side max-star scans, the
        /// extremum scan and CheckMaxStarAngel, a value of zero switches the base-id filter off.
        /// </summary>
        private int heroBaseId;
        private int headGrid;
        /// <summary>
        /// Id of the reversed line registered through SetSpecReverseLine. CreateUnit sends summoned
        /// units along it in PvE and single mode.
        /// </summary>
        private int copLineId;
        /// <summary>
        /// Grid index along the line where summoned units start. It is 0 until the reversed line is
        /// first built and 2 after each rebuild.
        /// </summary>
        private int gridIndex;
        /// <summary>
        /// Line last returned by GetChangeLine(2, 2) in single mode. When the current line differs,
        /// the reversed path is rebuilt and copLineId, headGrid and gridIndex are refreshed.
        /// </summary>
        private int oldLineId;
        /// <summary>
        /// Highest star across both groups and the entity holding its buffs. Only the "最高星"
        /// condition uses these; the per-group equivalents live in groupSummon.
        /// </summary>
        private int maxStar;
        private int maxStarEntityId;
        private bool isFirstEvent;
        private int career;
        /// <summary>
        /// Set in OnAwake when "目标" is "虚拟英雄". When present, the "每星级" buffs go to this combo hero
        /// instead of to the matching heroes on the board.
        /// </summary>
        private BattleHeroEntity virtualComboHero;
        /// <summary>
        /// Set only by the "全场星数" branch of HandleFieldHero. It makes HandleAllStar fetch the combo
        /// hero on every call rather than use virtualComboHero.
        /// </summary>
        private bool isVirtualComboHero;
        /// <summary>
        /// Set when "添加方式" is "重置". HandlePerStar then passes the full new count as fixValue
        /// instead of the difference from the previous count.
        /// </summary>
        private bool isResetWay;
        /// <summary>
        /// Weights for the "每星级" count: entry i multiplies the number of heroes at star i+1 and the
        /// sum is divided by 100. The list therefore needs at least as many entries as
        /// dicStarHeroNum has.
        /// </summary>
        private List<int> starCalList;
        private List<int> buffIds;
        private List<int> passiveIds;
        private string condition;
        private int needNum;
        private bool isAngelPossess;
        /// <summary>
        /// Ranked heroes for the multi-holder conditions. Each handler builds a new ranking into
        /// tempTopEntity and swaps it in, and the first targetCount or needNum entries hold the
        /// buffs.
        /// </summary>
        private List<BattleHeroEntity> topEntity;
        private List<BattleHeroEntity> tempTopEntity;
        private int angelBigSkillId;
        private int angelSkillInterval;
        private int angelSkillTime;
        private bool isVenom;
        private bool isSupportToGodzilla;
        /// <summary>
        /// Number of top ranks that receive buffs in the red conditions. It is replaced by the
        /// length of fixPerList when a fix-per config exists for this group.
        /// </summary>
        private int targetCount = 0;
        /// <summary>
        /// Divisors that turn hero counts into the count-buff value: needOneNum serves "单方多个红莲最高星"
        /// and needRedOneNum serves "单方多个真红莲最高星".
        /// </summary>
        private int needOneNum = 0;
        private int needRedOneNum = 0;
        private List<int> numBuffIds;
        /// <summary>
        /// Upper bound on the count value in OnRedGodzillaEvent; 999 is passed as the default for
        /// "个数上限".
        /// </summary>
        private int numLimit;
        /// <summary>
        /// Per-rank percentages. Entry i scales the values given to topEntity[i], and ranks past
        /// the end of the list get the unscaled value.
        /// </summary>
        private List<int> fixPerList;
        /// <summary>
        /// Per-group state keyed by group index 1 and 2. Any other key makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<int, GroupSummonElement> groupSummon = new Dictionary<int, GroupSummonElement>
        {
            [1] = new GroupSummonElement(),
            [2] = new GroupSummonElement(),
        };
        /// <summary>
        /// Four-slot star count list indexed from 1. The fallthrough path of OnEvent replaces it
        /// with the live element's dicStarHeroNum.
        /// </summary>
        private OneBasedList<int> dicStarNum = new OneBasedList<int>(new int[4]);

        /// <summary>
        /// State kept per group: the summon timer and its display flags, the last known star and
        /// hero counts, the current max-star holder, the count value and the extremum holders.
        /// </summary>
        private class GroupSummonElement
        {
            /// <summary>
            /// Switched on and off by the "存在英雄" type in OnEvent. OnUpdate advances the summon
            /// timer only while this is true.
            /// </summary>
            public bool canSummon;
            /// <summary>
            /// Time since the last summon, accumulated from OnUpdate's delta. It is reset to 0
            /// after each summon and whenever canSummon toggles.
            /// </summary>
            public int relCD;
            /// <summary>
            /// Whether the pre-summon animation has played in the current cycle, so PlaySummonAnim
            /// runs once per cycle.
            /// </summary>
            public bool relShow;
            public bool isActive;
            /// <summary>
            /// Star total from the live hero data at the last step change. It is passed to
            /// CreateUnit as the summoned unit's step.
            /// </summary>
            public int heroStar;
            /// <summary>
            /// Hero count at the last step change. OnUpdate matches it against the first column of
            /// "召唤单位" to pick the unit id.
            /// </summary>
            public int heroCount;
            /// <summary>
            /// Per-group max-star holder and its star. The single-side max conditions and the angel
            /// big skill use them.
            /// </summary>
            public int maxStar;
            public int maxStarEntityId;
            /// <summary>
            /// Grid and position where the entry effect and animation play. They are set only for
            /// group 1 in single mode, when the reversed line is rebuilt.
            /// </summary>
            public int targetGrid;
            public int x;
            public int z;
            /// <summary>
            /// Whether the entry map effect has fired in the current cycle.
            /// </summary>
            public bool gridShow;
            /// <summary>
            /// Last computed count value: the summon count for "每星级" and the count-buff value for
            /// the red conditions. Handlers compare new values against it to detect a change.
            /// </summary>
            public int num;
            /// <summary>
            /// Star of the current extremum group; it is written only when a non-zero extremum is
            /// found.
            /// </summary>
            public int extremumStar;
            /// <summary>
            /// Ids of the heroes holding the extremum buffs. The next extremum pass strips every
            /// listed hero that is not in the new group.
            /// </summary>
            public List<int> aryExtremumStarEntityId = new List<int>();
        }

        /// <summary>
        /// Reads config and subscribes the handlers. HandleFieldHero runs last because its branches
        /// read buffIds, passiveIds, starCalList, targetCount and virtualComboHero, which are all
        /// set above it.
        /// </summary>
        public override void OnAwake()
        {
            condition = GetString("条件");
            heroBaseId = GetInt("英雄ID");
            buffIds = GetIntList("BUFFID");
            passiveIds = GetIntList("被动ID");
            needNum = GetInt("数量");
            // Yes/no switches compare the config string with "是"; any other value reads as false.
            isAngelPossess = GetString("天使附身继承") == "是";
            isVenom = GetString("毒液") == "是";
            isSupportToGodzilla = GetString("辅助充当目标") == "是";
            topEntity = new List<BattleHeroEntity>();
            tempTopEntity = new List<BattleHeroEntity>();
            angelBigSkillId = GetInt("天使大招技能");
            angelSkillInterval = GetInt("天使大招冷却");
            // Starting the cooldown at the full interval lets the first OnUpdate with a positive
            // delta fire the big skill, as soon as a holder and a target exist.
            angelSkillTime = angelSkillInterval;

            // The career filter is optional. Without the "职业" key, career stays 0, and the filters
            // treat 0 as no career check.
            if (ExistsParams("职业"))
            {
                career = HeroEnum.ConfigCareerName[GetString("职业")];
            }
            
            // Every condition reacts to step changes through OnEvent; conditions without a handler
            // there fall through to the summon logic.
            AddEvent(BattleDefine.Event.change_hero_step, new BattleEventParam()
            {
                callParam = OnEvent
            });

            targetCount = GetInt("目标个数");
            needOneNum = GetInt("每个数");
            needRedOneNum = GetInt("每红莲个数");
            numBuffIds = GetIntList("个数BUFFID");
            numLimit = GetInt("个数上限", 999);

            // A fix-per config for this group overrides targetCount with the number of per-rank
            // percentages, so each listed rank gets a slot.
            Dictionary<string, object> fixPerDic = battleHeroEchoAttributeCtrl.GetFixPerGodzilla(groupIndex);
            if (fixPerDic != null)
            {
                fixPerList = ConfigUtils.GetParamIntList(fixPerDic, "fixPerList");
                targetCount = fixPerList.Count;
            }

            // The hero-change subscription only feeds count buffs, so it is skipped when
            // "个数BUFFID" is absent.
            if (numBuffIds != null)
            {
                AddEvent(BattleDefine.Event.battle_hero_change, new BattleEventParam
                {
                    callParam = OnHeroChangeEvent
                });
            }

            // The combo hero is fetched once here. HandleAllStar fetches its own on each call
            // instead.
            if (GetString("目标") == "虚拟英雄")
            {
                virtualComboHero = battlePvpProxy.GetComboHero(groupIndex, heroBaseId, heroBaseId);
            }
            starCalList = GetIntList("伤害星级加成");

            // Applies the condition to the heroes already on the board, since OnEvent only reacts
            // to later changes.
            HandleFieldHero();

            // For this one event id, the instance id is stored in the group big-skill table under
            // the hero id looked up by name.
            if (eventId == 3003422)
            {
                battleDataProxy.dicGroupbigSkillEventIds[BattleDefine.dicHeroIdByName["雪姬"]][groupIndex] = id;
            }
        }

        /// <summary>
        /// Recomputes the count value for the two red conditions when a hero changes; every other
        /// condition ignores this event. The return value is the same whichever branch runs.
        /// </summary>
        private long OnHeroChangeEvent(BattleEventCallParam _params, int eventType)
        {
            if (condition == "单方多个红莲最高星")
            {
                OnRedGodzillaEvent(_params);
            }
            else if (condition == "单方多个真红莲最高星")
            {
                OnRealRedGodzillaEvent(_params);
            }
            return 0;
        }

        /// <summary>
        /// Counts the red heroes on this group's board and divides by needRedOneNum; for example, 5
        /// red heroes with needRedOneNum 2 give 2. The new count is stored in groupSummon before
        /// the comparison, and only a change re-applies the count buffs to the first targetCount
        /// entries of topEntity.
        /// </summary>
        private void OnRealRedGodzillaEvent(BattleEventCallParam _params)
        {
            int _groupIndex = _params.groupIndex;
            if (groupIndex != _groupIndex)
            {
                return;
            }
            int summonNum = groupSummon[_groupIndex].num;
            int redNum = 0;
            // The pooled list is returned right after counting, so it is not held while buffs are
            // created.
            var heros = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(_groupIndex, heros);
            foreach (BattleHeroEntity hero in heros)
            {
                if (hero.GetEntityData().isRedGodzilla)
                {
                    redNum++;
                }
            }
            FindHeroEntityPool.Release(heros);
            int newSummonNum = IntMath.DivideFloor(redNum, needRedOneNum);
            groupSummon[_groupIndex].num = newSummonNum;
            if (newSummonNum != summonNum)
            {
                // Ranks past the end of topEntity are skipped, so fewer than targetCount heroes
                // get the buff when the list is short.
                for (int i = 0; i < targetCount; i++)
                {
                    if (topEntity.Count > i)
                    {
                        int rankNum = newSummonNum;
                        // A rank with a fixPerList entry gets the count scaled through
                        // BattleHelper.CalPctValue; other ranks get the raw count.
                        if (fixPerList != null && fixPerList.Count > i)
                        {
                            rankNum = BattleHelper.CalPctValue(newSummonNum, fixPerList[i]);
                        }

                        foreach (int buffId in numBuffIds)
                        {
                            BuffBase.Create(buffId, topEntity[i], new Dictionary<string, object>()
                            {
                                ["fixValue"] = rankNum,
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the count value from the live hero count of heroBaseId plus, when enabled,
        /// support heroes up to the configured limit. Example: 5 heroes and 2 supports under a
        /// limit of 3, with needOneNum 3, give floor(7 / 3) = 2, which is then capped by numLimit.
        /// As in the 真红莲 variant, buffs are re-applied to the top ranks only when the value
        /// changes.
        /// </summary>
        private void OnRedGodzillaEvent(BattleEventCallParam _params)
        {
            int _groupIndex = _params.groupIndex;
            if (groupIndex != _groupIndex)
            {
                return;
            }
            int summonNum = groupSummon[_groupIndex].num;
            // A missing live entry counts as zero heroes.
            int redNum = battleLiveHeroDataCtrl.GetHeroData(_groupIndex, heroBaseId)?.heroCount ?? 0;
            var supportToGodzilla = battleHeroEchoAttributeCtrl.GetSupportToGodzilla(_groupIndex);
            int supportNum = 0;
            if (isSupportToGodzilla && supportToGodzilla != null)
            {
                int limit = ConfigUtils.GetParamInt(supportToGodzilla, "limit");
                var heros = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(_groupIndex, heros);
                foreach (BattleHeroEntity hero in heros)
                {
                    // The limit check runs after the increment, so a limit of 0 or less still
                    // counts the first support hero before breaking out.
                    if (hero.IsSupport())
                    {
                        supportNum++;
                        if (supportNum >= limit)
                            break;
                    }
                }
                FindHeroEntityPool.Release(heros);
            }

            int realredNum = redNum + supportNum;
            
            // Example of the cap: a quotient of 5 with numLimit 3 stores 3, so further heroes
            // change nothing until the quotient drops below the cap.
            int newSummonNum = (math.min(IntMath.DivideFloor(realredNum, needOneNum), numLimit));
            groupSummon[_groupIndex].num = newSummonNum;
            if (newSummonNum != summonNum)
            {
                for (int i = 0; i < targetCount; i++)
                {
                    if (topEntity.Count > i)
                    {
                        int rankNum = newSummonNum;
                        if (fixPerList != null && fixPerList.Count > i)
                        {
                            rankNum = BattleHelper.CalPctValue(newSummonNum, fixPerList[i]);
                        }

                        foreach (int buffId in numBuffIds)
                        {
                            BuffBase.Create(buffId, topEntity[i], new Dictionary<string, object>()
                            {
                                ["fixValue"] = rankNum,
                            });
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Initial pass run once from OnAwake. Each branch mirrors the matching step-change handler
        /// but scans the board instead of reacting to one hero. Conditions with no branch here hold
        /// no buffs until their first event.
        /// </summary>
        private void HandleFieldHero()
        {
            // "最高星" scans both groups. The strict comparison keeps the first hero found among
            // equal highest stars, and heroes at step 0 never qualify because step starts at 0.
            if (condition == "最高星")
            {
                List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(1, heros);
                battleEntityProxy.GetHeroListByGroupIndex(2, heros);

                int step = 0;
                int tempHeroUnionId = 0;
                BattleHeroEntity tempHero = null;
                foreach (BattleHeroEntity hero in heros)
                {
                    if (battleChessProxy.IsVaildHero(hero.entityData.id))
                    {
                        if (step < hero.GetEntityData().step)
                        {
                            step = hero.GetEntityData().step;
                            tempHeroUnionId = hero.entityData.id;
                            tempHero = hero;
                        }
                    }
                }
                // Nothing is granted or recorded when no valid hero has a positive step.
                if (tempHeroUnionId > 0)
                {
                    foreach (int buffId in buffIds)
                    {
                        BuffBase.Create(buffId, tempHero,null);
                    }

                    maxStar = step;
                    maxStarEntityId = tempHeroUnionId;
                }

                FindHeroEntityPool.Release(heros);
            }
            else if (condition == "单方最高星")
            {
                // "单方最高星" scans only this group, with the heroBaseId and career filters applied
                // when they are non-zero. The result is stored per group in groupSummon, which
                // HandleGroupIndexMaxStar later compares against.
                List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
                int step = 0;
                int tempHeroUnionId = 0;
                BattleHeroEntity tempHero = null;
                foreach (BattleHeroEntity hero in heros)
                {
                    // Example: with heroBaseId 0 and career 2, any hero whose config career is 2
                    // passes; with both zero, every hero passes.
                    bool judeBaseId = true;
                    if (heroBaseId != 0)
                    {
                        judeBaseId = hero.entityData.baseId == heroBaseId;
                    }
                    if (career != 0)
                    {
                        judeBaseId = judeBaseId && (hero.GetConfigData().career == career);
                    }
                    
                    if (battleChessProxy.IsVaildHero(hero.entityData.id))
                    {
                        if (judeBaseId && step < hero.GetEntityData().step)
                        {
                            step = hero.GetEntityData().step;
                            tempHeroUnionId = hero.entityData.id;
                            tempHero = hero;
                        }
                    }
                }
                if (tempHeroUnionId != 0)
                {
                    if (buffIds != null)
                    {
                        foreach (int buffId in buffIds)
                        {
                            // fixValue comes from the event's params, with 1 as the default.
                            BuffBase.Create(buffId, tempHero,new Dictionary<string, object>
                            {
                                ["fixValue"] = ConfigUtils.GetParamInt(param,"fixValue",1)
                            });
                        }
                    }

                    if (passiveIds != null)
                    {
                        foreach (int passiveId in passiveIds)
                        {
                            Passive.Create(passiveId, tempHero);
                        }
                    }

                    groupSummon[groupIndex].maxStar = step;
                    groupSummon[groupIndex].maxStarEntityId = tempHeroUnionId;
                }

                // The control time is applied whether or not a holder was found.
                var controlTime = GetInt("英雄控制时长");
                if (controlTime != 0)
                {
                    battlePvpProxy.ChangeHeroControlTime(groupIndex, heroBaseId, controlTime);
                }

                FindHeroEntityPool.Release(heros);
            }
            else if (condition == "每星级")
            {
                // "每星级" example: weights [100, 150, 200] and star counts {1: 2, 2: 1, 3: 0} give
                // 200 + 150 + 0 = 350, and 350 / 100 gives 3. With "星级" 2 the count is floor(3 /
                // 2) = 1, then capped by "最大次数". Without weights, the raw starCount is used.
                BattleLiveHeroElement element = battleLiveHeroDataCtrl.GetHeroData(groupIndex, heroBaseId);
                int perHeroStep = GetInt("星级");
                int totalHeroStep = 0;
                if (element != null)
                {
                    if (starCalList != null)
                    {
                        for (int i = 0; i < element.dicStarHeroNum.Count; i++)
                        {
                            totalHeroStep += starCalList[i] * element.dicStarHeroNum[i + 1];
                        }
                        totalHeroStep = IntMath.DivideFloor(totalHeroStep, 100);
                    }
                    else
                    {
                        totalHeroStep = element.starCount;
                    }
                }
                int summonNum = Math.Min(IntMath.DivideFloor(totalHeroStep, perHeroStep), GetInt("最大次数"));
                // The count is stored even when it is zero, so HandlePerStar computes later
                // differences from it.
                groupSummon[groupIndex].num = summonNum;
                if (GetString("添加方式") == "重置")
                    isResetWay = true;

                // A zero count grants nothing, but isResetWay has already been set above, and
                // later events need it.
                if (summonNum <= 0)
                    return;

                // With a combo hero, the buffs go to it alone; otherwise each valid hero of
                // heroBaseId in this group gets them.
                if (virtualComboHero != null)
                {
                    foreach (int buffId in buffIds)
                    {
                        BuffBase.Create(buffId, virtualComboHero, new Dictionary<string, object>
                        {
                            ["fixValue"] = summonNum,
                        });
                    }
                }
                else
                {
                    List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros, 0, true);
                    foreach (BattleHeroEntity hero in heros)
                    {
                        if (battleChessProxy.IsVaildHero(hero.entityData.id) && heroBaseId == hero.entityData.baseId)
                        {
                            foreach (int buffId in buffIds)
                            {
                                BuffBase.Create(buffId, hero, new Dictionary<string, object>
                                {
                                    ["fixValue"] = summonNum,
                                });
                            }
                        }
                    }
                    FindHeroEntityPool.Release(heros);
                }
            }
            else if (condition == "全场星数")
            {
                // "全场星数" sets isVirtualComboHero here, and every later HandleAllStar call depends
                // on it.
                isVirtualComboHero = GetString("目标") == "虚拟英雄";
                BattleLiveHeroElement element = battleLiveHeroDataCtrl.GetHeroData(groupIndex, heroBaseId);
                int totalStar = 0;
                if (element != null)
                {
                    totalStar = element.starCount;
                }
                HandleAllStar(groupIndex, totalStar);
            }
            else if (condition == "单方全部最高星" || condition == "单方全部最低星")
            {
                // The extremum conditions share HandleGroupIndexAllExtremumStar with OnEvent, so
                // the initial pass and later events follow the same rules.
                HandleGroupIndexAllExtremumStar(groupIndex);
            }
            else if (condition == "单方多个真红莲最高星")
            {
                // "单方多个真红莲最高星" seeds topEntity with the valid red heroes, ordered by step through
                // AlgoUtils.SortBigThan. The first targetCount get buffIds with no parameter
                // dictionary; the count buffs are added later by OnRealRedGodzillaEvent and
                // HandleGroupIndexRealRedMaxStar.
                List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
                foreach (BattleHeroEntity hero in heros)
                {
                    if (hero.GetEntityData().isRedGodzilla 
                        && battleChessProxy.IsVaildHero(hero.entityData.id))
                    {
                        topEntity.Add(hero);
                    }
                }
                if (topEntity.Count > 0)
                {
                    topEntity.Sort((x1, x2) =>
                    {
                        return AlgoUtils.SortBigThan(x1.entityData.step, x2.entityData.step);
                    });
                    if (buffIds != null)
                    {
                        for (int i = 0; i < targetCount; i++)
                        {
                            if (topEntity.Count > i)
                            {
                                foreach (int buffId in buffIds)
                                {
                                    BuffBase.Create(buffId, topEntity[i]);
                                }
                            }
                        }
                    }

                }
                FindHeroEntityPool.Release(heros);
            }
        }

        /// <summary>
        /// Keeps a step-ordered list of this group's heroes and buffs the first needNum of them.
        /// topEntity starts empty for this condition and is filled only as step changes arrive.
        /// Example: list [A at 4, B at 2] and hero C rising to 3 becomes [A, C, B]; with needNum 2,
        /// A and C keep the buffs and B loses them.
        /// </summary>
        private void HandleMulMaxStar(BattleEventChangeHeroStepCallParam param)
        {
            if (param.groupIndex != groupIndex)
                return;

            // The cast assumes the entity that changed step is a BattleHeroEntity.
            BattleHeroEntity hero = (BattleHeroEntity)battleEntityProxy.GetEntity(param.heroUnionId);
            bool hadMaxStar = false;
            // The new ranking goes into a fresh list while topEntity is being iterated, and
            // entries that are no longer valid drop out.
            tempTopEntity = new List<BattleHeroEntity>();
            bool judeBaseId = true;
            foreach (BattleHeroEntity entity in topEntity)
            {
                if (battleChessProxy.IsVaildHero(entity.entityData.id))
                {
                    if (isVenom)
                    {
                        judeBaseId = hero.entityData.baseId == 40004;
                    }
                    // The changed hero's old slot is skipped, so it appears once, at its new
                    // position.
                    if (entity == hero)
                        continue;
                    // Inserting before the first lower entry keeps a highest-first order, provided
                    // topEntity was already in that order.
                    if (!hadMaxStar && param.newStep > entity.entityData.step && judeBaseId)
                    {
                        tempTopEntity.Add(hero);
                        hadMaxStar = true;
                    }
                    tempTopEntity.Add(entity);
                }
            }
            // A hero that was not inserted above anyone goes to the end. With isVenom, only heroes
            // of the fixed base id are added, so other heroes are left out entirely.
            if (!hadMaxStar)
            {
                judeBaseId = true;
                if (isVenom)
                {
                    judeBaseId = hero.entityData.baseId == 40004;
                }
                if (judeBaseId)
                {
                    tempTopEntity.Add(hero);
                }
            }
        
            // The first needNum entries get buffIds and every later entry has them marked removed,
            // so a hero pushed down a rank loses them.
            if (buffIds != null)
            {
                int num = 0;
                foreach (BattleHeroEntity entity in tempTopEntity)
                {
                    if (num < needNum)
                    {
                        foreach (int buffId in buffIds)
                        {
                            BuffBase.Create(buffId, entity);
                        }

                        num++;
                    }
                    else
                    {
                        foreach (int buffId in buffIds)
                        {
                            BuffBase buffBase = entity.GetBuffById(buffId);
                            if (buffBase != null)
                            {
                                buffBase.SetRemove(true);
                            }
                        }
                    }
                }
            }
            
            topEntity = tempTopEntity;
            // For venom, the ids of the top two entries, or 0 where an entry is missing, are
            // reported to battleDataProxy.
            if (isVenom)
            {
                int id1 = topEntity.Count >= 1 && topEntity[0] != null ? topEntity[0].entityData.id : 0;
                int id2 = topEntity.Count >= 2 && topEntity[1] != null ? topEntity[1].entityData.id : 0;
                battleDataProxy.ChangeVenomTop2(groupIndex, id1, id2);
            }
        }

        /// <summary>
        /// samestepNum counts the valid heroes that tie the running maximum after the first one,
        /// and it resets when a higher step appears. Example: steps 3, 3, 3 give 2, so every valid
        /// hero in the group gets the buffs; steps 3, 3 give 1, so the buffs are removed from all.
        /// The buffs therefore need at least three heroes sharing the highest step, and they apply
        /// to all valid heroes, not only the tied ones.
        /// </summary>
        private void HandleHadMulMaxStar(BattleEventChangeHeroStepCallParam param)
        {
            if (param.groupIndex != groupIndex)
                return;
            
            List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);

            int step = 0;
            int samestepNum = 0;
            foreach (BattleHeroEntity hero in heros)
            {
                if (battleChessProxy.IsVaildHero(hero.entityData.id))
                {
                    if (step < hero.entityData.step)
                    {
                        step = hero.entityData.step;
                        samestepNum = 0;
                    }
                    else if (step == hero.entityData.step)
                    {
                        samestepNum++;
                    }
                }
            }
            // The second pass grants or strips on every valid hero, based only on the tie count
            // from the first pass.
            foreach (BattleHeroEntity hero in heros)
            {
                if (battleChessProxy.IsVaildHero(hero.entityData.id))
                {
                    if (samestepNum > 1)
                    {
                        foreach (int buffId in buffIds)
                        {
                            BuffBase.Create(buffId, hero);
                        }
                    }
                    else
                    {
                        foreach (int buffId in buffIds)
                        {
                            BuffBase buffBase = hero.GetBuffById(buffId);
                            if (buffBase != null)
                            {
                                buffBase.SetRemove(true);
                            }
                        }
                    }
                }
            }

            FindHeroEntityPool.Release(heros);
        }

        /// <summary>
        /// Recomputes the "每星级" count as HandleFieldHero does and compares it with the count stored
        /// in groupSummon. Example: a stored 1 and a new 3 give fixValue 2 for the other matching
        /// heroes (3 with the reset way), while the hero that changed step gets the full 3.
        /// </summary>
        private void HandlePerStar(BattleEventChangeHeroStepCallParam param)
        {
            if (param.groupIndex != groupIndex)
                return;

            BattleLiveHeroElement element = battleLiveHeroDataCtrl.GetHeroData(groupIndex, heroBaseId);
            int perHeroStep = GetInt("星级");
            int totalHeroStep = 0;
            if (element != null)
            {
                if (starCalList != null)
                {
                    for(int i =0;i < element.dicStarHeroNum.Count;i++)
                    {
                        totalHeroStep += starCalList[i] * element.dicStarHeroNum[i+1];
                    }
                    totalHeroStep = IntMath.DivideFloor(totalHeroStep, 100);
                }
                else
                {
                    totalHeroStep = element.starCount;
                }
            }
            int newsummonNum = Math.Min(IntMath.DivideFloor(totalHeroStep, perHeroStep), GetInt("最大次数"));

            // The stored count is the baseline for the difference; the method writes the new count
            // back before it returns.
            int summonNum = groupSummon[groupIndex].num;
            int fixValue = newsummonNum - summonNum;


            // On the combo-hero path, an unchanged count stops early. A positive count creates the
            // buffs, a count of zero or less marks them removed, and the new count is stored
            // either way.
            if (virtualComboHero != null)
            {
                if (fixValue == 0)
                    return;
                if (isResetWay)
                    fixValue = newsummonNum;


                if (newsummonNum > 0)
                {
                    foreach (int buffId in buffIds)
                    {
                        BuffBase.Create(buffId, virtualComboHero, new Dictionary<string, object>
                        {
                            ["fixValue"] = fixValue,
                        });

                    }
                }
                else
                {
                    foreach (int buffId in buffIds)
                    {
                        var buffBase = virtualComboHero.GetBuffById(buffId);
                        if (buffBase != null)
                        {
                            buffBase.SetRemove(true);
                        }
                    }
                }
                groupSummon[groupIndex].num = newsummonNum;
                return;
            }

            // The changed hero is excluded in this loop because it receives newsummonNum below.
            if (fixValue != 0)
            {
                if (isResetWay)
                    fixValue = newsummonNum;

                List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros, 0, true);
                foreach (BattleHeroEntity hero in heros)
                {
                    // Only valid heroes of heroBaseId other than the changed one get the
                    // difference.
                    if (battleChessProxy.IsVaildHero(hero.entityData.id) && param.heroUnionId != hero.entityData.id && heroBaseId == hero.entityData.baseId)
                    {
                        foreach (int buffId in buffIds)
                        {
                            BuffBase.Create(buffId, hero, new Dictionary<string, object>()
                            {
                                ["fixValue"] = fixValue
                            });
                        }
                    }
                }

                FindHeroEntityPool.Release(heros);
            }

            // The changed hero gets its buffs whenever the count is positive, even when the count
            // did not change.
            if (newsummonNum > 0)
            {
                BattleBaseEntity hero = battleEntityProxy.GetEntity(param.heroUnionId);
                foreach (int buffId in buffIds)
                {
                    BuffBase.Create(buffId, hero, new Dictionary<string, object>()
                    {
                        ["fixValue"] = newsummonNum,
                    });
                }
            }

            
            groupSummon[groupIndex].num = newsummonNum;
        }

        /// <summary>
        /// Dispatches a step-change event by condition; each condition with a dedicated handler
        /// returns right after it. The remaining conditions, including "全场星数" and the summon types,
        /// first refresh the per-group star and hero counts from live data. Those counts are
        /// therefore tracked for both groups, although HandleAllStar only acts on this group.
        /// </summary>
        private long OnEvent(BattleEventCallParam _param,int eventType)
        {
            // The cast assumes step-change events carry BattleEventChangeHeroStepCallParam. The
            // red handlers take the base type but read the same heroUnionId and newStep fields.
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_param;
 
            if (condition == "最高星")
            {
                HandleMaxStar(param);
                return 1;
            }
            else if (condition == "单方最高星")
            {
                HandleGroupIndexMaxStar(param);
                return 1;
            }
            else if (condition == "单方多个红莲最高星")
            {
                HandleGroupIndexRedMaxStar(_param);
                return 1;
            }
            else if (condition == "单方多个真红莲最高星")
            {
                HandleGroupIndexRealRedMaxStar(_param);
                return 1;
            }
            else if (condition == "唯一单方最高星")
            {
                HandleGroupIndexOnlyMaxStar(param);
                return 1;
            }
            else if (condition == "同星个数")
            {
                HandleGroupIndexSameStarMax(param);
                return 1;
            }
            else if (condition == "同最高星目标")
            {
                HandleGroupIndexSameTarget(param);
                return 1;
            }
            else if (condition == "每星级")
            {
                HandlePerStar(param);
                return 1;
            }
            else if (condition == "有多个最高星")
            {
                HandleHadMulMaxStar(param);
                return 1;
            }
            else if (condition == "单方全部最高星" || condition == "单方全部最低星")
            {
                HandleGroupIndexAllExtremumStar (param.groupIndex);
                return 1;
            }
            else if (condition == "单方多个最高星")
            {
                HandleMulMaxStar(param);
                return 1;
            }

            // This local shadows the field, so the writes below go to the event's group rather
            // than to this instance's group.
            int groupIndex = param.groupIndex;
            BattleLiveHeroElement element = battleLiveHeroDataCtrl.GetHeroData(groupIndex, heroBaseId);
            // With no live data for heroBaseId, nothing is updated.
            if (element == null)
            {
                return 1;
            }
            int star = element.starCount;
            int heroNum = element.heroCount;
            this.dicStarNum = element.dicStarHeroNum;

            groupSummon[groupIndex].heroCount = heroNum;
            // The previous star total is kept so the summon types below act only when a threshold
            // is crossed.
            int oldstar = groupSummon[groupIndex].heroStar;
            groupSummon[groupIndex].heroStar = star;

            if (condition == "全场星数")
            {
                HandleAllStar(groupIndex, star);
            }
            else
            {
                string type = GetString("类型");
                int value = GetInt("数值");
                // "大于召唤" summons one unit when the total first reaches "数值". For example, with
                // "数值" 6, a change from 5 to 7 summons and a change from 7 to 8 does not; it fires
                // again only after the total drops below 6 and rises back.
                if (type == "大于召唤")
                {
                    if (star >= value && oldstar < value)
                    {
                        CreateUnit(groupIndex, 0, 1, GetInt("单位ID"));
                    }
                }
                // "存在英雄" turns the timed summons on when the hero first appears and off when it is
                // gone, resetting the timer and display flags either way.
                if (type == "存在英雄")
                {
                    if (star > 0 && oldstar <= 0)
                    {
                        groupSummon[groupIndex].canSummon = true;
                        groupSummon[groupIndex].relCD = 0;
                        groupSummon[groupIndex].relShow = false;
                        groupSummon[groupIndex].gridShow = false;
                    }
                    else if (star <= 0 && oldstar > 0)
                    {
                        groupSummon[groupIndex].canSummon = false;
                        groupSummon[groupIndex].relCD = 0;
                        groupSummon[groupIndex].relShow = false;
                        groupSummon[groupIndex].gridShow = false;
                    }
                }
            }

            return 1;
        }

        /// <summary>
        /// The angel logic runs only when a big skill id is configured. CheckMaxStarAngel runs
        /// first so that the skill uses a refreshed holder.
        /// </summary>
        protected override void OnUpdate(int delta)
        {
            if (angelBigSkillId != 0)
            {
                 CheckMaxStarAngel();
                 HandleAngelBigSKill(delta);
            }
            // Both entries are visited, but the timer only advances for this instance's own group,
            // and only while canSummon is set.
            for (int index = 1; index <= 2; index++)
            {
                GroupSummonElement element = groupSummon[index];
           
                if (element.canSummon && groupIndex == index)
                {
                    element.relCD = element.relCD + delta;

                    // For group 1 in single mode, the reversed path is rebuilt when the changed
                    // line differs. path[1] to path[3] are read, so the line needs at least four
                    // grids.
                    if (battleProxy.IsSingle() && index == 1)
                    {
                        var line = battlePvpProxy.GetChangeLine(2, 2);
                        if (oldLineId != line)
                        {
                            var linegrids = battleLevelProxy.GetLineGrids(line);
                            List<int> path = new List<int>();
                            linegrids.ReverseForeach(grid => { path.Add(grid); });
                            copLineId = battlePvpProxy.SetSpecReverseLine(1, path, GetInt("单位ID"), 2);
                            headGrid = path[1];
                            gridIndex = 2;
                            oldLineId = line;
                            VInt3 v = BattleUtils.GetGridPosByOffset(path[2], path[3], 0, BattleDefine.GridOffsetDir.none, path[1], battleProxy.battleType);
                            element.targetGrid = headGrid;
                            element.x = v.x;
                            element.z = v.z;
                        }                        
                    }

                    // Example: "召唤间隔" 5000 and "表现时间" 1000 play the animation once relCD reaches
                    // 4000; "出场时间" works the same way for the entry effect. A time of zero skips
                    // that stage.
                    if (GetInt("表现时间") != 0 && !element.relShow)
                    {
                        if (element.relCD >= GetInt("召唤间隔") - GetInt("表现时间"))
                        {
                            PlaySummonAnim(index, element.targetGrid);
                            element.relShow = true;

                        }
                    }

                    if (GetInt("出场时间") != 0 && !element.gridShow)
                    {
                        if (element.relCD >= GetInt("召唤间隔") - GetInt("出场时间"))
                        {
                            int specialValue = GetInt("出场特效");
                            // Only effect values 3, 4 and 5 show an effect; any other value still
                            // marks the stage as done.
                            if (specialValue == 3)
                            {
                                MapEffect.Instance.ShowMonsterEnterEffect3(element.targetGrid, element.x, element.z);
                            }
                            else if (specialValue == 4)
                            {
                                MapEffect.Instance.ShowMonsterEnterEffect4(element.targetGrid, element.x, element.z);
                            }
                            else if (specialValue == 5)
                            {
                                MapEffect.Instance.ShowMonsterEnterEffect5(element.targetGrid, element.x, element.z);
                            }
                            element.gridShow = true;
                        }
                    }

                    // Rows of "召唤单位" map a hero count in column 0 to a unit id in column 1. The
                    // first matching row wins; otherwise "单位ID" is used.
                    if (element.relCD >= GetInt("召唤间隔"))
                    {

                        int baseId = GetInt("单位ID");
                        List<List<int>> aryspecs = GetInt2DList("召唤单位");
                        if (aryspecs != null)
                        {
                            foreach (List<int> spec in aryspecs)
                            {
                                if (spec[0] == element.heroCount)
                                {
                                    baseId = spec[1];
                                    break;
                                }
                            }
                        }
                        // The unit takes the group's last star total as its step, and resetting
                        // the timer and flags starts the next cycle.
                        CreateUnit(index, groupSummon[index].heroStar, gridIndex, baseId);
                        element.relCD = 0;
                        element.relShow = false;
                        element.gridShow = false;
                   
                    }
                    
                }
            }
        }
        /// <summary>
        /// When "表现Buff" is set, records the target grid on each valid hero of heroBaseId in the
        /// given group and gives it that buff; a value of 0 turns this off.
        /// </summary>
        private void PlaySummonAnim(int groupIndex,int grid)
        {
            int perBuff = GetInt("表现Buff");
            if (perBuff == 0)
            {
                return;
            }
            List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
            foreach (BattleHeroEntity hero in heros)
            {
                if (hero.entityData.baseId == heroBaseId && battleChessProxy.IsVaildHero(hero.entityData.id))
                {
                    hero.GetEntityData().placeGird = grid;
                    BuffBase.Create(perBuff, hero);
                }
            }
            FindHeroEntityPool.Release(heros);
        }
        /// <summary>
        /// Queues a unit for the opposite group as a frame action instead of spawning it directly.
        /// The line defaults by group, PvE uses the cached reversed line, and single mode rebuilds
        /// that line when the changed line differs.
        /// </summary>
        private void CreateUnit(int groupIndex,int step,int gridIndex,int baseId)
        {
            int otherGroupIndex = groupIndex == 1 ? 2 : 1;
            int lineId = otherGroupIndex == 1 ? 4 : 11;
            if (battleProxy.IsPve())
            {
                lineId = copLineId;
            }
            else if (battleProxy.IsSingle())
            {
                var line = battlePvpProxy.GetChangeLine(2, 2);
                if (oldLineId == line)
                {
                    lineId = copLineId;
                }
                else
                {
                    var linegrids = battleLevelProxy.GetLineGrids(line);
                    List<int> path = new List<int>();
                    linegrids.ReverseForeach(grid => { path.Add(grid); });
                    copLineId = battlePvpProxy.SetSpecReverseLine(1, path, GetInt("单位ID"), 2);
                    gridIndex = 2;
                    headGrid = path[gridIndex];
                    this.gridIndex = gridIndex;
                    oldLineId = line;
                    lineId = copLineId;
                }
            }


            // Round and gate id are captured now and travel with the action.
            int round = battlePvpProxy.round;
            int gateId = battlePvpProxy.curGateId;
            int relatedLevFactor = 100;
            int relatedLevFixValue = 0;
            int relatedLevAtkFactor = 100;
            int relatedLevAtkFixValue = 0;
            int relatedMoveSpeedFactor = 100;
            // A step of 0 keeps the neutral factors (100) and fix values (0). Otherwise the summon
            // config keyed by base id and step supplies the PvP or PvE columns, and the move speed
            // factor falls back to 100 when no row is found.
            if(step != 0)
            {
   
                BattleSummonInfo summonBattleData = battleConfigProxy.GetBattleData_data_get_summon(Define.ConfigKey(baseId, step));
                if(summonBattleData != null)
                {
                    bool isPvp = battleProxy.IsPvp();
                    relatedLevFactor = isPvp ? summonBattleData.pvp_factor : summonBattleData.pve_factor;
                    relatedLevFixValue = isPvp ? summonBattleData.pvp_fix_value : summonBattleData.pve_fix_value;
                    relatedLevAtkFactor = isPvp ? summonBattleData.pvp_atk_factor : summonBattleData.pve_atk_factor;
                    relatedLevAtkFixValue = isPvp ? summonBattleData.pvp_atk_fix_value : summonBattleData.pve_atk_fix_value;
                }
                relatedMoveSpeedFactor = summonBattleData != null ? summonBattleData.move_speed_factor : 100;
                
            }

            int mergeHpBuff = GetInt("合成生命加成");
            int maxMergeHpBuff = GetInt("合成生命加成上限");
            int mergeCount = 0;
            // Merge bonus example: "合成生命加成" 10 and a merge count of 4, reduced by one to 3, give
            // fix = min(30, "合成生命加成上限"). With a cap of 25, a factor of 100 becomes 125. A factor
            // of 0 stays 0; in cooperate or single mode that case instead raises the fix value by
            // the same percent, so 200 becomes 200 + floor(200 * 25 / 100) = 250.
            if (mergeHpBuff != 0 && maxMergeHpBuff > 0)
            {
                mergeCount = battlePvpProxy.GetMergeCount(groupIndex, heroBaseId);
                //传入的貌似不应包含进去
                mergeCount = Math.Max(0, mergeCount - 1);
                int fix = Math.Min(mergeHpBuff * mergeCount, maxMergeHpBuff);
                relatedLevFactor = relatedLevFactor == 0 ? 0 : (relatedLevFactor + fix);

                if (battleProxy.IsCooperate() || battleProxy.IsSingle() )
                {
                    if (relatedLevFactor == 0)
                    {
                        relatedLevFixValue += (IntMath.DivideFloor(relatedLevFixValue * fix, 100));
                    }
                }
            }

            BattleHeroAttr battleHeroAttr = battleProxy.GetGroupIndexRoleAttrByBaseId(groupIndex, heroBaseId);
            if (battleHeroAttr != null)
            {
                _ = battleHeroAttr.baseData.spec_attr;
            }
            int parentEntityId = 0;
            // When several valid heroes of heroBaseId exist, the last one in the list becomes the
            // parent; with none, the parent id stays 0.
            List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
            foreach (BattleHeroEntity hero in heros)
            {
                if (hero.entityData.baseId == heroBaseId && battleChessProxy.IsVaildHero(hero.entityData.id))
                {
                    parentEntityId = hero.entityData.id;
                }
            }
            FindHeroEntityPool.Release(heros);
            
            CreateOppositeUnitFrameAction action = new CreateOppositeUnitFrameAction()
            {
                round = round,
                gateId = gateId,
                baseId = baseId,
                lineId = lineId,
                groupIndex = otherGroupIndex,
                gridIndex = gridIndex,
                hasTransmitEffect = false,
                parentEntityId = parentEntityId,
                relatedLevFactor = relatedLevFactor,
                relatedLevFixValue = relatedLevFixValue,
                step = step,
                relatedMoveSpeedFactor = relatedMoveSpeedFactor,
                mergeCount = mergeCount,
                relatedLevAtkFactor = relatedLevAtkFactor,
                relatedLevAtkFixValue = relatedLevAtkFixValue,
            };

            // The queued action carries every computed value, so later changes to these fields do
            // not affect it.
            battleFrameActionCtrl.AddCreateOppositeUnit(action);
        }

        /// <summary>
        /// Grants the buffs when the star total reaches the threshold and marks them removed
        /// otherwise. The threshold is "星级", or the tornado override "value" when "修改星级" is "是".
        /// Buffs go either to the combo hero or to each valid hero of heroBaseId in this group.
        /// </summary>
        private void HandleAllStar(int groupIndex,int allStar)
        {
            if (groupIndex != this.groupIndex)
                return;

            int starNum = GetInt("星级");
            if (GetString("修改星级") == "是")
            {
                // Without an override entry, or without a "value" key, the configured "星级" stays
                // in place.
                var dic = battleHeroEchoAttributeCtrl.GetFixTornadoEvent(groupIndex);
                if (dic != null)
                {
                    if(dic.TryGetValue("value",out var temp))
                    {
                        starNum = temp;
                    }
                }
            }


            if (isVirtualComboHero)
            {
                BattleHeroEntity hero = battlePvpProxy.GetComboHero(groupIndex, heroBaseId, heroBaseId);
                if (allStar >= starNum)
                {
                    foreach (int buffId in buffIds)
                    {
                        BuffBase.Create(buffId, hero);
                    }
                }
                else if (hero != null)
                {
                    foreach (int buffId in buffIds)
                    {
                        var buffObj = hero.GetBuffById(buffId);
                        if (buffObj != null)
                        {
                            buffObj.SetRemove(true);
                        }

                    }
                }
            }
            else
            {
                List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
                // Every valid matching hero is checked on each call, so heroes that joined since
                // the last event are brought to the same state.
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros,0,true);
                foreach (BattleHeroEntity hero in heros)
                {
                    if (battleChessProxy.IsVaildHero(hero.entityData.id) && heroBaseId == hero.entityData.baseId)
                    {
                        if (allStar >= starNum)
                        {
                            foreach (int buffId in buffIds)
                            {
                                BuffBase.Create(buffId, hero);
                            }
                        }
                        else
                        {
                            foreach (int buffId in buffIds)
                            {
                                var buffObj = hero.GetBuffById(buffId);
                                if (buffObj != null)
                                {
                                    buffObj.SetRemove(true);
                                }

                            }
                        }

                    }
                }
                FindHeroEntityPool.Release(heros);
            }

        }

        /// <summary>
        /// Moves the buffs to the stepped hero only when its new step is strictly above the
        /// recorded maximum across both groups, so a tie leaves the holder in place. Example: with
        /// the holder at 3, another hero reaching 3 changes nothing, while reaching 4 strips the
        /// old holder and buffs the new one.
        /// </summary>
        private void HandleMaxStar(BattleEventChangeHeroStepCallParam param)
        {
            int newStep = param.newStep;
            int tempheroStar = maxStar;
            int tempHeroUnionId = maxStarEntityId;
            List<int> tempBuffIds = buffIds;
            int heroUnionId = param.heroUnionId;
            if (newStep > tempheroStar)
            {
                BattleBaseEntity oldHero = null;
                // The old holder is stripped only while it is still valid.
                if (tempHeroUnionId > 0 && battleChessProxy.IsVaildHero(tempHeroUnionId))
                {
                    oldHero = battleEntityProxy.GetEntity(tempHeroUnionId);
                }
                BattleBaseEntity newHero = battleEntityProxy.GetEntity (heroUnionId);
                foreach (int buffId in tempBuffIds)
                {
                    if (oldHero != null)
                    {
                        var buffObj = oldHero.GetBuffById(buffId);
                        if (buffObj != null)
                        {
                            buffObj.SetRemove(true);
                        }

                    }
                    BuffBase.Create(buffId, newHero);
                }
                maxStar = newStep;
                maxStarEntityId = heroUnionId;
            }
            else if (tempHeroUnionId > 0 && !battleChessProxy.IsVaildHero(tempHeroUnionId))
            {
                // When the recorded holder has left and no new maximum arrived, both groups are
                // rescanned and the highest valid hero receives the buffs.
                List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(1, heros);
                battleEntityProxy.GetHeroListByGroupIndex(2, heros);
                tempheroStar = 0;
                tempHeroUnionId = 0;
                BattleBaseEntity tempHero = null;
                foreach (BattleHeroEntity hero in heros)
                {
                    if (battleChessProxy.IsVaildHero(hero.entityData.id))
                    {
                        if (tempheroStar < hero.GetEntityData().step)
                        {
                            tempheroStar = hero.GetEntityData().step;
                            tempHeroUnionId = hero.entityData.id;
                            tempHero = hero;
                        }
                    }
                }
                if (tempHeroUnionId > 0)
                {
                    foreach (int buffId in tempBuffIds)
                    {
                        BuffBase.Create(buffId, tempHero);
                    }
                    maxStar = tempheroStar;
                    maxStarEntityId = tempHeroUnionId;
                }
                FindHeroEntityPool.Release(heros);
            }
        }

        /// <summary>
        /// Ranks this group's heroes of heroBaseId with red heroes ahead of the rest, and higher
        /// steps first within each kind. A red hero is inserted before the first entry that is not
        /// red or has a lower step; a non-red hero goes before the first non-red entry with a lower
        /// step. The first targetCount ranks get buffIds with the event's fixValue and numBuffIds
        /// with the stored count, both scaled per rank by fixPerList.
        /// </summary>
        private void HandleGroupIndexRedMaxStar(BattleEventCallParam param)
        {
            BattleHeroEntity hero = (BattleHeroEntity)battleEntityProxy.GetEntity(param.heroUnionId);

            int groupIndex = param.groupIndex;
            if (groupIndex != this.groupIndex)
            {
                return;
            }
            bool hadMaxStar = false;
            // A fresh list is built so that entries no longer valid drop out and the changed hero
            // is placed once.
            tempTopEntity = new List<BattleHeroEntity>();
            foreach (BattleHeroEntity entity in topEntity)
            {
                if (battleChessProxy.IsVaildHero(entity.entityData.id))
                {
                    if (entity == hero)
                        continue;
                    // Heroes of another base id are never inserted, but entries already in the
                    // list are kept.
                    if (!hadMaxStar && hero.entityData.baseId == heroBaseId)
                    {
                        if (hero.GetEntityData().isRedGodzilla)
                        {
                            hadMaxStar = !entity.GetEntityData().isRedGodzilla || param.newStep > entity.entityData.step;
                        }
                        else
                        {
                            hadMaxStar = !entity.GetEntityData().isRedGodzilla && param.newStep > entity.entityData.step;
                        }
                        
                        
                        if (hadMaxStar)
                        {
                            tempTopEntity.Add(hero);
                        }
                    }
                        
                    tempTopEntity.Add(entity);   
                }
            }
            // A matching hero that was not placed above anyone joins at the end.
            if (!hadMaxStar && hero.entityData.baseId == heroBaseId)
            {
                tempTopEntity.Add(hero);
            }

            int num = 0;
            for (int i = 0; i < tempTopEntity.Count; i++)
            {
                BattleHeroEntity entity = tempTopEntity[i];
                if (num < targetCount)
                {
                    // A null fixValue is passed through unscaled.
                    int? fixValue = param.fixValue;
                    if (fixPerList != null && fixPerList.Count > i && fixValue != null)
                    {
                        fixValue = BattleHelper.CalPctValue(fixValue.Value, fixPerList[i]);
                    }
                    foreach (int buffId in buffIds)
                    {
                        BuffBase.Create(buffId, entity, new Dictionary<string, object>()
                        {
                            ["fixValue"] = fixValue
                        });
                    }
                    // The count comes from the stored group value written by OnRedGodzillaEvent,
                    // so a step change re-applies it to the new ranks.
                    int finalNum = groupSummon[groupIndex].num;
                    if (fixPerList != null && fixPerList.Count > i)
                    {
                        // godzillaFixPer records the rank percentage on the hero: the fixPerList
                        // entry when there is one, 100 without one, and 0 outside the top ranks.
                        entity.GetEntityData().godzillaFixPer = fixPerList[i];
                        finalNum = BattleHelper.CalPctValue(finalNum, fixPerList[i]);
                    }
                    else
                    {
                        entity.GetEntityData().godzillaFixPer = 100;
                    }
                    // A count of zero skips the count buffs without removing any.
                    if (finalNum > 0)
                    {
                        foreach (int buffId in numBuffIds)
                        {
                            BuffBase.Create(buffId, entity, new Dictionary<string, object>()
                            {
                                ["fixValue"] = finalNum,
                            });
                        }
                    }
                        
                    num++;
                }
                else
                {
                    // Heroes outside the top ranks lose both buff sets.
                    entity.GetEntityData().godzillaFixPer = 0;
                    foreach (int buffId in buffIds)
                    {
                        BuffBase buffBase = entity.GetBuffById(buffId);
                        if (buffBase != null)
                        {
                            buffBase.SetRemove(true);
                        }
                    }
                    foreach (int buffId in numBuffIds)
                    {
                        BuffBase buffBase = entity.GetBuffById(buffId);
                        if (buffBase != null)
                        {
                            buffBase.SetRemove(true);
                        }
                    }
                }
            }
            topEntity = tempTopEntity;
        }

        /// <summary>
        /// Uses the same ranking as the red variant, but membership depends on the red flag alone:
        /// a red hero is reinserted before the first entry with a lower step. A hero that is no
        /// longer red is neither skipped nor reinserted, so it keeps its old slot if it had one.
        /// Buff lists are null-checked here, and buffIds carry no fixValue.
        /// </summary>
        private void HandleGroupIndexRealRedMaxStar(BattleEventCallParam param)
        {
            BattleHeroEntity hero = (BattleHeroEntity)battleEntityProxy.GetEntity(param.heroUnionId);

            int groupIndex = param.groupIndex;
            if (this.groupIndex != groupIndex)
            {
                return;
            }
            bool hadMaxStar = false;
            tempTopEntity = new List<BattleHeroEntity>();
            foreach (BattleHeroEntity entity in topEntity)
            {
                if (battleChessProxy.IsVaildHero(entity.entityData.id))
                {
                    if (entity == hero && hero.GetEntityData().isRedGodzilla)
                        continue;
                    if ((!hadMaxStar)&&hero.GetEntityData().isRedGodzilla && param.newStep > entity.entityData.step)
                    {
                        hadMaxStar = true;
                        tempTopEntity.Add(hero);
                    }

                    tempTopEntity.Add(entity);
                }
            }
            if ((!hadMaxStar) && hero.GetEntityData().isRedGodzilla)
            {
                tempTopEntity.Add(hero);
            }

            int num = 0;
            for (int i = 0; i < tempTopEntity.Count; i++)
            {
                BattleHeroEntity entity = tempTopEntity[i];
                if (num < targetCount)
                {
                    if (buffIds != null)
                    {
                        foreach (int buffId in buffIds)
                        {
                            BuffBase.Create(buffId, entity);
                        }
                    }

                    if (numBuffIds != null)
                    {
                        // The stored count is scaled per rank, so rank 0 with a fixPerList entry
                        // of 50 and a count of 4 gets the value CalPctValue returns for 4 and 50.
                        int finalNum = groupSummon[groupIndex].num;
                        if (fixPerList != null && fixPerList.Count > i)
                        {
                            finalNum = BattleHelper.CalPctValue(finalNum, fixPerList[i]);
                        }
                        if (finalNum > 0)
                        {
                            foreach (int buffId in numBuffIds)
                            {
                                BuffBase.Create(buffId, entity, new Dictionary<string, object>()
                                {
                                    ["fixValue"] = finalNum,
                                });
                            }
                        }
                    }
                    num++;
                }
                else
                {
                    if (buffIds != null)
                    {
                        foreach (int buffId in buffIds)
                        {
                            BuffBase buffBase = entity.GetBuffById(buffId);
                            if (buffBase != null)
                            {
                                buffBase.SetRemove(true);
                            }
                        }
                    }

                    if (numBuffIds != null)
                    {
                        foreach (int buffId in numBuffIds)
                        {
                            BuffBase buffBase = entity.GetBuffById(buffId);
                            if (buffBase != null)
                            {
                                buffBase.SetRemove(true);
                            }
                        }
                    }
                }
            }
            topEntity = tempTopEntity;
        }

        /// <summary>
        /// With isAngelPossess, step changes from the other group are handled too, against that
        /// group's own record in groupSummon; they update passives and the record but grant no
        /// buffIds.
        /// </summary>
        private void HandleGroupIndexMaxStar(BattleEventChangeHeroStepCallParam param)
        {
            int heroUnionId = param.heroUnionId;
            BattleHeroEntity hero = (BattleHeroEntity)battleEntityProxy.GetEntity(heroUnionId);

            int groupIndex = param.groupIndex;
            if (groupIndex != this.groupIndex && !isAngelPossess)
            {
                return;
            }

            bool isPossess = isAngelPossess && groupIndex != this.groupIndex;

            int newStep = param.newStep;
            int tempheroStar = groupSummon[groupIndex].maxStar;
            int tempHeroUnionId = groupSummon[groupIndex].maxStarEntityId;
            int angelPossessId = battlePvpProxy.GetAngelPossessId(groupIndex);
            // A saved angel possess id whose hero is no longer valid is cleared before the
            // comparison.
            if (isAngelPossess && angelPossessId != 0)
            {
                if (!battleChessProxy.IsVaildHero(angelPossessId))
                {
                    battlePvpProxy.SaveAngelPossessId(groupIndex, 0);
                }
            }
            bool judeBaseId = true;
            if (heroBaseId != 0)
            {
                judeBaseId = hero.entityData.baseId == heroBaseId;
            }
            if (career != 0)
            {
                judeBaseId = judeBaseId && (hero.GetConfigData().career == career);
            }

            // A strictly higher star moves the buffs and passives from the still-valid old holder
            // to this hero. Otherwise, a holder that has left triggers a rescan of the group with
            // the same filters.
            if (newStep > tempheroStar && judeBaseId)
            {
                BattleHeroEntity oldHero = null;
                if (tempHeroUnionId > 0 && battleChessProxy.IsVaildHero(tempHeroUnionId))
                {
                    oldHero = (BattleHeroEntity)battleEntityProxy.GetEntity(tempHeroUnionId);
                }
                if (buffIds != null && !isPossess)
                {
                    foreach (int buffId in buffIds)
                    {
                        if (oldHero != null)
                        {
                            var buffObj = oldHero.GetBuffById(buffId);
                            if (buffObj != null)
                            {
                                buffObj.SetRemove(true);
                            }
                        }
                        BuffBase.Create(buffId, hero, new Dictionary<string, object>
                        {
                            ["fixValue"] = ConfigUtils.GetParamInt(this.param,"fixValue",1)
                        });
                    }
                }

                if (passiveIds != null)
                {
                    foreach (int passiveId in passiveIds)
                    {
                        if (oldHero != null)
                        {
                            var passive = oldHero.GetPassive(passiveId);
                            if (passive != null)
                            {
                                passive.SetRemove(true);
                            }
                        }
                        
                        Passive.Create(passiveId, hero);
                    }
                }
                
                // The record follows the new holder even in the possess case, where no buffs were
                // granted.
                groupSummon[groupIndex].maxStar = newStep;
                groupSummon[groupIndex].maxStarEntityId = heroUnionId;
            }
            else if (tempHeroUnionId > 0 && !battleChessProxy.IsVaildHero(tempHeroUnionId))
            {
                List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
                tempheroStar = 0;
                tempHeroUnionId = 0;
                BattleHeroEntity tempHero = null;
                foreach (BattleHeroEntity temp in heros)
                {
                    bool judges = true;
                    if (heroBaseId != 0)
                    {
                        judges = temp.entityData.baseId == heroBaseId;
                    }
                    if (career != 0)
                    {
                        judges = judges && (temp.GetConfigData().career == career);
                    }
                    if (battleChessProxy.IsVaildHero(temp.entityData.id) && judges)
                    {
                        if (tempheroStar < temp.GetEntityData().step)
                        {
                            tempheroStar = temp.GetEntityData().step;
                            tempHeroUnionId = temp.entityData.id;
                            tempHero = temp;
                        }
                    }
                }
                FindHeroEntityPool.Release(heros);
                if (tempHeroUnionId > 0)
                {
                    if (buffIds != null && !isPossess)
                    {
                        foreach (int buffId in buffIds)
                        {
                            BuffBase.Create(buffId, tempHero, new Dictionary<string, object>
                            {
                                ["fixValue"] = ConfigUtils.GetParamInt(this.param,"fixValue",1)
                            });
                        }
                    }

                    if (passiveIds != null)
                    {
                        foreach (int passiveId in passiveIds)
                        {
                            Passive.Create(passiveId, tempHero);
                        }
                    }

                    groupSummon[groupIndex].maxStar = tempheroStar;
                    groupSummon[groupIndex].maxStarEntityId = tempHeroUnionId;
                }
            }
        }

        /// <summary>
        /// Keeps the buffs on a unique top hero. Example: with the holder at 3, another hero
        /// reaching 3 strips the holder and records id 0, so nobody holds them; a later step to 4
        /// passes the &gt;= test and, with no old holder, buffs that hero.
        /// </summary>
        private void HandleGroupIndexOnlyMaxStar(BattleEventChangeHeroStepCallParam param)
        {
            int heroUnionId = param.heroUnionId;
            BattleHeroEntity hero = (BattleHeroEntity)battleEntityProxy.GetEntity(heroUnionId);

            int groupIndex = param.groupIndex;
            if (groupIndex != 0 && groupIndex != this.groupIndex)
            {
                return;
            }

            int newStep = param.newStep;
            int tempheroStar = groupSummon[groupIndex].maxStar;
            int tempHeroUnionId = groupSummon[groupIndex].maxStarEntityId;
            if (newStep >= tempheroStar )
            {
                bool isEqual = newStep == tempheroStar;
                BattleHeroEntity oldHero = null;
                if (tempHeroUnionId != 0 && battleChessProxy.IsVaildHero(tempHeroUnionId))
                {
                    oldHero = (BattleHeroEntity)battleEntityProxy.GetEntity(tempHeroUnionId);
                }
                
                foreach (int buffId in buffIds)
                {
                    if (oldHero != null)
                    {
                        var buffObj = oldHero.GetBuffById(buffId);
                        if (buffObj != null)
                        {
                            buffObj.SetRemove(true);
                        }

                    }

                    if (!isEqual)
                    {
                        BuffBase.Create(buffId, hero);
                    }
                }
                if (isEqual)
                {
                    groupSummon[groupIndex].maxStar = newStep;
                    groupSummon[groupIndex].maxStarEntityId = 0;
                }
                else
                {
                    groupSummon[groupIndex].maxStar = newStep;
                    groupSummon[groupIndex].maxStarEntityId = heroUnionId;
                }
            }
            else if (tempHeroUnionId != 0 && !battleChessProxy.IsVaildHero(tempHeroUnionId))
            {
                List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
                tempheroStar = 0;
                tempHeroUnionId = 0;
                BattleHeroEntity tempHero = null;
                // Rescan example: steps 3, 3, 2 leave no holder, because the second 3 clears the
                // candidate; steps 3, 4, 4 also leave none.
                foreach (BattleHeroEntity temp in heros)
                {
                    if (battleChessProxy.IsVaildHero(temp.entityData.id))
                    {
                        if (tempheroStar < temp.entityData.step)
                        {
                            tempheroStar = temp.entityData.step;
                            tempHeroUnionId = temp.entityData.id;
                            tempHero = temp;
                        }
                        else if (tempheroStar == temp.entityData.step)
                        {
                            tempHeroUnionId = 0;
                            tempHero = null;
                        }
                    }
                }
                FindHeroEntityPool.Release(heros);
                if (tempHeroUnionId != 0)
                {
                    foreach (int buffId in buffIds)
                    {
                        BuffBase.Create(buffId, tempHero);
                    }
                    groupSummon[groupIndex].maxStar = tempheroStar;
                    groupSummon[groupIndex].maxStarEntityId = tempHeroUnionId;
                }
            }
        }

        /// <summary>
        /// Counts valid heroes per step in a seven-slot array, so steps must lie between 0 and 6.
        /// Example: steps 2, 2, 2, 3 give a largest count of 3, and with "数值" 2 each valid hero
        /// gets the buffs with addNum 1. Nothing is removed here.
        /// </summary>
        private void HandleGroupIndexSameStarMax(BattleEventChangeHeroStepCallParam param)
        {
            int groupIndex = param.groupIndex;
            if (groupIndex != 0 && groupIndex != this.groupIndex)
            {
                return;
            }
            int[] numArray = new int[7];
            List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
            foreach (BattleHeroEntity hero in heros)
            {
                if (battleChessProxy.IsVaildHero(hero.entityData.id))
                {
                    int step = hero.entityData.step;
                    numArray[step] = numArray[step] + 1;
                }
            }

            int tempNum = 0;
            foreach (int num in numArray)
            {
                if (num > tempNum)
                {
                    tempNum = num;
                }
            }

            // Floor division means a largest count below "数值" gives addNum 0, and the buffs are
            // still created with that value.
            int getTempNum = IntMath.DivideFloor(tempNum, GetInt("数值"));

            foreach (BattleHeroEntity hero in heros)
            {
                if (battleChessProxy.IsVaildHero(hero.entityData.id))
                {
                    foreach (int buffId in buffIds)
                    {
                        BuffBase.Create(buffId, hero, new Dictionary<string, object>
                        {
                            ["addNum"] = getTempNum
                        });
                    }
                }
            }

            FindHeroEntityPool.Release(heros);
            numArray = null;
        }

        /// <summary>
        /// Finds the highest star index with a non-zero count in the live data for heroBaseId.
        /// Every hero of this group at that step gets the buffs it lacks, and the rest lose them.
        /// The hero list here is not filtered by IsVaildHero.
        /// </summary>
        private void HandleGroupIndexSameTarget(BattleEventChangeHeroStepCallParam param)
        {
            int groupIndex = param.groupIndex;
            if (groupIndex != 0 && groupIndex != this.groupIndex)
            {
                return;
            }
            BattleLiveHeroElement element = battleLiveHeroDataCtrl.GetHeroData(groupIndex, heroBaseId);
            if (element == null)
            {
                return;
            }
            int num = 0;
            for (int i = 1; i <= element.dicStarHeroNum.Count;i++)
            {
                if (element.dicStarHeroNum[i] > 0)
                {
                    if (i > num)
                    {
                        num = i;
                    }
                }
            }
            List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
            foreach (BattleHeroEntity hero in heros)
            {
                if (hero.entityData.step == num)
                {
                    foreach(int buffId in buffIds)
                    {
                        // The presence check stops a hero that stays at the top step from
                        // receiving the buff again on each event.
                        if(hero.GetBuffById(buffId) == null)
                        {
                            BuffBase.Create(buffId, hero);
                        }
                        
                    }
                }
                else
                {
                    foreach (int buffId in buffIds)
                    {
                        BuffBase buffBase = hero.GetBuffById(buffId);
                        if (buffBase != null)
                        {
                            buffBase.SetRemove(true);
                        }
                    }
                }
            }
            FindHeroEntityPool.Release(heros);
        }
        /// <summary>
        /// Unlike the other handlers, this one returns early only when this.groupIndex is non-zero
        /// and differs from the event's group. Heroes are grouped by step so that the whole
        /// extremum group can be granted at once.
        /// </summary>
        private void HandleGroupIndexAllExtremumStar(int _groupIndex)
        {
            int groupIndex = _groupIndex;
            if (this.groupIndex != 0 && groupIndex != this.groupIndex)
            {
                return; 
            }

            bool handleMax = condition == "单方全部最高星";
            bool handleMin = condition == "单方全部最低星";
            int newExtremumStar = 0;
            var heros = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
            var starByEntity = new Dictionary<int, List<BattleHeroEntity>>();
            foreach (var hero in heros)
            {
                bool judgeBaseId = true;
                if (heroBaseId != 0)
                {
                    judgeBaseId = hero.entityData.baseId == heroBaseId;
                }
                if (judgeBaseId && battleChessProxy.IsVaildHero(hero.entityData.id))
                {
                    int step = hero.entityData.step;
                    if (handleMax)
                    {
                        if (newExtremumStar < step)
                            newExtremumStar = step;
                    }
                    else if (handleMin)
                    {
                        // For the minimum, a running value of 0 means unset, so the first valid
                        // step is taken; for example, steps 3, 1, 2 give 1.
                        if (newExtremumStar > step || newExtremumStar == 0)
                            newExtremumStar = step;
                    }
                    if (starByEntity.ContainsKey(step))
                        starByEntity[step].Add(hero);
                    else
                        starByEntity[step] = new List<BattleHeroEntity> { hero };
                }
            }
            FindHeroEntityPool.Release(heros);

            // Previous holders that are not in the new extremum group are stripped before that
            // group is granted.
            starByEntity.TryGetValue(newExtremumStar, out var keptEntityList);
            // A listed id that no longer resolves gives a null entity, which RemovePassiveAndBuff
            // ignores.
            foreach (var id in groupSummon[groupIndex].aryExtremumStarEntityId)
            {
                var entity = battleEntityProxy.GetEntity(id);
                if (keptEntityList == null || !keptEntityList.Exists(e => e.entityData.id == id))
                {
                    RemovePassiveAndBuff(entity);
                }
            }

            // When no hero matches, the previous holders were stripped above but the stored id
            // list stays unchanged, so the next call walks the same ids again.
            if (newExtremumStar != 0)
            {
                var list = new List<int>();
                starByEntity.TryGetValue(newExtremumStar, out var entityList);
                foreach (var entity in entityList)
                {
                    AddPassiveAndBuff(entity);
                    list.Add(entity.entityData.id);
                }
                // The id list is replaced as a whole, so the next pass strips against exactly this
                // group.
                groupSummon[groupIndex].extremumStar = newExtremumStar;
                groupSummon[groupIndex].aryExtremumStarEntityId = list;
            }
        }

        /// <summary>
        /// Creates only what the entity does not already hold, so heroes that stay in the extremum
        /// group get no duplicates; fixValue defaults to 0 here.
        /// </summary>
        private void AddPassiveAndBuff(BattleBaseEntity entity)
        {
            if (entity == null)
                return;

            if (buffIds != null)
            {
                foreach (var id in buffIds)
                {
                    if (entity.GetBuffById(id) == null)
                    {
                        BuffBase.Create(id, entity, new Dictionary<string, object>
                        {
                            ["fixValue"] = ConfigUtils.GetParamInt(param, "fixValue", 0)
                        });
                    }
                }
            }

            if (passiveIds != null)
            {
                foreach (var id in passiveIds)
                {
                    if (entity.GetPassive(id) == null)
                    {
                        Passive.Create(id, entity);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the configured buffs and passives for removal where present; a null entity is
        /// ignored.
        /// </summary>
        private void RemovePassiveAndBuff(BattleBaseEntity entity)
        {
            if (entity == null)
                return;

            if (buffIds != null)
            {
                foreach (var id in buffIds)
                {
                    var b = entity.GetBuffById(id);
                    if (b != null)
                        b.SetRemove(true);
                }
            }

            if (passiveIds != null)
            {
                foreach (var id in passiveIds)
                {
                    var p = entity.GetPassive(id);
                    if (p != null)
                        p.SetRemove(true);
                }
            }
        }

        /// <summary>
        /// Runs on every update when a big skill is configured. If heroes of heroBaseId exist but
        /// the recorded holder is no longer valid, the group is rescanned with the base and career
        /// filters, and the highest hero gets the buffs (fixValue default 0) and passives, so the
        /// big skill has a caster again.
        /// </summary>
        private void CheckMaxStarAngel()
        {
            int num = battleLiveHeroDataCtrl.GetHeroData(groupIndex, heroBaseId)?.heroCount ?? 0;
            int tempHeroUnionId = groupSummon[groupIndex].maxStarEntityId;
            if (num > 0 && tempHeroUnionId != 0 && tempHeroUnionId != 0 && !battleChessProxy.IsVaildHero(tempHeroUnionId))
            {
                List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
                int tempheroStar = 0;
                tempHeroUnionId = 0;
                BattleHeroEntity tempHero = null;
                foreach (BattleHeroEntity temp in heros)
                {
                    bool judges = true;
                    if (heroBaseId != 0)
                    {
                        judges = temp.entityData.baseId == heroBaseId;
                    }
                    if (career != 0)
                    {
                        judges = judges && (temp.GetConfigData().career == career);
                    }
                    if (battleChessProxy.IsVaildHero(temp.entityData.id) && judges)
                    {
                        if (tempheroStar < temp.entityData.step)
                        {
                            tempheroStar = temp.entityData.step;
                            tempHeroUnionId = temp.entityData.id;
                            tempHero = temp;
                        }
                    }
                }
                FindHeroEntityPool.Release(heros);
                if (tempHeroUnionId != 0)
                {
                    if (buffIds != null)
                    {
                        foreach (int buffId in buffIds)
                        {
                            BuffBase.Create(buffId, tempHero, new Dictionary<string, object>
                            {
                                ["fixValue"] = ConfigUtils.GetParamInt(param,"fixValue",0)
                            });
                        }
                    }

                    if (passiveIds != null)
                    {
                        foreach (int passiveId in passiveIds)
                        {
                            Passive.Create(passiveId, tempHero);
                        }
                    }

                    groupSummon[groupIndex].maxStar = tempheroStar;
                    groupSummon[groupIndex].maxStarEntityId = tempHeroUnionId;
                }
            }
        }

        /// <summary>
        /// Setting the timer to the full interval makes the next update with a positive delta
        /// release the skill again.
        /// </summary>
        public override void ResetAngelBigSkillCoolingTime()
        {
            angelSkillTime = angelSkillInterval;
        }

        /// <summary>
        /// Once the timer exceeds the interval, the recorded holder releases angelBigSkillId at a
        /// random hero among the highest-step heroes that are not of heroBaseId. The timer is reset
        /// only after a release, so without a caster or a target the release is retried on the next
        /// update.
        /// </summary>
        private void HandleAngelBigSKill(int delta)
        {
            angelSkillTime = angelSkillTime + delta;
            if (angelSkillTime > angelSkillInterval)
            {
                int tempHeroUnionId = groupSummon[groupIndex].maxStarEntityId;
                BattleBaseEntity temp = battleEntityProxy.GetEntity(tempHeroUnionId);
                if (temp != null)
                {
                    if (battleChessProxy.IsVaildHero(temp.entityData.id))
                    {
                        GeometryEntitySkill skillObj = temp.GetSkillById(angelBigSkillId);
                        if (skillObj != null)
                        {
                            skillObj.SetCanRel(true, 0);
                            int stepNum = 0;
                            List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
                            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
                            // In cooperate mode, the opposite group's heroes join the candidates.
                            if (battleProxy.IsCooperate())
                            {
                                int otherGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                                battleEntityProxy.GetHeroListByGroupIndex(otherGroupIndex, heros);
                            }
                            Dictionary<int, List<int>> dic = new Dictionary<int, List<int>>();
                            foreach (BattleHeroEntity hero in heros)
                            {
                                // Heroes of heroBaseId are never targets, so the caster and its
                                // copies are excluded.
                                if (hero.entityData.baseId == heroBaseId)
                                {
                                    continue;
                                }
                                int step = hero.entityData.step;
                                int heroUnionId = hero.entityData.id;
                                if (stepNum < step)
                                {
                                    stepNum = step;
                                }
                                if (dic.ContainsKey(step))
                                {
                                    dic[step].Add(heroUnionId);
                                }
                                else
                                {
                                    dic[step] = new List<int> { heroUnionId };
                                }
                            }
                            FindHeroEntityPool.Release(heros);
                            if (stepNum != 0 && dic.TryGetValue(stepNum, out List < int > list) && list != null)
                            {
                                // The random value is used as a 1-based index, hence the minus
                                // one.
                                int randomIndex = BattleHelper.Random(1, list.Count);
                                int heroId = list[randomIndex - 1];
                                skillObj.Release(new List<int> { heroId });
                                // The target is saved as the angel possess id, which
                                // HandleGroupIndexMaxStar clears once that hero leaves.
                                battlePvpProxy.SaveAngelPossessId(groupIndex, heroId);
                                angelSkillTime = 0;
                            }
                        }
                    }
                }
            }
        }
    }
}
