/*
 * Runs one battle event whose behaviour is chosen in OnAwake by the configured "条件" string. Its
 * modes are wall hits that start timed cascades of rampart skills, extra back-and-forth sweeps
 * started by a first 4-star upgrade, one-time unlocks on star-ups, big-skill stacking buffs, and
 * several one-shot skill releases run from OnExecute. OnAwake reads the config, prepares skills
 * and grid tables, and subscribes the private callbacks. The wall callbacks arm counters and grids
 * that OnUpdate then advances each tick, using delta in milliseconds. OnOpenGridEvent rewrites the
 * grid-keyed tables in place, so later lookups use the moved grid numbers.
 */
using System.Collections.Generic;
using Unity.Mathematics;
using System;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// 触发技能
    /// </summary>
    public class TriggerSkillEvent : EventBase
    {
        /// <summary>
        /// OnAwake and OnExecute compare this against fixed strings. A value matching none of them
        /// sets up nothing in OnAwake and falls to the default branch of OnExecute.
        /// </summary>
        string condition; // 触发条件
        /// <summary>
        /// Used as a set of hero base ids, where only the keys are checked. It is filled only for
        /// "肉鸽英雄ID" when the rogue lookup succeeds, so in every other case no hero matches.
        /// </summary>
        Dictionary<int, bool> dicHero = new(); // 循环检查的英雄
        /// <summary>
        /// Stays null when "英雄星级" is not configured, and OnExecute then accepts any star. Otherwise
        /// it holds the allowed star steps as keys.
        /// </summary>
        Dictionary<int, bool> dicHeroStar; // 循环检查英雄的星级
        bool isMaxStar; // 是否只检查最高星英雄
        /// <summary>
        /// When non-zero, heroes flagged isNBDog pass the star filter in OnExecute whatever their
        /// step.
        /// </summary>
        int nbDogStar; // 条件添加星级
        int relNum;
        int relSkillId; // 触发技能id
        int relSkillLv; // 触发技能等级
        BattleRoleStrategyEntity relEntity;
        GeometryEntitySkill relSkill; // 释放技能
        /// <summary>
        /// Maps the grid that was hit to the one-based sequence of grids that fire in turn. It is
        /// built only for "城墙受击释放", and OnOpenGridEvent re-keys and edits it when a grid opens.
        /// </summary>
        Dictionary<int, OneBasedList<int>> relGrids = null; // 循环攻击顺序
        bool isCooperate; // 是否是协作
        bool isSingleTower; // 是否为单塔
        /// <summary>
        /// Counts qualifying big-skill casts. OnAddBuffCallBack passes it as fixOverNum, so heroes
        /// placed later start at the current stack count.
        /// </summary>
        int overlayNum; // 已经叠加次数
        int maxOverlayNum; // 最大叠加次数
        /// <summary>
        /// Set for conditions that work only through callbacks. It makes OnExecute return
        /// OptResult.False at once.
        /// </summary>
        bool isNotExecute = false; // 是否不需要在OnExecute中执行
        /// <summary>
        /// Zero turns the cooldown off. Then timeCount is never advanced, hit counting is skipped,
        /// and every hit on a listed grid restarts the cascade.
        /// </summary>
        int relCoolingTime; // 冷却时间
        int warriorCountCD; // 战士减x冷却时间
        int maxWarriorCountCD; // 战士减cd的最大上限个数
        /// <summary>
        /// The warrior count already credited toward the cooldown since the last trigger. It is -1
        /// until the first trigger sets it, and OnPlaceHeroEvent grants reduction only for warriors
        /// above it.
        /// </summary>
        int maxCdHeroCount = -1; // 确认减cd的最大英雄个数，而不是一值叠加
        /// <summary>
        /// Zero means no cascade is running. Otherwise it is the relGrids key whose sequence
        /// OnUpdate walks.
        /// </summary>
        int curRelGrid; // 群体施法当前index
        /// <summary>
        /// One-based position in the current sequence of the next cast.
        /// </summary>
        int curRelCount = 0; // 群体施法当前次数
        /// <summary>
        /// Outside cooperate mode, a value of exactly 4 selects the four-entry sequences. It is
        /// also multiplied by relIntervalMax when capping cooldown reductions.
        /// </summary>
        int relCountMax; // 技能最大次数（第一轮）
        int maxRoundCount = 0; // 最大轮数
        int curRoundCount = 0; // 当前轮数
        /// <summary>
        /// Fixed at 200 ms in OnAwake. Multiplied by relCountMax, it gives the time one round of
        /// casts takes, and that time is kept out of every cooldown reduction.
        /// </summary>
        int relIntervalMax; // 每次施法间隔
        /// <summary>
        /// Accumulates delta toward relIntervalMax and may be set negative to delay the next cast.
        /// For example, -1000 means 1200 ms pass before the next cast.
        /// </summary>
        int relInterval; // 每次施法间隔
        int attackLastingInternal; // 受击间隔
        int attackNumInSeconds; // 受击个数
        /// <summary>
        /// Counts down in OnUpdate, and when it reaches zero the hit count is cleared, so the
        /// required hits must land within one window.
        /// </summary>
        int curAttackLastingInternal; // 当前受击间隔
        int curAttackNumInSeconds; // 当前受击个数
        /// <summary>
        /// Maps each rampart grid to the skill fired there. It is filled from the rampart entities
        /// in OnAwake and moved along by OnOpenGridEvent.
        /// </summary>
        Dictionary<int, GeometryEntitySkill> dicRealSkill; // 真实的释放技能
        /// <summary>
        /// One-based list of grids that the extra cast sweeps forward and back.
        /// </summary>
        private OneBasedList<int> independentGrids;
        /// <summary>
        /// Number of sweeps per extra-cast round. Zero leaves the extra cast off, and OnAwake then
        /// subscribes only the placement handler.
        /// </summary>
        private int independentCount; // 额外放技能次数
        private int checkCareer; // 检查的职业
        /// <summary>
        /// Each of these two flags lets its star level trigger at most once for this event
        /// instance.
        /// </summary>
        private bool addStar3 = false; // 升过3星
        private bool addStar4 = false; // 升过4星
        /// <summary>
        /// While true, OnUpdate runs the extra sweep. It is cleared when the last round finishes.
        /// </summary>
        private bool isRelIndependent = false; // 额外释放
        private int independentIntervalMax; // 额外施法间隔时间
        /// <summary>
        /// Accumulates delta toward independentIntervalMax, and negative values act as pauses.
        /// </summary>
        private int independentInterval; // 额外施法间隔时间
        /// <summary>
        /// One-based index into independentGrids. It runs one past either end to mark the end of a
        /// sweep.
        /// </summary>
        private int independentIndex; // 额外施法的格子编号
        /// <summary>
        /// Either +1 or -1. It flips at each end so that successive sweeps alternate direction.
        /// </summary>
        private int independentIndexChange; // 额外施法是顺序释放还是倒序
        private int independentRelCount; // 额外施法释放技能次数
        /// <summary>
        /// Compared with maxRoundCount, which this sweep shares with the main cascade.
        /// </summary>
        private int curIndepRoundCount; // 额外施法的当前轮数

        /// <summary>
        /// 事件初始化
        /// </summary>
        public override void OnAwake()
        {
            // Every branch below and in OnExecute keys off this value, so it must be set before
            // anything else reads it.
            condition = GetString("条件");
            // rogueId is inherited. If the rogue table has no entry for it, dicHero stays empty.
            if (condition == "肉鸽英雄ID" && DT.RogueData.data_hero_rogue_id_to_data.TryGetValue(rogueId, out var rogueData))
            {
                dicHero[rogueData.hero_id] = true;
            }

            List<int> starList = GetIntList("英雄星级");
            // A missing list keeps dicHeroStar null, which means no star filter. An empty list
            // creates an empty set that no hero passes.
            if (starList is not null)
            {
                dicHeroStar = new();
                foreach (int star in starList)
                {
                    dicHeroStar[star] = true;
                }
            }

            // Only the exact value "是" turns on highest-star mode.
            isMaxStar = GetString("最高星英雄") == "是";
            nbDogStar = GetInt("条件添加星级");
            // The mode flags are read once here. The grid tables below and the range choices in
            // OnExecute follow the mode at start-up.
            isCooperate = battleProxy.IsCooperate();
            isSingleTower = battleProxy.IsSingleTower();
            overlayNum = 0;
            maxOverlayNum = GetInt("叠加次数");

            if (condition == "城墙受击释放")
            {
                // Wall-hit mode works through the hit, placement and grid callbacks plus OnUpdate,
                // so OnExecute is switched off.
                isNotExecute = true;
                // 受击释放技能
                relSkillId = GetInt("触发技能");
                relSkillLv = GetInt("等级");
                relCoolingTime = GetInt("内置CD");
                // Starting timeCount at the full cooldown makes the very first qualifying hit pass
                // the readiness check.
                timeCount = relCoolingTime;
                warriorCountCD = GetInt("每战士降冷却");
                // Falls back to 999 when the key is missing.
                maxWarriorCountCD = GetInt("战士冷却最大个数", 999);
                maxCdHeroCount = -1;
                curRelGrid = 0;
                curRelCount = 0;
                relCountMax = GetInt("触发次数");
                maxRoundCount = GetInt("每次轮数");
                // Rounds are one-based, and OnUpdate puts curRoundCount back to 1 when a cascade
                // completes.
                curRoundCount = 1;
                // Casts within a round are spaced 200 ms apart.
                relIntervalMax = 200;
                relInterval = 0;
                attackLastingInternal = GetInt("受攻击间隔");
                attackNumInSeconds = GetInt("受攻击个数");
                curAttackLastingInternal = 0;
                curAttackNumInSeconds = 0;
                if (isSingleTower)
                {
                    // For a single tower, the starting cooldown progress is replaced by value 1 of
                    // the inherited tower params for this defenseId. The first hit may then have
                    // to wait for OnUpdate to fill the rest.
                    if (battleTowerCtrl.towerInheritData.TryGetValue(ConfigUtils.GetParamInt(param, "defenseId"), out DynamicValueInfo val))
                    {
                        Dictionary<int, long> towerInheritParams = val.GetIntLongDictionary();
                        // 初始冷却时间
                        timeCount = (int)ConfigUtils.GetParamLong(towerInheritParams, 1);
                    }
                }

                // In cooperate mode the rampart entities and the hit subscriptions use group 1
                // instead of this event's groupIndex.
                int index = groupIndex;
                if (isCooperate)
                {
                    index = 1;
                }
                List<BattleBaseEntity> entitys = battleChessProxy.GetRealRampartStrategyEntitys(index);
                dicRealSkill = new();
                foreach (var entity in entitys)
                {
                    // Reuses a skill already on the entity, or adds a new one at the configured
                    // level and re-sorts. Running setup again therefore does not stack duplicates
                    // on one entity.
                    GeometryEntitySkill skill = entity.GetSkillById(relSkillId);
                    if (skill == null)
                    {
                        skill = new GeometryEntitySkill(relSkillId, relSkillLv, entity);
                        entity.AddSkill(skill);
                        entity.SortSkills();
                    }
                    // Keyed by grid, so if two entities share a grid only the last one's skill
                    // stays in the table.
                    dicRealSkill[entity.curGrid] = skill;
                }

                // 设置循环攻击顺序
                // 格子编号自上而下
                if (isCooperate)
                {
                    // 协作模式
                    relGrids = new Dictionary<int, OneBasedList<int>>
                        {
                            { 246, new OneBasedList<int>() { 246, 247, 248 } },
                            { 247, new OneBasedList<int>() { 247, 246, 248 } },
                            { 248, new OneBasedList<int>() { 248, 247, 246 } },
                        };
                    // Cooperate sequences hold three grids each. If relCountMax exceeds 3, the
                    // extra positions find no grid and OnUpdate passes them without casting.
                    independentGrids = new OneBasedList<int>() { 246, 247, 248 };
                }
                else
                {
                    // Any value other than 4 uses the three-grid sequences.
                    if (relCountMax == 4)
                    {
                        // Each key is a hit grid, and its list starts with that grid followed by
                        // nearby ones. For example, a hit on 117 fires 117, 116, 118, 115 in that
                        // order, 200 ms apart.
                        relGrids = new Dictionary<int, OneBasedList<int>>
                        {
                            { 114, new OneBasedList<int>() { 114, 115, 116, 117 } },
                            { 115, new OneBasedList<int>() { 115, 114, 116, 117 } },
                            { 116, new OneBasedList<int>() { 116, 115, 117, 114 } },
                            { 117, new OneBasedList<int>() { 117, 116, 118, 115 } },
                            { 118, new OneBasedList<int>() { 118, 117, 119, 116 } },
                            { 119, new OneBasedList<int>() { 119, 118, 120, 117 } },
                            { 120, new OneBasedList<int>() { 120, 119, 118, 117 } },
                        };
                    }
                    else
                    {
                        // Same layout with three entries. For example, a hit on 114 fires 114,
                        // 115, 116.
                        relGrids = new Dictionary<int, OneBasedList<int>>
                        {
                            { 114, new OneBasedList<int>() { 114, 115, 116 } },
                            { 115, new OneBasedList<int>() { 115, 114, 116 } },
                            { 116, new OneBasedList<int>() { 116, 115, 117 } },
                            { 117, new OneBasedList<int>() { 117, 116, 118 } },
                            { 118, new OneBasedList<int>() { 118, 117, 119 } },
                            { 119, new OneBasedList<int>() { 119, 118, 120 } },
                            { 120, new OneBasedList<int>() { 120, 119, 118 } },
                        };
                    }
                    // The sweep covers all seven grids in ascending order, and the reverse sweep
                    // walks them back.
                    independentGrids = new OneBasedList<int>() { 114, 115, 116, 117, 118, 119, 120 };
                }

                // 额外施法的次数不为0时，生成要额外施法的数据
                independentCount = GetInt("独立次数");
                // With an extra cast configured, only OnChangeHeroStep4Event is subscribed to
                // change_hero_step. It calls OnPlaceHeroEvent itself, so placement cooldown
                // reduction still runs.
                if (independentCount != 0)
                {
                    // Here the career comes from the "首次4星" key, while the other branches read
                    // "职业".
                    checkCareer = HeroEnum.CareerNameToTag[GetString("首次4星")];
                    addStar4 = false;
                    isRelIndependent = false;
                    independentIntervalMax = 100;
                    independentInterval = 0;
                    independentIndex = 1;
                    independentIndexChange = 1;
                    independentRelCount = 0;
                    curIndepRoundCount = 1;
                    AddEvent(BattleDefine.Event.change_hero_step, new BattleEventParam { callParam = OnChangeHeroStep4Event });
                }
                else
                {
                    // Without an extra cast, the placement handler is subscribed only when a
                    // per-warrior reduction is configured.
                    if (warriorCountCD != 0)
                    {
                        AddEvent(BattleDefine.Event.change_hero_step, new BattleEventParam { callParam = OnPlaceHeroEvent });
                    }
                }

                BattleEventParam atkParam = new BattleEventParam();
                // Limits these hits to the real rampart entities of the chosen group.
                atkParam.isRealRampart = true;
                atkParam.groupIndex = index;
                atkParam.callParam = OnEntityBeAtk;
                AddEvent(BattleDefine.Event.entity_be_atk, atkParam);

                // Immunity triggers go to the same handler, which tells the two apart by eventType
                // to read the target id.
                BattleEventParam immunityAtkParam = new BattleEventParam();
                immunityAtkParam.groupIndex = index;
                immunityAtkParam.callParam = OnEntityBeAtk;
                AddEvent(BattleDefine.Event.wall_immunity_trigger, immunityAtkParam);

                // Grid openings move the tables above so that the cascade follows the rampart.
                AddEvent(BattleDefine.Event.open_grid, new BattleEventParam { callParam = OnOpenGridEvent });
            }
            else if (condition == "中间机关")
            {
                relSkillId = GetInt("触发技能");
                relSkillLv = GetInt("等级");
                // The centre entity's skill is prepared once here, and OnExecute releases it each
                // time this event executes.
                BattleStrategyEntity entity = battlePvpProxy.GetRampartCenterEntity(groupIndex);
                relSkill = entity.GetSkillById(relSkillId);
                if (relSkill == null)
                {
                    relSkill = new GeometryEntitySkill(relSkillId, relSkillLv, entity);
                    entity.AddSkill(relSkill);
                    entity.SortSkills();
                }
            }
            else if (condition == "首次34星")
            {
                // CareerNameToTag turns the configured career name into the tag compared with hero
                // configs.
                checkCareer = HeroEnum.CareerNameToTag[GetString("职业")];
                addStar3 = false;
                addStar4 = false;
                // Star-up detection runs entirely in OnChangeHeroStepEvent. OnExecute has no
                // branch for this condition and falls through to the default.
                AddEvent(BattleDefine.Event.change_hero_step, new BattleEventParam { callParam = OnChangeHeroStepEvent });
            }
            else if (condition == "触发大招")
            {
                // Big-skill mode works only through the rel_skill and place_hero callbacks.
                isNotExecute = true;

                Dictionary<int, BattleHeroAttr> heroDatas = battlePvpProxy.GetTeamHeroes(groupIndex);
                bool isExists = false;
                foreach (var d in heroDatas)
                {
                    BattleHeroAttr heroData = d.Value;
                    // Only heroes of the configured career that are on the team at start-up are
                    // considered.
                    if (heroData.config.career == HeroEnum.CareerNameToTag[GetString("职业")])
                    {
                        isExists = true;
                        foreach (var kp in BattleDefine.dicControllerHeroBigSkillId)
                        {
                            // For such heroes that have a controller big-skill entry and a stored
                            // event-id table, this group's event id is reset to 0.
                            if (heroData.config.id == kp.Key && battleDataProxy.dicGroupbigSkillEventIds.ContainsKey(heroData.config.id))
                            {
                                battleDataProxy.dicGroupbigSkillEventIds[heroData.config.id][groupIndex] = 0;
                            }
                        }
                    }
                }

                // If the team has no hero of that career at start-up, neither callback is
                // subscribed and this mode stays inert.
                if (isExists)
                {
                    AddEvent(BattleDefine.Event.rel_skill, new BattleEventParam { callParam = OnSkillEventCallBack });
                    AddEvent(BattleDefine.Event.place_hero, new BattleEventParam { callParam = OnAddBuffCallBack });
                }
            }
        }

        /// <summary>
        /// 时间Update，msec
        /// </summary>
        /// <param name="delta"></param>
        protected override void OnUpdate(int delta)
        {
            // 攻击间隔
            if (curAttackLastingInternal > 0)
            {
                // When the window runs out, the hits counted so far are dropped and the next hit
                // starts a new window.
                curAttackLastingInternal -= delta;
                if (curAttackLastingInternal <= 0)
                {
                    curAttackNumInSeconds = 0;
                }
            }

            // 循环释放技能
            if (curRelGrid != 0)
            {
                // A cascade is armed by OnEntityBeAtk setting curRelGrid.
                relInterval += delta;
                if (relInterval >= relIntervalMax)
                {
                    // Positions past the end of the sequence give grid 0. That step still counts
                    // but casts nothing.
                    int grid = relGrids[curRelGrid].ContainsIndex(curRelCount) ? relGrids[curRelGrid][curRelCount] : 0;
                    if (grid != 0)
                    {
                        GeometryEntitySkill skill = dicRealSkill[grid];
                        if (skill != null)
                        {
                            // Each cast gets an empty target list.
                            skill.Release(new List<int>()); // 释放技能
                        }
                    }

                    // Subtracting keeps any overshoot, so spacing does not drift. Only one cast
                    // happens per update, even when delta covers several intervals.
                    relInterval -= relIntervalMax;
                    curRelCount++;
                    // Trace with relCountMax 3 and maxRoundCount 2: casts at 200, 400 and 600 ms,
                    // then relInterval becomes -1000. Round 2 casts at 1800, 2000 and 2200 ms, and
                    // then the cascade stops.
                    if (curRelCount > relCountMax)
                    {
                        if (curRoundCount == maxRoundCount)
                        {
                            // Ending clears curRelGrid and restores the round counter. curRelCount
                            // is left as is until the next hit sets it again.
                            curRelGrid = 0;
                            curRoundCount = 1;
                            relInterval = 0;
                        }
                        else
                        {
                            relInterval = -1000; // 每轮间隔一秒
                            curRoundCount++;
                            curRelCount = 1;
                        }
                    }

                    // This fires when, after a cast, curRelCount is 2 in round 1, normally right
                    // after the first cast. It needs a non-zero defenseId in the event params.
                    int defenseId = ConfigUtils.GetParamInt(param, "defenseId");
                    if (defenseId != 0 && curRelCount == 2 && curRoundCount == 1)
                    {
                        FlyRampartSkillData data = new FlyRampartSkillData { groupIndex = groupIndex, defenseId = defenseId };
                        battleFacade.NotifyEvent("ShowFlyRampartSkillItem", data);
                    }
                }
            }

            //经典城墙技能重置冷却时间
            if (relCoolingTime != 0)
            {
                // Cooldown progress has no upper clamp. OnEntityBeAtk only checks whether it has
                // reached relCoolingTime.
                timeCount += delta;
            }

            // 额外施法技能
            if (isRelIndependent)
            {
                // The extra sweep casts every 100 ms along independentGrids.
                independentInterval += delta; // 推进的是进度条
                if (independentInterval >= independentIntervalMax) // 进度条到时
                {
                    independentInterval -= independentIntervalMax; // 进度条归零
                    // An index of 0 or Count+1 means the sweep has run off an end.
                    int grid = independentGrids.ContainsIndex(independentIndex) ? independentGrids[independentIndex] : 0; // 获取格子id
                    if (grid != 0) // 格子id有数值
                    {
                        GeometryEntitySkill skill = dicRealSkill[grid];
                        if (skill != null)
                        {
                            skill.Release(new List<int>()); // 释放技能
                        }

                        // Steps forward or backward according to the current direction.
                        independentIndex += independentIndexChange;
                    }
                    else // 格子id是0
                    {
                        // At an end there is a 500 ms pause, so the next cast comes 600 ms later.
                        // The direction then flips and the index steps back onto the end grid.
                        // With seven grids the casts go 1 to 7, pause, 7 to 1, pause, so each end
                        // grid fires twice in a row.
                        independentInterval = -500;
                        //额外施法技能数+1
                        independentRelCount++;
                        independentIndexChange = -independentIndexChange;
                        independentIndex += independentIndexChange;
                        // A round holds independentCount sweeps. Afterwards the sweep either
                        // stops, or restarts from grid 1 going forward after a 1000 ms pause.
                        if (independentRelCount >= independentCount) // 技能达到次数
                        {
                            if (curIndepRoundCount == maxRoundCount) // 达到最大轮数了
                            {
                                isRelIndependent = false; // 停止额外施法
                                // Resetting the round counter lets a later 4-star trigger start
                                // again from round 1.
                                curIndepRoundCount = 1; // 多轮数恢复为1
                            }
                            else // 未达到最大轮数
                            {
                                independentIndex = 1;
                                independentIndexChange = 1;
                                independentRelCount = 0;
                                independentInterval = -1000;
                                curIndepRoundCount++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 英雄放置事件
        /// </summary>
        /// <param name="_param"></param>
        /// <param name="eventType"></param>
        /// <returns></returns>
        private long OnPlaceHeroEvent(BattleEventCallParam _param, int eventType)
        {
            // Registered on change_hero_step, so the parameter is a step-change param. Step
            // changes that are not placements, or that belong to another group, return 0.
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_param;
            if (param.groupIndex != groupIndex || param.isPlace == false)
            {
                return 0;
            }

            // 经典城墙cd
            if (warriorCountCD == 0)
            {
                // Without a per-warrior reduction there is nothing to do.
                return 0; // 直接结束
            }

            // Reduction applies only while the cooldown is running, with timeCount above 0 and
            // below relCoolingTime.
            if (timeCount < relCoolingTime && timeCount > 0)
            {
                List<BattleHeroEntity> entitys = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, entitys);
                int heroCount = 0;
                // 要求大于某一星级
                int minStep = 1;
                foreach (BattleHeroEntity entity in entitys)
                {
                    // Counts warriors at step 1 or higher, then caps the count at
                    // maxWarriorCountCD.
                    if (entity.IsWarrior() && entity.entityData.step >= minStep)
                    {
                        heroCount++;
                    }
                }
                FindHeroEntityPool.Release(entitys);

                heroCount = math.min(heroCount, maxWarriorCountCD);

                // 限额
                if (heroCount > maxCdHeroCount)
                {
                    // Only warriors beyond those already credited count. Example with
                    // warriorCountCD 500, cooldown 10000 and relCountMax 3: maxCdHeroCount 2 and 3
                    // warriors adds min(500, 10000 - 600) = 500. Each grant is capped at
                    // relCoolingTime minus one round's casting time.
                    int resetCD = math.min((heroCount - maxCdHeroCount) * warriorCountCD, relCoolingTime - relIntervalMax * relCountMax);
                    timeCount += resetCD;
                    maxCdHeroCount = heroCount;
                }
            }

            // Returns 1 whenever the group and placement checks pass, even if no reduction was
            // granted.
            return 1;
        }

        /// <summary>
        /// 升星触发额外施法事件
        /// </summary>
        /// <param name="_param"></param>
        /// <param name="eventType"></param>
        /// <returns></returns>
        private long OnChangeHeroStep4Event(BattleEventCallParam _param, int eventType)
        {
            // Other groups' step changes are ignored before the cooldown handler runs.
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_param;
            if (param.groupIndex != groupIndex) // 不是本方的事件停止执行
            {
                return 0;
            }

            // Runs the placement cooldown reduction first, so it happens even when this step
            // change does not start an extra cast.
            OnPlaceHeroEvent(param, 0); // 执行减cd事件

            BattleHeroEntity entity = (BattleHeroEntity)battleEntityProxy.GetEntity(param.heroUnionId);
            // The hero must exist and match the career read from "首次4星".
            if (entity == null || entity.GetConfigData().career != checkCareer) // 英雄类型和规定英雄类型不一样
            {
                return 0;
            }

            // Only the first time a hero of that career reaches step 4 starts the sweep. Later
            // step-4 changes return 0.
            if (param.newStep == 4 && addStar4 == false) //  本次升星是4星 且 还没升过4星
            {
                addStar4 = true;
            }
            else
            {
                return 0;
            }

            // Arms the sweep from grid 1 going forward. Setting the interval to its maximum makes
            // the first cast happen on the next OnUpdate.
            isRelIndependent = true;
            independentIndex = 1;
            independentIndexChange = 1;
            independentRelCount = 0;
            independentInterval = independentIntervalMax;

            if (isRampartStrategyRel) // 触发城墙攻略
            {
                // isRampartStrategyRel and triggerEnergy are inherited, and the call passes this
                // event's defenseId.
                battleEventCtrl.OnRampartStrategyRel(ConfigUtils.GetParamInt(this.param, "defenseId"), groupIndex, triggerEnergy); // 执行城墙攻略
            }

            return 1;
        }

        /// <summary>
        /// Handles "首次34星": the first upgrade of a hero of checkCareer to step 3, and separately to
        /// step 4, turns on energy attack for that career.
        /// </summary>
        private long OnChangeHeroStepEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_param;
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }

            // 升星
            if (param.drawSource != BattleDefine.HeroSource.RandomMerge)
            {
                return 0;
            }

            BattleHeroEntity entity = (BattleHeroEntity)battleEntityProxy.GetEntity(param.heroUnionId);
            if (entity == null || entity.GetConfigData().career != checkCareer)
            {
                return 0;
            }

            // Steps 3 and 4 each fire once. A hero reaching 4 first fires the 4 case, and a later
            // first 3 still fires its own.
            if (param.newStep == 3 && addStar3 == false)
            {
                addStar3 = true;
            }
            else if (param.newStep == 4 && addStar4 == false)
            {
                addStar4 = true;
            }
            else
            {
                return 0;
            }

            // Applies to every hero of the career on the team at that moment. Heroes placed later
            // are not changed here.
            List<BattleHeroEntity> entitys = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, entitys);
            foreach (BattleHeroEntity e in entitys)
            {
                if (e.GetConfigData().career == checkCareer)
                {
                    e.entityData.isEnergyAtk = true; // 开启能量攻击
                    GeometryEntitySkill skill = e.GetNormalSkill();
                    if (skill != null)
                    {
                        // The normal skill is marked releasable, if the hero has one.
                        skill.SetCanRel(true);
                    }
                }
            }
            FindHeroEntityPool.Release(entitys);
            return 1;
        }

        /// <summary>
        /// 实体受到攻击，触发城墙技能
        /// </summary>
        /// <param name="_param"></param>
        /// <param name="eventType"></param>
        /// <returns></returns>
        private long OnEntityBeAtk(BattleEventCallParam _param, int eventType)
        {
            // Both subscribed event types carry a nullable target id, defaulting to 0. Any other
            // event type leaves it at 0.
            int targetId = 0;
            if (eventType == BattleDefine.Event.entity_be_atk)
            {
                targetId = ((BattleEventEntityBeHitCallParam)_param).targetId ?? 0;
            }
            else if (eventType == BattleDefine.Event.wall_immunity_trigger)
            {
                targetId = ((BattleEventWallImmunityTriggerCallParam)_param).targetId ?? 0;
            }

            // 攻击间隔
            if (relCoolingTime != 0)
            {
                // Hits are ignored until the cooldown is full.
                if (timeCount < relCoolingTime)
                {
                    return 0;
                }
                else
                {
                    // Once ready, a trigger needs attackNumInSeconds hits within one window. With
                    // 3 hits and a 1000 ms window, the first hit starts the window, the second is
                    // ignored, and the third triggers. If the window lapses first, OnUpdate clears
                    // the count. A value of 1 or less triggers on the first hit.
                    curAttackNumInSeconds++;
                    if (curAttackNumInSeconds >= attackNumInSeconds)
                    {
                        curAttackLastingInternal = 0;
                        curAttackNumInSeconds = 0;
                    }
                    else
                    {
                        if (curAttackLastingInternal <= 0)
                        {
                            curAttackLastingInternal = attackLastingInternal;
                        }
                        return 0;
                    }
                }
                // Triggering restarts the cooldown from zero before the warrior bonus is added.
                timeCount = 0;

                if (warriorCountCD != 0)
                {
                    int minStep = 1;
                    List<BattleHeroEntity> entitys = FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, entitys);
                    int heroCount = 0;
                    foreach (BattleHeroEntity hero in entitys)
                    {
                        if (hero.IsWarrior() && hero.entityData.step >= minStep)
                        {
                            heroCount++;
                        }
                    }
                    FindHeroEntityPool.Release(entitys);
                    heroCount = math.min(heroCount, maxWarriorCountCD);
                    // Records the credited count so that OnPlaceHeroEvent grants only warriors
                    // placed after this point.
                    maxCdHeroCount = heroCount;
                    // Example with 2 warriors, warriorCountCD 500, cooldown 10000 and relCountMax
                    // 4: timeCount becomes min(1000, 10000 - 800) = 1000.
                    int resetCD = math.min(heroCount * warriorCountCD, relCoolingTime - relIntervalMax * relCountMax);
                    timeCount += resetCD;
                }
            }

            BattleBaseEntity entity = battleEntityProxy.GetEntity(targetId);
            if (entity == null)
            {
                return 0;
            }

            // By this point the cooldown has already been restarted, so a hit on a grid with no
            // sequence still uses it up.
            if (!relGrids.ContainsKey(entity.curGrid))
            {
                return 0;
            }

            // Starts or restarts the cascade at the hit grid, with its first cast 200 ms later.
            // curRoundCount is not reset here, so a restart during round 2 continues from that
            // round.
            curRelGrid = entity.curGrid;
            curRelCount = 1;
            relInterval = 0;

            if (isRampartStrategyRel) // 触发城墙攻略
            {
                battleEventCtrl.OnRampartStrategyRel(ConfigUtils.GetParamInt(param, "defenseId"), groupIndex, triggerEnergy); // 执行城墙攻略
            }

            return 1;
        }

        /// <summary>
        /// 执行触发操作
        /// </summary>
        /// <returns></returns>
        protected override OptResult OnExecute()
        {
            // Callback-driven conditions do nothing here.
            if (isNotExecute)
            {
                return OptResult.False;
            }

            // The local relSkillId is read again from config and shadows the field.
            int relSkillId = GetInt("触发技能"); // 触发技能
            if (condition == "肉鸽英雄ID")
            {
                BattleBaseEntity tmpHero = null;
                int heroStep = 0;

                // 英雄循环，检查符合条件的英雄并允许释放触发技能
                List<BattleHeroEntity> entitys = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, entitys);
                foreach (BattleHeroEntity the in entitys)
                {
                    bool starRetult = true; // 检查星级
                    // A null dicHeroStar accepts any star. Otherwise the hero's step must be a key
                    // mapped to true.
                    if (dicHeroStar != null)
                    {
                        starRetult = dicHeroStar.TryGetValue(the.entityData.step, out bool isOk) && isOk; // 检查该星级是否为设定星级
                    }

                    // isNBDog heroes bypass the star filter when nbDogStar is set.
                    if (the.GetEntityData().isNBDog && nbDogStar != 0)
                    {
                        starRetult = true;
                    }

                    // Tracks the highest-step hero in dicHero regardless of the star filter. On
                    // ties the first one found wins.
                    if (heroStep < the.entityData.step && dicHero.ContainsKey(the.entityData.baseId))
                    {
                        heroStep = the.entityData.step;
                        tmpHero = the;
                    }

                    // Without highest-star mode, every listed hero that passes the star filter and
                    // owns the skill is handled.
                    if (dicHero.ContainsKey(the.entityData.baseId) && starRetult && isMaxStar == false) // 英雄id能匹配上&星级能匹配上&不是检查最高星级英雄
                    {
                        // 可释放替换
                        GeometryEntitySkill skill = the.GetSkillById(relSkillId);
                        if (skill != null)
                        {
                            // The skill the hero is currently releasing is interrupted before the
                            // trigger skill is enabled.
                            int skillId = the.GetStateInt(BattleDefine.EntityState.rel_skill);
                            GeometryEntitySkill _relSkill = the.GetSkillById(skillId);
                            if (_relSkill != null)
                            {
                                _relSkill.RelBreak();
                            }
                            skill.SetCanRel(true); // 羁绊打断释放
                        }
                    }
                }
                FindHeroEntityPool.Release(entitys);

                // 只对最高星英雄释放
                if (tmpHero != null && isMaxStar == true) // 存在最高星战士且检查最高星级战士
                {
                    GeometryEntitySkill skill = tmpHero.GetSkillById(relSkillId);
                    if (skill != null)
                    {
                        int skillId = tmpHero.GetStateInt(BattleDefine.EntityState.rel_skill);
                        GeometryEntitySkill _relSkill = tmpHero.GetSkillById(skillId);
                        if (_relSkill != null)
                        {
                            _relSkill.RelBreak();
                        }
                        skill.SetCanRel(true); // 羁绊打断释放
                        if (ExistsParams("BUFFID"))
                        {
                            foreach (int buffId in GetIntList("BUFFID"))
                            {
                                BuffBase.Create(buffId, tmpHero, new Dictionary<string, object>() { ["rogueId"] = rogueId });
                            }
                        }
                    }
                }
            }
            else if (condition == "风法大招")
            {
                // 获得场上是否有风法
                int baseId = 30039;
                // Both lists come from FindHeroEntityPool, so each is released on every exit path
                // below.
                List<BattleHeroEntity> entitys = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, entitys);
                List<BattleHeroEntity> windEntitys = FindHeroEntityPool.Get();
                int windMaxStep = 0;
                foreach (BattleHeroEntity entity in entitys)
                {
                    if (entity.GetEntityData().baseId == baseId)
                    {
                        // This sums the steps of matching heroes. It is used only to test whether
                        // any are present.
                        windMaxStep += entity.entityData.step;
                        windEntitys.Add(entity);
                    }
                }
                FindHeroEntityPool.Release(entitys);

                if (windMaxStep <= 0) // 不存在风法
                {
                    FindHeroEntityPool.Release(windEntitys);
                    return OptResult.False;
                }

                // 拿到风法组合技能并释放
                BattleHeroEntity comboHero = battlePvpProxy.GetComboHero(groupIndex, baseId, baseId); // 大礼包仅风法
                // The combo skill is looked up on the combo hero the proxy returns for this group
                // and base id.
                GeometryEntitySkill comboSkill = comboHero.GetSkillById(relSkillId); // 增幅大招
                if (comboSkill == null)
                {
                    FindHeroEntityPool.Release(windEntitys);
                    return OptResult.False;
                }
                // Target search uses the combo skill's range, damage range and target count,
                // centred on the combo hero.
                FindData findData = FindDataPool.Get();
                findData.rangeParam = comboSkill.GetAtkRange();
                findData.baseConfig = comboSkill.GetBaseConfig();
                findData.levConfig = comboSkill.GetConfig();
                findData.SetEntity(comboHero);
                findData.dmgRange = comboSkill.GetDmgRange();
                findData.skill = comboSkill;
                findData.targetNum = comboSkill.GetTargetNum();
                List<int> entityIds = GeometrySkillSelector.SkillFirstFindEntity(findData);
                if (entityIds.Count > 0)
                {
                    BattleBaseEntity baseEntity = battleEntityProxy.GetEntity(entityIds[0]);
                    // The column is fixed by mode, and rows at or past a threshold are clamped.
                    // Outside cooperate mode, a target in row 12 gives column 5 row 13, while row
                    // 10 gives column 5 row 10. In cooperate mode, rows from 16 become 17 in
                    // column 7.
                    int gridRow = battleLevelProxy.GetGridRow(baseEntity.curGrid);
                    int gridCol = 0;
                    if (isCooperate)
                    {
                        gridCol = 7; // 第7列
                        if (gridRow >= 16) // 16、17行
                        {
                            gridRow = 17; // 17 行
                        }
                    }
                    else
                    {
                        gridCol = 5; // 第5列
                        if (gridRow >= 11) //  11、13行
                        {
                            gridRow = 13; // 13 行
                        }
                    }
                    int gridIndex = battleLevelProxy.ColRowToGrid(gridCol, gridRow);

                    // 起始点坐标获取
                    TinyPos tinyPos = battleLevelProxy.GetGridPos(gridIndex);
                    VInt3 targetPos = baseEntity.GetPos();
                    // Cleared first so that, after Release, mainAtkEntity holds the attack entity
                    // from this release.
                    comboSkill.mainAtkEntity = null;
                    // The start point takes x and z from the fixed grid and y from the first
                    // target.
                    comboSkill.SetBeginPos(VInt3.Pop(tinyPos.x, targetPos.y, tinyPos.z));

                    comboSkill.Release(entityIds);
                    BattleBaseAtkEntity relAtkEntity = comboSkill.mainAtkEntity;

                    // 执行增幅大招
                    int visualSkillId = GetInt("表现技能ID"); // 表现技能
                    // Each matching hero's visual skill is released with the combo attack entity
                    // as its parent id.
                    List<int> parentIds = new();
                    parentIds.Add(relAtkEntity.entityData.id);
                    foreach (BattleHeroEntity entity in windEntitys)
                    {
                        GeometryEntitySkill skill = entity.GetSkillById(visualSkillId); // 增幅大招
                        skill.SetCanRel(true);
                        skill.Release(parentIds);
                    }
                }
                FindHeroEntityPool.Release(windEntitys);
            }
            else if (condition == "中间机关")
            {
                // Returns True only when the centre skill was prepared. Otherwise it falls through
                // to False.
                if (relSkill != null)
                {
                    relSkill.Release(new List<int>());
                    return OptResult.True;
                }
            }
            else if (condition == "国王释放")
            {
                var roleEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                GeometryEntitySkill skill = roleEntity.GetSkillById(relSkillId);
                if (skill != null)
                {
                    // The mere presence of "无视皮肤技" enables the flag, whatever its value.
                    if (ExistsParams("无视皮肤技"))
                    {
                        skill.SetIgnoreWeaponSkill(true);
                    }
                    skill.ResetCoolingTime();
                }
                // Returns True even when the role entity lacks the skill.
                return OptResult.True;
            }
            else if (condition == "国王学会技能")
            {
                var entity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                GeometryEntitySkill skill = entity.GetSkillById(relSkillId);
                // The level is used only when the skill has to be added.
                int level = GetInt("等级");
                // 传承专属特判
                if (battleProxy.IsSingleTower())
                {
                    // For this skill id in single-tower mode, the inherited value is fixed on
                    // first use by storing it in useOldTreasureBearSkillTimes. Later runs reuse a
                    // stored positive value.
                    if (relSkillId == 71002)
                    {
                        int inheritVal = ConfigUtils.GetParamInt(battleTowerCtrl.towerInheritData, relSkillId);
                        if (battlePvpProxy.useOldTreasureBearSkillTimes > 0) // 如果有上次决战的结果
                        {
                            inheritVal = battlePvpProxy.useOldTreasureBearSkillTimes;
                        }
                        else
                        {
                            battlePvpProxy.useOldTreasureBearSkillTimes = inheritVal;
                        }

                        // The skill is added only when the value is 0 and "被动触发" is absent, or the
                        // value is 1 and "被动触发" is present. Any other value returns True without
                        // adding.
                        bool isAdd = false;
                        if (inheritVal == 0 && !ExistsParams("被动触发"))
                        {
                            isAdd = true;
                        }
                        else if (inheritVal == 1 && ExistsParams("被动触发"))
                        {
                            isAdd = true;
                        }

                        if (!isAdd)
                        {
                            return OptResult.True;
                        }
                    }
                }

                // A skill the entity already has is left alone. AddOldTreasureSkill runs for every
                // skill newly added by this branch.
                if (skill == null)
                {
                    skill = new GeometryEntitySkill(relSkillId, level, entity);
                    entity.AddSkill(skill);
                    entity.SortSkills();
                    battlePvpProxy.AddOldTreasureSkill();
                }

                return OptResult.True;
            }
            else if (condition == "哥斯拉大招")
            {
                // 获得场上是否有哥斯拉
                int baseId = 40007;
                // Matching is on entityData.baseId, and an empty result returns False.
                List<BattleHeroEntity> entitys = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, entitys);
                List<BattleHeroEntity> godzillaHeroes = new(); // 哥斯拉
                foreach (BattleHeroEntity entity in entitys)
                {
                    if (entity.entityData.baseId == baseId)
                    {
                        godzillaHeroes.Add(entity);
                    }
                }

                FindHeroEntityPool.Release(entitys);
                if (godzillaHeroes.Count <= 0) // 不存在哥斯拉
                {
                    return OptResult.False;
                }

                // The single-pass loop and the multiplier default to 1. The multiplier changes
                // only when the echo event has "prob", the roll passes, and it then takes
                // "extraStep".
                int baseSkillNum = 1; // 基础连击数
                int extraSkillNum = 1; // 额外连击数
                // 计算额外连击数
                Dictionary<string, object> fixGodzillaParam = battleHeroEchoAttributeCtrl.GetFixGodzillaEvent(groupIndex);
                if (fixGodzillaParam != null && ConfigUtils.ExistsParam(fixGodzillaParam, "prob") && Condition.Prob(ConfigUtils.GetParamInt(fixGodzillaParam, "prob")))
                {
                    extraSkillNum = ConfigUtils.GetParamInt(fixGodzillaParam, "extraStep");
                }

                List<BattleHeroEntity> sortHeroes = battleDataProxy.GetGodzillaEntity(groupIndex); // 一号位的站位已经按强度排序好了
                bool isVisualReleased = false;
                for (int i = 1; i <= baseSkillNum; i++)
                {
                    // Reads index i of the sorted list, which is index 1 on the only pass, and
                    // requires Count > i.
                    BattleHeroEntity modifyGodzilla = sortHeroes.Count > i ? sortHeroes[i] : null;
                    if (modifyGodzilla != null)
                    {
                        GeometryEntitySkill skillRuntime = modifyGodzilla.GetSkillById(relSkillId); // 触发技能id
                        if (skillRuntime != null)
                        {
                            FindData findData = new FindData();
                            if (isCooperate)
                            {
                                // Cooperate mode uses the separate cooperative attack range.
                                findData.rangeParam = skillRuntime.GetCopAtkRange();
                            }
                            else
                            {
                                findData.rangeParam = skillRuntime.GetAtkRange();
                            }
                            findData.baseConfig = skillRuntime.GetBaseConfig();
                            findData.levConfig = skillRuntime.GetConfig();
                            findData.SetEntity(modifyGodzilla);
                            findData.dmgRange = skillRuntime.GetDmgRange();
                            findData.skill = skillRuntime;
                            findData.targetNum = skillRuntime.GetTargetNum();
                            List<int> findEntityIds = GeometrySkillSelector.SkillFirstFindEntity(findData);
                            if (findEntityIds.Count > 0)
                            {
                                BattleHeroEntity modifyGodzillaEntity = null;
                                int godzillaStep = 0;
                                bool isZuMu = false;
                                int godzillaBombCount = 0;
                                // 优先祖穆哥斯拉
                                foreach (BattleHeroEntity godzilla in godzillaHeroes)
                                {
                                    GeometryEntitySkill skill = godzilla.GetNormalSkill();
                                    if (skill != null)
                                    {
                                        // 单个哥斯拉大招轰炸次数计算，6+星级轰炸次数+祖母轰炸次数上限50
                                        int heroBaseBombCount = 6;
                                        // Per hero the count is 6 + boomCount + redDoomCount (red
                                        // only) + one boomCountArg bonus, capped at 50. A red hero
                                        // with 4, 10, arg[1] 3 and arg[2] 5 (godzillaFixPer
                                        // non-zero) gives 28. A non-red hero with 4 and arg[0] 2
                                        // gives 12.
                                        int heroHighestBombCount = 50;
                                        int stepAddBombCount = skill.GetSkillParamsInt("boomCount"); // 进阶轰炸配置
                                        bool isZuMuHero = godzilla.GetEntityData().isRedGodzilla;
                                        int zuMuAddBombCount = 0;
                                        if (isZuMuHero)
                                        {
                                            zuMuAddBombCount = skill.GetSkillParamsInt("redDoomCount"); // 祖母额外轰炸配置
                                        }

                                        int bonusBasicAddBombCount = 0;
                                        List<int> addConfigArray = skill.GetSkillParamsArrayInt("boomCountArg");
                                        if (addConfigArray != null)
                                        {
                                            if (isZuMuHero)
                                            {
                                                // 祖母基础加成
                                                bonusBasicAddBombCount = addConfigArray[1];
                                                // 祖母固定特殊加成
                                                if (godzilla.GetEntityData().godzillaFixPer != 0)
                                                {
                                                    bonusBasicAddBombCount += addConfigArray[2];
                                                }
                                            }
                                            else
                                            {
                                                // 哥斯拉基础加成
                                                bonusBasicAddBombCount = addConfigArray[0];
                                            }
                                        }

                                        int heroSkillBonsBombCount =
                                            math.min(heroBaseBombCount + stepAddBombCount + zuMuAddBombCount + bonusBasicAddBombCount, heroHighestBombCount);
                                        godzillaBombCount += heroSkillBonsBombCount; // 总共哥斯拉大招加成轰炸次数+=英雄
                                    }

                                    // A red hero always beats non-red ones, and among reds the
                                    // higher step wins. Heroes in order of non-red step 3, red
                                    // step 2, non-red step 5, red step 4 end with the red step-4
                                    // hero chosen.
                                    if (isZuMu) // 祖母战士已经有了
                                    {
                                        if (godzilla.GetEntityData().isRedGodzilla && godzilla.entityData.step > godzillaStep) // 是祖母且比自身高星
                                        {
                                            godzillaStep = godzilla.entityData.step;
                                            modifyGodzillaEntity = godzilla;
                                        }
                                    }
                                    else // 祖母战士没有出现
                                    {
                                        if (godzilla.GetEntityData().isRedGodzilla || godzilla.entityData.step > godzillaStep)
                                        {
                                            godzillaStep = godzilla.entityData.step;
                                            modifyGodzillaEntity = godzilla;
                                            isZuMu = godzilla.GetEntityData().isRedGodzilla;
                                        }
                                    }
                                }

                                // 英雄基础大招轰炸总数计算完毕
                                // 用触发技能下发多轮轰炸
                                int skillBaseBombCount = GetInt("基础段数");
                                int stageAdditionRatio = GetInt("轰炸转段数比"); // 每 x 轰炸给予 y 段
                                // Every base stage counts as 15, plus BattleHelper.CalPerMilValue
                                // of the summed bombs and the configured ratio, all times the
                                // extra multiplier. A base of 2 gives 30 before the helper's share
                                // is added.
                                int skillFullBonusBombCount =
                                    (skillBaseBombCount * 15 + BattleHelper.CalPerMilValue(godzillaBombCount, stageAdditionRatio)) * extraSkillNum;
                                skillRuntime.SetSkillParamsInt("realBoomCount", skillFullBonusBombCount);
                                skillRuntime.Release(findEntityIds);

                                // 哥斯拉表现技能
                                int visualSkillId = GetInt("表现技能ID"); // 表现技能
                                // The visual skill is released at most once per execution and only
                                // if "表现技能ID" is non-zero.
                                if (!isVisualReleased && visualSkillId != 0)
                                {
                                    isVisualReleased = true;
                                    if (modifyGodzillaEntity != null)
                                    {
                                        // 打断正在释放的技能
                                        int skillId = modifyGodzillaEntity.GetStateInt(BattleDefine.EntityState.rel_skill);
                                        // The chosen hero's current skill is interrupted before
                                        // the visual skill is enabled and released with no
                                        // targets.
                                        GeometryEntitySkill _relSkill = modifyGodzillaEntity.GetSkillById(skillId);
                                        if (_relSkill != null)
                                        {
                                            _relSkill.RelBreak();
                                        }

                                        GeometryEntitySkill visualSkill = modifyGodzillaEntity.GetSkillById(visualSkillId);
                                        visualSkill.SetCanRel(true);
                                        // 释放战斗逻辑
                                        visualSkill.Release(new List<int>()); // 选择释大招
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Any other condition enables relSkillId on the entity passed in the event params
                // as "relEntity", after interrupting its current skill.
                BattleBaseEntity relEntity = ConfigUtils.GetParamEntity(param, "relEntity");
                if (relEntity is not null && relSkillId != 0)
                {
                    GeometryEntitySkill skill = relEntity.GetSkillById(relSkillId);
                    if (skill != null)
                    {
                        int normalSkillId = relEntity.GetStateInt(BattleDefine.EntityState.rel_skill);
                        GeometryEntitySkill _relSkill = relEntity.GetSkillById(normalSkillId);
                        if (_relSkill != null)
                        {
                            _relSkill.RelBreak();
                        }
                        skill.SetCanRel(true); // 羁绊打断释放
                    }
                }
            }

            // Every branch not returning earlier reports False, including those that did release
            // skills.
            return OptResult.False;
        }

        /// <summary>
        /// 开格子替换循环释放表
        /// </summary>
        /// <param name="_param"></param>
        /// <param name="eventType"></param>
        /// <returns></returns>
        private long OnOpenGridEvent(BattleEventCallParam _param, int eventType)
        {
            // Other groups' openings are ignored, but the method still returns 1 once the group
            // matches.
            BattleEventOpenGridCallParam param = (BattleEventOpenGridCallParam)_param;
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }
            int grid = param.grid;
            // The grid below the opened one is the one being replaced.
            int lastGrid = battleLevelProxy.GetGridByDir(grid, BattleDefine.Dir.down);
            if (relGrids.ContainsKey(lastGrid))
            {
                // 预设释放格子替换
                relGrids[grid] = relGrids[lastGrid];
                // The moved sequence is the same list object, edited in place below. If the grid
                // below is 117, the 117 entry is re-keyed to the new grid and every 117 inside any
                // sequence or the sweep list becomes the new grid.
                relGrids.Remove(lastGrid);
                foreach (var kp in relGrids)
                {
                    var index = kp.Value;
                    for (int i = 1; i <= index.Count; i++)
                    {
                        if (index[i] == lastGrid)
                        {
                            index[i] = grid;
                        }
                    }
                }
                for (int i = 1; i <= independentGrids.Count; i++)
                {
                    if (independentGrids[i] == lastGrid)
                    {
                        independentGrids[i] = grid;
                    }
                }

                // 当前释放格子替换
                if (curRelGrid == lastGrid)
                {
                    // A running cascade keeps its position but follows the moved grid.
                    curRelGrid = grid;
                }

                // 实际释放格子表
                GeometryEntitySkill skill = dicRealSkill[lastGrid];
                // The skill object moves with its grid, so the rampart entity that owns it still
                // casts it.
                dicRealSkill[grid] = skill;
                dicRealSkill.Remove(lastGrid);

                // 查找释放技能的绑定英雄
                BattleStrategyEntity bindEntity = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, groupIndex);
                // The moved skill is bound to the hero platform entity on the new grid, if there
                // is one.
                if (bindEntity != null)
                {
                    skill.bindEntity = bindEntity;
                }
            }
            return 1; // 执行
        }

        // 三胖羁绊触发
        private long OnSkillEventCallBack(BattleEventCallParam _param, int eventType)
        {
            // 首先判断该事件是否可以执行该Call方法
            BattleEventRelSkillCallParam param = (BattleEventRelSkillCallParam)_param;
            // The releaser's group decides whether this event reacts.
            BattleBaseEntity baseEntity = battleEntityProxy.GetEntity(param.relId);
            if (baseEntity.entityData.groupIndex != groupIndex)
            {
                return 0;
            }

            BattleHeroEntity relEntity = battleEntityProxy.GetEntity(param.relId) as BattleHeroEntity;
            if (relEntity == null)
            {
                return 0;
            }

            // 判断释放的是否为大招
            bool isBigSkill = false;
            // A skill counts as a big skill when its id is any value in
            // dicControllerHeroBigSkillId.
            foreach (KeyValuePair<int, int> idSkillPair in BattleDefine.dicControllerHeroBigSkillId)
            {
                if (idSkillPair.Value == param.skillId)
                {
                    isBigSkill = true;
                    break;
                }
            }

            if (isBigSkill == false)
            {
                return 0;
            }

            List<BattleHeroEntity> entitys = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, entitys);
            int maxStep = 0;
            int? maxStepHero = null;
            // Only heroes of the configured career whose stored big-skill event for this group
            // still resolves are candidates. The highest step wins, and the first wins a tie.
            int checkCareer = HeroEnum.CareerNameToTag[GetString("职业")]; // 职业的type标签
            foreach (BattleHeroEntity e in entitys)
            {
                if (e.GetConfigData().career == checkCareer)
                {
                    if (battleDataProxy.dicGroupbigSkillEventIds.ContainsKey(e.GetConfigData().id))
                    {
                        if (battleEntityProxy.GetEvent(battleDataProxy.dicGroupbigSkillEventIds[e.GetConfigData().id][groupIndex]) != null)
                        {
                            if (maxStep < e.entityData.step)
                            {
                                maxStep = e.entityData.step;
                                maxStepHero = e.entityData.id;
                            }
                        }
                    }
                }
            }

            List<int> mengAOOSkills;
            // maxStepHero is null when no candidate exists, and then this comparison is false.
            if (baseEntity.entityData.id == maxStepHero)
            {
                mengAOOSkills = GetIntList("BUFFID") ?? new List<int>();
                // 满足条件时给本方英雄添加buff
                overlayNum++;
                // Each qualifying cast adds one stack and gives every hero on the team each
                // "BUFFID" buff, passing the target id and maxOverlayNum.
                foreach (BattleHeroEntity e in entitys)
                {
                    foreach (var skillId in mengAOOSkills)
                    {
                        BuffBase.Create(skillId, e, new Dictionary<string, object>() { ["targetId"] = e.entityData.id, ["maxOverlayNum"] = maxOverlayNum });
                    }
                }

                FindHeroEntityPool.Release(entitys);

                // 满叠加后撤销事件
                if (overlayNum >= maxOverlayNum)
                {
                    // Once overlayNum reaches maxOverlayNum the rel_skill subscription is removed.
                    // With maxOverlayNum 3, the third qualifying cast is the last, and 0 stops
                    // after the first.
                    RemoveEvent(BattleDefine.Event.rel_skill);
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                FindHeroEntityPool.Release(entitys);
                return 0;
            }
        }

        /// <summary>
        /// Handles place_hero for big-skill mode by giving the newly placed hero the extra buffs at
        /// once and, after any stack exists, the stacking buffs at the current count.
        /// </summary>
        private long OnAddBuffCallBack(BattleEventCallParam _param, int eventType)
        {
            BattleEventPlaceHeroCallParam param = (BattleEventPlaceHeroCallParam)_param;
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }

            // The entity comes from the placement param's id, and a missing list config becomes an
            // empty list.
            BattleBaseEntity entity = battleEntityProxy.GetEntity(param.id);
            List<int> buffIds = GetIntList("BUFFID") ?? new List<int>();
            List<int> relBuffIds = GetIntList("附加BuffID") ?? new List<int>();

            // 最先添加附加buff
            foreach (int buffId in relBuffIds)
            {
                // Extra buffs from "附加BuffID" are added on every placement in this group, with no
                // parameters.
                BuffBase.Create(buffId, entity, null);
            }

            // 未叠加时不添加强化buff
            if (overlayNum <= 0)
            {
                // Before the first qualifying big-skill cast there is no stack to copy.
                return 0;
            }

            foreach (var skillId in buffIds)
            {
                // fixOverNum carries overlayNum, so a hero placed after two casts starts with two
                // stacks.
                BuffBase.Create(skillId, entity, new Dictionary<string, object>() { ["targetId"] = entity.entityData.id, ["maxOverlayNum"] = maxOverlayNum, ["fixOverNum"] = overlayNum });
            }

            return 1;
        }
    }
}
