/*
 * Grants configured buffs to one group's heroes, summons and career walls when the condition named
 * by the 条件 key holds. OnAwake reads the parameter table, subscribes the battle events that
 * condition needs, and fills shared state such as dicHero, buffAddNum, triggerNum and running. It
 * may also call HandleFieldHero to buff units already on the field. Later callbacks (placement,
 * unit creation, gate start, skill release or crit, kills, venom devour, hero changes) re-check
 * that state and call BuffBase.Create on matching targets. OnExecute and OnGateStartEvent set
 * running, which gates OnEvent and OnCreateUnit, and OnDestroy can strip the buffs again.
 */
using System;
using System.Collections.Generic;
using Unity.Mathematics;
using Game.BussinessData;
using static Game.BussinessData.DT;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    /// <summary>
    /// 上阵添加BUFF (兼容S.1.0.1的HeroAddBuff)
    /// </summary>
    public class PlaceHeroAddBuffEvent : EventBase
    {
        /// <summary>
        /// Counts RandomMerge and Produce placements under 动态合成, stopping at 频率 × 数值. OnEvent
        /// divides it by 频率 to find completed steps.
        /// </summary>
        private int mergerCount;                    //动态合成吞噬数量
        /// <summary>
        /// Under 英雄召唤物 this holds the 单位ID used as the create_unit filter. Under 特定英雄,
        /// HandleFieldHero overwrites it with the base id at 位置ID, and OnEvent compares placed
        /// heroes against that value.
        /// </summary>
        private int baseId;                 //英雄ID
        /// <summary>
        /// Gate for OnEvent and OnCreateUnit, which both return 0 while it is false. OnAwake sets
        /// it for several conditions, OnExecute sets it for events without wave keys, and
        /// OnGateStartEvent sets it for wave-driven ones. 主线波数前 can clear it again.
        /// </summary>
        private bool running = false;           //运行中  
        /// <summary>
        /// Chooses the branch in OnAwake, HandleFieldHero and OnEvent by exact string comparison. A
        /// value no branch names ends in OnEvent's dicHero membership test.
        /// </summary>
        private string condition;                   //执行条件
        /// <summary>
        /// Filled from BUFFID in OnAwake. OnGateStartEvent may replace it with 替换BUFFID, but
        /// OnEvent reads its own local BUFFID list instead of this field.
        /// </summary>
        private List<int> buffIds = null;           //BUFFID
        /// <summary>
        /// Copies of each buff to apply per target. In the loops that read it, 0 is treated as 1.
        /// 每波数 starts it at 1 and doubles it each wave, 每次升星 counts qualifying upgrades, and 补齐龙魂
        /// recomputes it on every matching placement.
        /// </summary>
        private int buffAddNum;             //BUFF添加次数
        /// <summary>
        /// Set when any of the four wave keys exists. OnExecute then leaves running alone, so
        /// OnGateStartEvent decides when the event starts.
        /// </summary>
        private bool isGate = false;                 //每波数
        private int replaceGate;                //替换GATE的buff
        /// <summary>
        /// Completed 动态合成 steps already rewarded to the other field heroes. A new reward fires only
        /// when mergerCount / 频率 differs from this value.
        /// </summary>
        private int overNum = 0;                    //溢出合成总数
        /// <summary>
        /// Star levels from 英雄星级 that may receive the buffs. Null means no star filter. A step
        /// passes only if it is a key mapped to true.
        /// </summary>
        private Dictionary<int, bool> dicHeroStar = null;   //英雄星级
        /// <summary>
        /// Cap on how many 补齐龙魂 additions may succeed. It is read only when 最大层数 exists.
        /// </summary>
        private int canAddMax = 0;              //最大可以加成层数
        /// <summary>
        /// Successful 补齐龙魂 additions so far. It is incremented before the 前N次层数 test, so the first
        /// addition sees 1.
        /// </summary>
        private int curAdd = 0;                 //添加了多少层

        /// <summary>
        /// Running trigger count passed to buffs as addNum. Skill, crit and kill callbacks stop
        /// once it reaches triggerMaxNum. 城墙血量攻击加成 sets it to 1.
        /// </summary>
        private int triggerNum;             //触发的数值
        /// <summary>
        /// Passed as fixValue by the skill and crit callbacks and by OnEvent's skill and skin
        /// branch. 城墙血量攻击加成 multiplies it by the computed layer count.
        /// </summary>
        private int fixValueNum;            //数值

        /// <summary>
        /// Read from 最大次数. At its default 0, the skill and kill callbacks never trigger, because
        /// triggerNum starts at 0.
        /// </summary>
        private int triggerMaxNum;             //最大次数

        /// <summary>
        /// Base ids that qualify. OnAwake fills it according to the keys and the condition.
        /// OnEvent's fallback branch, several HandleFieldHero branches and both venom callbacks
        /// read it.
        /// </summary>
        private HashSet<int> dicHero = new HashSet<int>();  //补齐龙魂英雄

        /// <summary>
        /// Nonzero only for the two skin kill conditions. It restricts the change_kill_num
        /// listener, HandleFieldHero and OnEvent to heroes with this base id.
        /// </summary>
        private int heroBaseId;//英雄Id
        /// <summary>
        /// When set by 分身不吃, OnCreateUnit skips hero-summon monsters whose cloneMultValue is
        /// anything other than -1.
        /// </summary>
        private bool isNotCloneEntity;//召唤不吃英雄建立的buff
        /// <summary>
        /// When nonzero, a hero whose entity data has isNBDog passes the star filter whatever
        /// dicHeroStar holds.
        /// </summary>
        private int nbDogStar;//内部狗条件添加星级
        /// <summary>
        /// Set for 英雄派遣物. OnCreateUnit and HandleFieldHero then skip units whose base id is in
        /// IsKingSummon.
        /// </summary>
        private bool isRealHeroSummon;//真召唤不吃，排除王者神像召唤（临时加入）
        /// <summary>
        /// Looked up in OnAwake from the 城墙属性 type and forwarded to every wall buff under the
        /// strategyAttrFixRate key.
        /// </summary>
        private int strategyAttrFixRate;//城墙属性修正比例,万分比
        private int killCountLimit;//击杀怪物数量限制
        /// <summary>
        /// Kills since the last extension. OnKillEvent subtracts killCountLimit rather than
        /// resetting it, so extra kills carry over.
        /// </summary>
        private int killNum;//击杀怪物数量
        //每击杀怪物，持续时间增加
        private int curAddTime;
        /// <summary>
        /// Duration added each time killCountLimit kills are reached, passed to ChangeLastTime.
        /// </summary>
        private int oneAddTime;
        /// <summary>
        /// Extensions stop once curAddTime is no longer below this value. The check runs before the
        /// addition.
        /// </summary>
        private int addTimeMax;
        /// <summary>
        /// Limit on crit triggers per release frame. 0 turns the per-frame limit off.
        /// </summary>
        private int onceTriggerMax;//每次攻击最大触发次数
        private int career;//职业
        /// <summary>
        /// Set when 限制条件 equals 单方最高星. OnRelSkillEvent then applies the buffs only for casts by
        /// maxStarEntityId.
        /// </summary>
        private bool isLimitMaxStar;//是否限制同职业英雄最高星级
        /// <summary>
        /// 0 means no hero is tracked yet. HandleGroupIndexMaxStar keeps it and maxStar up to date
        /// on change_hero_step.
        /// </summary>
        private int maxStarEntityId;//同职业英雄最高星级,限制buff不作用于单位该值对应的entityId
        private int maxStar;

        private bool isVenom;//毒液
        private int venomDevourNum;//吞噬层数
        /// <summary>
        /// One-shot flag. After OnVenomDevourCheckNum buffs the field once, it ignores later
        /// devours.
        /// </summary>
        private bool venomDevourFieldHero;//毒液吞噬上场英雄

        /// <summary>
        /// Maps a release frame from skill_crit to the number of triggers it has already produced.
        /// It is created only for 技能暴击攻击.
        /// </summary>
        private Dictionary<int, int> dicRelFrameCount;//每帧触发的次数

        /// <summary>
        /// Per-star values indexed by step - 1. CalceStarCountBuffEvent sums them over the field
        /// heroes.
        /// </summary>
        private List<int> aryStarValue;
        /// <summary>
        /// Base extra percentage for 星级统计修正数值. The crystal bonuses apply only when this is above 0.
        /// </summary>
        private int addExtraPercent;
        /// <summary>
        /// Extra percentage per live big crystal. When above 0, OnAwake also subscribes the crystal
        /// create and disappear events.
        /// </summary>
        private int magicAddExtraPercent;
        private int smallMagicAddExtraPercent;

        /// <summary>
        /// Optional second per-star table. It feeds a separate value applied with buffIds2.
        /// </summary>
        private List<int> aryStarValue2;
        private List<int> buffIds2;

        /// <summary>
        /// Live big-crystal count. OnCreateUnit increments it and OnSummonDisappear decrements it.
        /// </summary>
        private int curSummonNum;//当前召唤数量
        private int curSmallSummonNum;//小水晶召唤数量
        /// <summary>
        /// Big crystal ids from 大水晶ID plus smallBaseId. It serves as the dicBaseId filter for both
        /// crystal events.
        /// </summary>
        private HashSet<int> dicMagicBaseId;//水晶Id列表
        private int smallBaseId;//小水晶Id

        /// <summary>
        /// 0 means OnRelSkillEvent excludes no career.
        /// </summary>
        private int ignoreCareer;//忽略的职业
        /// <summary>
        /// When true, only heroes whose entity data has isVirtualHero qualify. OnEvent then accepts
        /// Virtual-source placements, which it otherwise rejects.
        /// </summary>
        private bool isVirtualHero;//虚拟英雄
        /// <summary>
        /// When true, a target hero must have isRedGodzilla in its entity data.
        /// </summary>
        private bool isNeedRedGodzilla;//是否红莲哥斯拉

        /// <summary>
        /// Reads the configuration and subscribes events, in an order later blocks depend on. For
        /// example, buffAddNum set by 每波数 is read by the wall loops further down. 城墙血量攻击加成 and an
        /// unmatched 某职业释放主动技能 return early and skip everything after them, including the final
        /// HandleFieldHero call.
        /// </summary>
        public override void OnAwake()
        {
            condition = GetString("条件");

            buffIds = GetIntList("BUFFID");

            nbDogStar = GetInt("条件添加星级", 0);

            
            isVenom = ExistsParams("毒液");
            venomDevourNum = GetInt("毒液吞噬层数", 0);
            venomDevourFieldHero = false;
            // A missing 目标 key simply leaves the flag false.
            isVirtualHero = GetString("目标") == "虚拟英雄";
            isNeedRedGodzilla = GetString("红莲哥斯拉") == "是";//需要红莲
            // 城墙属性 is a type key into dicStrategyFixRate. 0 leaves strategyAttrFixRate at 0.
            int nStrategyAttrType = GetInt("城墙属性",0);
            if (nStrategyAttrType != 0)
            {
                strategyAttrFixRate = battleLiveHeroDataCtrl.dicStrategyFixRate[nStrategyAttrType];
            }
            // 毒液 buffs dicHero heroes on every devour with the change as fixValue. 毒液吞噬层数 alone
            // instead waits for the venom total to reach that count and then fires once.
            if (isVenom)
            {
                BattleEventParam venomParam = new BattleEventParam() { callParam = OnVenomDevour, groupIndex = groupIndex };
                AddEvent(BattleDefine.Event.venom_devour, venomParam);
            }
            else if (venomDevourNum != 0)
            {
                BattleEventParam venomParam = new BattleEventParam() { callParam = OnVenomDevourCheckNum, groupIndex = groupIndex };
                AddEvent(BattleDefine.Event.venom_devour, venomParam);
            }

            // 星级统计修正数值 recalculates a summed star value on placement and, when crystals matter, on
            // crystal creation and disappearance.
            if(condition == "星级统计修正数值")
            {
                aryStarValue = GetIntList("星级数值");
                addExtraPercent = GetInt("额外提升百分比", 0);
                magicAddExtraPercent = GetInt("大水晶提升",0);
                smallMagicAddExtraPercent = GetInt("小水晶提升",0);

                aryStarValue2 = GetIntList("星级数值2");
                buffIds2 = GetIntList("BUFFID2");

                // The crystal listeners are subscribed only when 大水晶提升 is positive. Without them,
                // curSummonNum and curSmallSummonNum stay at 0.
                if(magicAddExtraPercent > 0)
                {
                    curSummonNum = 0;
                    curSmallSummonNum = 0;

                    dicMagicBaseId = new HashSet<int>();
                    List<int> aryIds = GetIntList("大水晶ID");
                    foreach(int id in aryIds)
                    {
                        dicMagicBaseId.Add(id);
                    }

                    smallBaseId = GetInt("小水晶ID", 0);
                    // smallBaseId joins the same set, so a single filter covers both crystal
                    // kinds. Callbacks tell them apart by comparing against smallBaseId.
                    dicMagicBaseId.Add(smallBaseId);

                    //召唤消失
                    BattleEventParam removeParam = new BattleEventParam()
                    { dicBaseId = dicMagicBaseId,callParam = OnSummonDisappear };
                    AddEvent(BattleDefine.Event.summon_disappear, removeParam);
                    //召唤单位
                    BattleEventParam createParam = new BattleEventParam()
                    { dicBaseId = dicMagicBaseId, callParam = OnCreateUnit };
                    AddEvent(BattleDefine.Event.create_unit, createParam);
                }
            }


            // Only these two conditions listen to create_unit instead of place_hero. Every other
            // condition, including ones handled later in this method, gets the place_hero
            // subscription in the else branch.
            if (condition == "英雄召唤物")
            {
                baseId = GetInt("单位ID", 0);
                BattleEventParam createParam = new BattleEventParam()
                { callParam = OnCreateUnit, baseId = baseId };
                AddEvent(BattleDefine.Event.create_unit, createParam);
            }
            else if (condition == "英雄派遣物")
            {
                // Filters by entity type rather than base id, so any hero summon reaches
                // OnCreateUnit.
                BattleEventParam createParam = new BattleEventParam()
                { callParam = OnCreateUnit, entityType = EntityType.hero_summon };
                AddEvent(BattleDefine.Event.create_unit, createParam);
                //召唤不吃英雄建立的buff,召唤上场只吃自己的BUFF，召唤大王不吃任何BUFF
                isNotCloneEntity = GetString("分身不吃") == "是";
                isRealHeroSummon = true;
            }
            else
            {
                // 天使强化BD marks the career as present for this group. In cooperative battles it
                // also gives the same buffs at once to heroes of that career on the opposite group
                // index.
                if (GetString("天使强化BD") == "是") //阵容BD判定(天使)
                {
                    string careerName = GetString("职业");
                    int career = HeroEnum.ConfigCareerName[careerName];
                    battlePvpProxy.dicGroupIndexBDCareer[groupIndex][career] = true;

                    if (battleProxy.IsCooperate())
                    {
                        int oppIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                        // Heroes come from a pooled list, which must be released after use as on
                        // the next lines.
                        var fieldHeroEntities = FindHeroEntityPool.Get();
                        battleEntityProxy.GetHeroListByGroupIndex(oppIndex, fieldHeroEntities);
                        foreach (var fieldHeroEntity in fieldHeroEntities)
                        {
                            if (fieldHeroEntity.GetConfigData().career == career)
                            {
                                foreach (int buffId in this.buffIds)
                                {
                                    Dictionary<string, object> createParam = new Dictionary<string, object>()
                                    {
                                        { "targetId", fieldHeroEntity.entityData.id }
                                    };
                                    BuffBase.Create(buffId, fieldHeroEntity, createParam);
                                }
                            }
                        }
                        FindHeroEntityPool.Release(fieldHeroEntities);
                    }
                }

                BattleEventParam buffParam = new BattleEventParam()
                { callParam = OnEvent };
                // Without groupIndex on the parameter, place_hero from every group reaches
                // OnEvent. With it, only this group's placements do.
                if (GetString("忽略分组") != "是")
                {
                    buffParam.groupIndex = groupIndex;
                }
                AddEvent(BattleDefine.Event.place_hero, buffParam);
            }

            // Independent of 条件: any nonzero 每击杀怪物 subscribes kill_unit so that the event's
            // duration can grow.
            killCountLimit = GetInt("每击杀怪物", 0);
            if (killCountLimit != 0)
            {
                killNum = 0;
                curAddTime = 0;
                oneAddTime = GetInt("持续时间增加", 0);
                addTimeMax = GetInt("最大值", 0);
                BattleEventParam buffParam = new BattleEventParam()
                { groupIndex = groupIndex, callParam = OnKillEvent };
                AddEvent(BattleDefine.Event.kill_unit, buffParam);
            }


            //主动技能攻击
            if (condition == "主动技能攻击")
            {
                // Listens to the group's role strategy entity and counts only active skill
                // completions. 技能IDS, when given, becomes the dicSkillID filter.
                var roleStrategy = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                BattleEventParam battleParam = new BattleEventParam();
                battleParam.entityId = roleStrategy.entityData.id;
                battleParam.skillId = GetInt("技能ID", 0);

                var dicSkillIds = GetIntList("技能IDS");
                if (dicSkillIds != null)
                {
                    var dummyDicSkillIds = new Dictionary<int, bool>();
                    foreach (int skillId in dicSkillIds)
                    {
                        dummyDicSkillIds[skillId] = true;
                    }
                    battleParam.dicSkillID = dummyDicSkillIds;
                }
                battleParam.isActive = true; //只算主动技能
                battleParam.callParam = OnRelSkillCompleteEvent;
                battleParam.groupIndex = groupIndex;
                AddEvent(BattleDefine.Event.rel_skill_complete, battleParam);
                running = true;

                // The accumulated count starts at 0. With 最大次数 0, OnRelSkillCompleteEvent never
                // triggers.
                triggerNum = 0;
                fixValueNum = GetInt("数值", 0);
                triggerMaxNum = GetInt("最大次数", 0);
            }
            else if (condition == "技能暴击攻击")
            {
                var roleStrategy = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                BattleEventParam battleParam = new BattleEventParam();
                battleParam.entityId = roleStrategy.entityData.id;
                battleParam.skillId = GetInt("技能ID", 0);
                battleParam.callParam = OnSkillCritEvent;
                battleParam.groupIndex = groupIndex;
                AddEvent(BattleDefine.Event.skill_crit, battleParam);
                running = true;

                triggerNum = 0;
                fixValueNum = GetInt("数值", 0);
                triggerMaxNum = GetInt("最大次数", 0);

                onceTriggerMax = GetInt("每次攻击最大次数", 0);
                // Per-frame counting is used only for crits. See OnSkillCritEvent.
                dicRelFrameCount = new Dictionary<int, int>();
            }
            //皮肤剑圣击杀
            else if (condition == "皮肤剑圣击杀")
            {
                // The base id is fixed in code rather than read from config. It filters
                // change_kill_num and later restricts which heroes receive the stacks.
                heroBaseId = 20016;
                BattleEventParam battleParam = new BattleEventParam();
                battleParam.entityId = heroBaseId;
                battleParam.callParam = OnChangeKillNumEvent;
                AddEvent(BattleDefine.Event.change_kill_num, battleParam);
                running = true;

                triggerNum = 0;
                triggerMaxNum = GetInt("最大次数", 0);
            }
            else if (condition == "皮肤风法击杀")
            {
                heroBaseId = 30039;
                BattleEventParam battleParam = new BattleEventParam()
                { callParam = OnChangeKillNumEvent, entityId = heroBaseId };
                AddEvent(BattleDefine.Event.change_kill_num, battleParam);
                running = true;

                triggerNum = 0;
                triggerMaxNum = GetInt("最大次数", 0);
            }
            //某职业英雄释放主动技能
            else if (condition == "某职业释放主动技能")
            {
                // Builds the set of skill ids whose release should trigger the buffs, taken from
                // every hero of the configured career in the global roster. The player's own group
                // reads enterRoleList and the other group reads pkRoleList.
                career = HeroEnum.ConfigCareerName[GetString("职业")];

                List<int> globalHeroList = null;
                if (groupIndex == battlePvpProxy.groupIndex)
                {
                    globalHeroList = battleProxy.enterRoleList;
                }
                else
                {
                    globalHeroList = battlePvpProxy.pkRoleList;
                }

                bool isEqual = false;
                Dictionary<int, bool> dicRelSkillID = new Dictionary<int, bool>();
                foreach (int roleId in globalHeroList)
                {
                    BattleHeroAttr battleHeroAttr = battleProxy.GetGroupIndexRoleAttr(groupIndex, roleId);
                    HeroInfo heroInfo = battleConfigProxy.Get_HeroData_data_get_base(battleHeroAttr.baseData.base_id);
                    if (heroInfo.career == career)
                    {
                        isEqual = true;
                        foreach (int skillId in heroInfo.pvp_skills)
                        {
                            SkillInfo skillData = DT.SkillData.data_skill_base[skillId];
                            // A skill joins the listen set only when rel_type is 0 and skill_type
                            // is not 1.
                            if( skillData.rel_type == 0 &&  skillData.skill_type != 1)//普通攻击switch不触发
                            {
                                dicRelSkillID[skillId] = true;
                            }
                        }
                    }
                }
                // No hero of that career is in the roster, so the event removes itself and skips
                // the rest of setup.
                if(!isEqual)
                {
                    SetRemove(true);
                    return;
                }

                string ignoreHeroCareer = GetString("排除职业");
                // The exclusion is applied only when 排除职业 yields a non-null name.
                if(ignoreHeroCareer != null)
                {
                    ignoreCareer = HeroEnum.ConfigCareerName[ignoreHeroCareer];
                }

                BattleEventParam battleParam = new BattleEventParam();
                battleParam.dicSkillID = dicRelSkillID;
                battleParam.callParam = OnRelSkillEvent;
                AddEvent(BattleDefine.Event.rel_skill, battleParam);

                isLimitMaxStar = GetString("限制条件") == "单方最高星";
                // Tracking starts empty. change_hero_step then fills maxStar and maxStarEntityId
                // through HandleGroupIndexMaxStar.
                if(isLimitMaxStar)
                {
                    maxStarEntityId = 0;
                    maxStar = 0;

                    BattleEventParam isMaxParam = new BattleEventParam();
                    isMaxParam.callParam = HandleGroupIndexMaxStar;
                    AddEvent(BattleDefine.Event.change_hero_step, isMaxParam);
                }
            }
            //城墙受伤
            else if (condition == "城墙受击")
            {
                // Two subscriptions share OnEntityBeAtk. The first is limited to real rampart hits
                // on entity_be_atk; the second takes every entity_ex_be_atk for this group.
                BattleEventParam battleParam = new BattleEventParam();
                battleParam.isRealRampart = true;
                battleParam.groupIndex = groupIndex;
                battleParam.callParam = OnEntityBeAtk;
                AddEvent(BattleDefine.Event.entity_be_atk, battleParam);

                battleParam = new BattleEventParam();
                battleParam.groupIndex = groupIndex;
                battleParam.callParam = OnEntityBeAtk;
                AddEvent(BattleDefine.Event.entity_ex_be_atk, battleParam);
            }
            else if (condition == "城墙血量攻击加成")
            {
                // Layers come from life above the configured base. Example: maxLife 1500, config
                // life 1000, 每城墙血量 100 gives 5; with 最大层数 3 it becomes 3, and fixValueNum is 数值 ×
                // 3.
                long maxLife = battlePvpProxy.GetMaxLife(groupIndex);
                int config_life = battleProxy.config.life;
                int nNum = (int)IntMath.Divide(maxLife - config_life, GetInt("每城墙血量", 0));
                nNum = math.min(nNum, GetInt("最大层数", 0));
                // At least one layer starts the event with triggerNum 1. Zero or fewer removes it.
                // Both paths return, skipping every later block.
                if (nNum > 0)
                {
                    triggerNum = 1;
                    fixValueNum = GetInt("数值", 0) * nNum;
                    running = true;
                    return;
                }
                else
                {
                    SetRemove(true);
                    return;
                }
            }

            // Any wave key hands the start of the event to OnGateStartEvent through isGate.
            if(ExistsParams("合作波数") || ExistsParams("主线波数后") || ExistsParams("每波数") || ExistsParams("主线波数前"))
            {
                BattleEventParam gateParam = new BattleEventParam()
                { callParam = OnGateStartEvent,groupIndex = groupIndex };
                AddEvent(BattleDefine.Event.gate_start, gateParam);
                isGate = true;
            }

            //第一次加成 满足每波数系列品质条件，就开始执行

            if (ExistsParams("每波数"))
            {
                // 每波数 starts at one copy and sets running, so the final HandleFieldHero call buffs
                // current field heroes once.
                buffAddNum = 1;
                running = true;

                if (isCountRogueEarning)
                {
                    // Reports 显示数值 × buffAddNum; with 显示数值 5 and one copy, countValue is 5.
                    int tempCount = GetInt("显示数值", 0);
                    EventBase.battleRogueCtrl.UpdateRogueEventEarning(rogueId,new Dictionary<string, object>()
                    {
                        { "countValue",tempCount * buffAddNum },
                    });
                }
            }

            // Resets the merge counters so the steps counted by OnEvent begin at zero.
            if (condition == "动态合成")
            {
                mergerCount = 0;
                overNum = 0;
            }

            if(condition == "每次升星")
            {
                // Starts at zero copies, so HandleFieldHero's 每次升星 branch does nothing until
                // OnEvent counts the first qualifying upgrade. The earnings report here therefore
                // sends 0.
                buffAddNum = 0;
                if(isCountRogueEarning)
                {
                    int tempCount = GetInt("显示数值", 0);
                    EventBase.battleRogueCtrl.UpdateRogueEventEarning(rogueId,new Dictionary<string, object>()
                    {
                        { "countValue",tempCount * buffAddNum },
                    });
                }
            }

            //满足主线波数前品质条件，就开始执行
            if (ExistsParams("主线波数前"))
            {
                // Both checks read the same 主线波数前 key. Together they set running only while the
                // settled gate is within the limit.
                if (battlePvpProxy.settleGateId <= GetInt("主线波数前", 0))
                {
                    running = true;
                }
            }

            // The same test runs twice; once running is set, the repeat changes nothing.
            if (ExistsParams("主线波数前"))
            {
                if (battlePvpProxy.settleGateId <= GetInt("主线波数前", 0))
                {
                    running = true;
                }
            }

            if (ExistsParams("英雄星级"))
            {
                // Star list turned into a lookup. Only listed steps are accepted by the star
                // filters in OnEvent and HandleFieldHero.
                dicHeroStar = new Dictionary<int, bool>();
                List<int> listHeroStars = GetIntList("英雄星级");
                foreach (int heroStar in listHeroStars)
                {
                    dicHeroStar[heroStar] = true;
                }
            }

            //补齐龙魂英雄
            dicHero.Clear();

            // This chain takes the first match only. 英雄ID or 英雄IDS outranks every condition branch
            // below, so with 英雄ID present a condition such as 英雄职业 never fills dicHero here.
            if (ExistsParams("英雄ID"))
            {
                // Only 英雄ID sets running here. 英雄IDS leaves that to OnExecute or the wave
                // callbacks.
                int heroId = GetInt("英雄ID", 0);
                dicHero.Add(heroId);
                running = true;
            }
            else if (ExistsParams("英雄IDS"))
            {
                List<int> heroIds = GetIntList("英雄IDS");
                foreach (int heroId in heroIds)
                {
                    dicHero.Add(heroId);
                }
            }
            else if (condition == "肉鸽英雄ID")
            {
                // Rogue config either names a single hero or, with tag 6, a career taken from its
                // first 存在派系英雄 precondition. In the career case, field heroes of that career are
                // added and the event runs only if at least one exists.
                RogueInfo rogueInfo = battleRogueCtrl.GetRogueConfig(rogueId);
                if (rogueInfo != null)
                {
                    if (rogueInfo.hero_id != 0)
                    {
                        dicHero.Add(rogueInfo.hero_id);

                        if (ExistsParams("英雄控制时长"))
                        {
                            // 英雄控制时长 is applied once here, and running is set only on this path of
                            // the single-hero case.
                            battlePvpProxy.ChangeHeroControlTime(groupIndex, rogueInfo.hero_id, GetInt("英雄控制时长", 0));
                            running = true;
                        }
                    }
                    else
                    {
                        if (rogueInfo.tag == 6)
                        {
                            int careerType = 0;
                            foreach (var preconditionDic in rogueInfo.precondition)
                            {
                                string name = ConfigUtils.GetParamString(preconditionDic, "条件");
                                if (name == "存在派系英雄")
                                {
                                    string careerName = ConfigUtils.GetParamString(preconditionDic, "派系", "");
                                    careerType = HeroEnum.ConfigCareerName[careerName];
                                    break;
                                }
                            }
                            if (careerType != 0)
                            {
                                var isExist = false;
                                var fieldEntities = FindHeroEntityPool.Get();
                                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldEntities, 0, true);
                                foreach (BattleHeroEntity entity in fieldEntities)
                                {
                                    if (entity.GetConfigData().career == careerType)
                                    {
                                        dicHero.Add(entity.GetConfigData().id);
                                        isExist = true;
                                    }
                                }
                                FindHeroEntityPool.Release(fieldEntities);


                                if (isExist)
                                {
                                    running = true;
                                }
                            }
                        }
                    }
                }
            }
            else if (condition == "英雄召唤物")
            {
                dicHero.Add(GetInt("单位ID", 0));
                running = true;
            }
            else if (condition == "英雄派遣物")
            {
                running = true;
            }
            else if (condition == "伤害类型英雄")
            {
                // Collects team heroes, not just field heroes, whose main attribute type matches
                // 伤害类型.
                HeroDmgType heroType = HeroDmgNameToType[GetString("伤害类型")];
                foreach (KeyValuePair<int, BattleHeroAttr> roleHero in battlePvpProxy.GetTeamHeroes(groupIndex))
                {
                    BattleHeroAttr value = roleHero.Value;
                    if (value.config.main_attr_type == (int)heroType)
                    {
                        dicHero.Add(value.config.id);
                    }
                }
                running = true;
            }
            else if (condition == "英雄职业")
            {
                string careerName = GetString("职业");
                int careerType = 0;
                // An unknown career name leaves careerType at 0, which matches only heroes whose
                // config career is 0.
                HeroEnum.ConfigCareerName.TryGetValue(careerName, out careerType);
                Dictionary<int, BattleHeroAttr> team = battlePvpProxy.GetTeamHeroes(groupIndex);

                // Ids in 排除ID are left out of dicHero even when their career matches.
                HashSet<int> dicIgnoreIds = new HashSet<int>();
                if (ExistsParams("排除ID"))
                {
                    var aryIgnoreIds = GetIntList("排除ID");
                    foreach(int id in aryIgnoreIds)
                    {
                        dicIgnoreIds.Add(id);
                    }
                }

                foreach (KeyValuePair<int, BattleHeroAttr> roleHero in team)
                {
                    BattleHeroAttr value = roleHero.Value;
                    if (value.config.career == careerType && !dicIgnoreIds.Contains(value.config.id))
                    {
                        dicHero.Add(value.config.id);
                    }
                }
                //指定要添加BUFF的英雄职业伙伴所属己方方位
                if (ExistsParams("忽略分组"))
                {
                    //合作模式下增加判断
                    if (battleProxy.IsCooperate())
                    {
                        // With 忽略分组 in cooperative battles, heroes of the same career from the
                        // opposite group index qualify too. This pairs with the place_hero
                        // subscription that drops its group filter under the same key.
                        int oppIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                        foreach (KeyValuePair<int, BattleHeroAttr> roleHero in battlePvpProxy.GetTeamHeroes(oppIndex))
                        {
                            BattleHeroAttr value = roleHero.Value;
                            if (value.config.career == careerType && !dicIgnoreIds.Contains(value.config.id))
                            {
                                dicHero.Add(value.config.id);
                            }
                        }
                    }
                }

                //职业城墙添加
                if (ExistsParams("城墙属性"))
                {
                    // Walls whose career equals the configured one get each buff once immediately,
                    // with strategyAttrFixRate attached.
                    List<BattleCareerStrategyEntity> strategyEntities = battleLiveHeroDataCtrl.GetAllCareerStrategy(groupIndex);
                    foreach(var strategy in strategyEntities)
                    {
                        if ((int)strategy.GetEntityData().career == careerType)
                        {
                            foreach (int buffId in this.buffIds)
                            {
                                BuffBase.Create(buffId, strategy, new Dictionary<string, object>()
                                {
                                    { "targetId", strategy.entityData.id },
                                    { "strategyAttrFixRate", strategyAttrFixRate },
                                });
                            }
                        }
                    }
                }
                running = true;
            }
            else if (condition == "英雄职业个数")
            {
                // Without 职业, careerType 0 counts distinct careers and keeps one hero id per
                // career. With 职业, it counts every hero of that career.
                var careerType = 0;
                if (ExistsParams("职业"))
                {
                    careerType = HeroEnum.ConfigCareerName[GetString("职业")];
                }
                Dictionary<int, BattleHeroAttr> team = battlePvpProxy.GetTeamHeroes(groupIndex);
                HashSet<int> dicHaveCareer = new HashSet<int>();
                var number = 0;
                foreach (KeyValuePair<int, BattleHeroAttr> roleHero in team)
                {
                    BattleHeroAttr value = roleHero.Value;
                    if (careerType == 0)
                    {
                        dicHaveCareer.TryGetValue(value.config.career, out var career);
                        if (!dicHaveCareer.Contains(value.config.career))
                        {
                            number += 1;
                            dicHaveCareer.Add(value.config.career);
                            dicHero.Add(value.config.id);
                        }
                    }
                    else if (value.config.career == careerType) 
                    {
                        number += 1;
                        dicHaveCareer.Add(value.config.career);
                        dicHero.Add(value.config.id);
                    }
                }

                // Too few matches clears dicHero, so OnEvent's fallback matches nobody. Example:
                // 个数 3 with careers A, A, B gives number 2 and clears it.
                if (number < GetInt("个数", 0))
                {
                    dicHero.Clear();
                }
                else
                {
                    //职业城墙添加
                    if (ExistsParams("城墙属性"))
                    {
                        List<BattleCareerStrategyEntity> strategyEntities = battleLiveHeroDataCtrl.GetAllCareerStrategy(groupIndex);
                        foreach (var strategy in strategyEntities)
                        {
                            // buffAddNum is 1 here if 每波数 set it above, otherwise 0, which means
                            // one copy.
                            var buffAddTimes = 1;
                            if(buffAddNum != 0)
                            {
                                buffAddTimes = buffAddNum;
                            }

                            foreach (int buffId in this.buffIds)
                            {
                                for (var index = 1; index <= buffAddTimes; index++)
                                {
                                    // fixValue is read straight from the raw parameters and
                                    // defaults to 0.
                                    BuffBase.Create(buffId, strategy, new Dictionary<string, object>()
                                    {
                                        { "targetId", strategy.entityData.id },
                                        {"fixValue",ConfigUtils.GetParamInt(param,"fixValue",0)},
                                        { "strategyAttrFixRate", strategyAttrFixRate },
                                    });
                                }
                            }
                        }
                    }
                }


                running = true;
            }
            else if (condition == "场上英雄职业个数")
            {
                // Evaluates the current field once with a null parameter, then re-evaluates on
                // every battle_hero_change.
                OnHeroChangeEvent(null, 0);
                AddEvent(BattleDefine.Event.battle_hero_change, new BattleEventParam()
                { callParam = OnHeroChangeEvent });
            }

            if (ExistsParams("最大层数"))
            {
                // Cap for 补齐龙魂 additions in OnEvent.
                canAddMax = GetInt("最大层数", 0);
                curAdd = 0;
            }

            // 无条件 with 城墙属性 buffs every career wall of the group, regardless of career,
            // buffAddTimes times each.
            if(condition == "无条件" && ExistsParams("城墙属性"))
            {
                var buffAddTimes = 1;
                if (buffAddNum != 0)
                {
                    buffAddTimes = buffAddNum;
                }
                List<BattleCareerStrategyEntity> strategyEntities = battleLiveHeroDataCtrl.GetAllCareerStrategy(groupIndex);
                foreach (var strategy in strategyEntities)
                {
                    foreach (int buffId in this.buffIds)
                    {
                        for(var index = 1;index <= buffAddTimes; index++)
                        {
                            BuffBase.Create(buffId, strategy, new Dictionary<string, object>()
                            {
                                { "targetId", strategy.entityData.id },
                                { "strategyAttrFixRate", strategyAttrFixRate },
                            });
                        }
                    }
                }
            }

            // Conditions that became running during setup buff heroes already on the field now.
            // The others wait for OnExecute or a wave.
            if (running)
            {
                HandleFieldHero();
            }

            if(isRampartStrategyRel)
            {
                // Runs for rampart strategy events regardless of 条件, passing defenseId and
                // triggerEnergy from the base class.
                battleEventCtrl.OnRampartStrategyRel(ConfigUtils.GetParamInt(param, "defenseId"),groupIndex,triggerEnergy);
            }
        }

        /// <summary>
        /// Buffs units already on the field that meet the current condition. At most one branch
        /// runs, in the order below. OnAwake, OnExecute, OnEvent and OnGateStartEvent call it just
        /// before or while running becomes true. A nonzero entityId is a hero that the 每次升星 branch
        /// skips, because OnEvent buffs that hero itself.
        /// </summary>
        private void HandleFieldHero(int entityId = 0)
        {
            //执行条件
            if (condition == "无条件")
            {
                // With buffAddNum 2 from 每波数, each field hero gets every buff twice. 0 still means
                // one copy.
                var buffAddTimes = 1;
                if (buffAddNum != 0)
                {
                    buffAddTimes = buffAddNum;
                }

                var fieldHeroEntities = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                foreach (var fieldHeroEntity in fieldHeroEntities)
                {
                    foreach (int buffId in this.buffIds)
                    {
                        for (var index = 1; index <= buffAddTimes; index++)
                        {
                            Dictionary<string, object> buffParam = new Dictionary<string, object>()
                                    {
                                        { "targetId", fieldHeroEntity.entityData.id }
                                    };
                            BuffBase.Create(buffId, fieldHeroEntity, buffParam);
                        }
                    }
                }
                FindHeroEntityPool.Release(fieldHeroEntities);
            }
            else if (condition == "星级小于等于")
            {
                // 数值 is the star cap. With 数值 3, heroes at steps 1 to 3 are buffed and a step-4
                // hero is not.
                int step = GetInt("数值", 0);

                var fieldHeroEntities = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                foreach (var fieldHeroEntity in fieldHeroEntities)
                {
                    if (fieldHeroEntity.entityData.step <= step)
                    {
                        foreach (int buffId in this.buffIds)
                        {
                            Dictionary<string, object> buffParam = new Dictionary<string, object>()
                                    {
                                        { "targetId", fieldHeroEntity.entityData.id }
                                    };
                            BuffBase.Create(buffId, fieldHeroEntity, buffParam);
                        }
                    }
                }

                FindHeroEntityPool.Release(fieldHeroEntities);
            }
            else if (condition == "星级大于等于")
            {
                // Mirror of the previous branch: heroes at or above 数值 qualify.
                int step = GetInt("数值", 0);

                var fieldHeroEntities = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                foreach (var fieldHeroEntity in fieldHeroEntities)
                {
                    if (fieldHeroEntity.entityData.step >= step)
                    {
                        foreach (int buffId in this.buffIds)
                        {
                            Dictionary<string, object> buffParam = new Dictionary<string, object>()
                                    {
                                        { "targetId", fieldHeroEntity.entityData.id }
                                    };
                            BuffBase.Create(buffId, fieldHeroEntity, buffParam);
                        }
                    }
                }

                FindHeroEntityPool.Release(fieldHeroEntities);
            }
            else if (condition == "特定英雄")
            {
                // Looks up the roster entry at index 位置ID for this group and stores its base id in
                // baseId. OnEvent's 特定英雄 test depends on that field having been set here first.
                List<ScArenaHeroInfo> roleHeroList = battlePvpProxy.roleHeroList[groupIndex];
                int index = GetInt("位置ID", 0);
                baseId = roleHeroList[index].base_id;

                var fieldHeroEntities = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                foreach (var fieldHeroEntity in fieldHeroEntities)
                {
                    if (fieldHeroEntity.entityData.baseId == baseId)
                    {
                        foreach (int buffId in this.buffIds)
                        {
                            Dictionary<string, object> buffParam = new Dictionary<string, object>()
                                    {
                                        { "targetId", fieldHeroEntity.entityData.id }
                                    };
                            BuffBase.Create(buffId, fieldHeroEntity, buffParam);
                        }
                    }
                }
                FindHeroEntityPool.Release(fieldHeroEntities);
            }
            else if (condition == "属性")
            {
                // Matches heroes whose config main_attr_type equals the damage type named by 属性.
                HeroDmgType type = HeroDmgNameToType[GetString("属性")];
                
                var fieldHeroEntities = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                foreach (var fieldHeroEntity in fieldHeroEntities)
                {
                    if (fieldHeroEntity.GetConfigData().main_attr_type == (int)type)
                    {
                        foreach (int buffId in this.buffIds)
                        {
                            Dictionary<string, object> buffParam = new Dictionary<string, object>()
                                    {
                                        { "targetId", fieldHeroEntity.entityData.id }
                                    };
                            BuffBase.Create(buffId, fieldHeroEntity, buffParam);
                        }
                    }
                }
                FindHeroEntityPool.Release(fieldHeroEntities);
            }
            else if (condition == "存在星级")
            {
                // All-or-nothing: if any field hero reaches 星数, every field hero gets the buffs.
                // Example: 星数 4 with heroes at 2, 3 and 4 buffs all three; with 2 and 3 only,
                // none.
                int step = GetInt("星数", 0);

                var fieldHeroEntities = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                bool isExist = false;
                foreach (var fieldHeroEntity in fieldHeroEntities)
                {
                    if (fieldHeroEntity.entityData.step >= step)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (isExist)
                {
                    foreach (var fieldHeroEntity in fieldHeroEntities)
                    {
                        foreach (int buffId in this.buffIds)
                        {
                            Dictionary<string, object> buffParam = new Dictionary<string, object>()
                                    {
                                        { "targetId", fieldHeroEntity.entityData.id }
                                    };
                            BuffBase.Create(buffId, fieldHeroEntity, buffParam);
                        }
                    }
                }
                FindHeroEntityPool.Release(fieldHeroEntities);
            }
            else if(condition == "每次升星" && buffAddNum > 0)
            {
                // Gives one copy of each buff to every field hero except the upgraded one.
                // buffAddNum only acts as the on/off gate in this branch.
                var fieldHeroEntities = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                foreach(var fieldHeroEntity in fieldHeroEntities)
                {
                    var isMatch = true;
                    if(entityId != 0)
                    {
                        isMatch = fieldHeroEntity.entityData.id != entityId;
                    }
                    if(isMatch)
                    {
                        foreach(int buffId in this.buffIds)
                        {
                            Dictionary<string, object> buffParam = new Dictionary<string, object>()
                            {
                                { "targetId", fieldHeroEntity.entityData.id }
                            };
                            BuffBase.Create(buffId, fieldHeroEntity, buffParam);
                        }
                    }
                }
                FindHeroEntityPool.Release(fieldHeroEntities);
            }
            else if (condition == "肉鸽英雄ID")
            {
                // A missing rogue config means there is nothing to apply.
                RogueInfo rogueInfo = battleRogueCtrl.GetRogueConfig(rogueId);
                if(rogueInfo == null)
                {
                    return;
                }
                if(rogueInfo.hero_id != 0)
                {
                    var fieldHeroEntities = FindHeroEntityPool.Get();
                    // This variant of the hero query passes 0 and true, as do the other rogue and
                    // dicHero-based branches below.
                    battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities,0,true);
                    foreach(var fieldHeroEntity in fieldHeroEntities)
                    {
                        bool isExist = true;
                        if(dicHeroStar != null)
                        {
                            // The star filter uses the same rule as in OnEvent: the step must be a
                            // key mapped to true.
                            isExist = dicHeroStar.TryGetValue(fieldHeroEntity.entityData.step, out bool isContains) && isContains;
                        }
                        if (fieldHeroEntity.entityData.baseId == rogueInfo.hero_id  && isExist)
                        {
                            foreach (int buffId in this.buffIds)
                            {
                                Dictionary<string, object> buffParam = new Dictionary<string, object>()
                                    {
                                        { "targetId", fieldHeroEntity.entityData.id }
                                    };
                                BuffBase.Create(buffId, fieldHeroEntity, buffParam);
                            }
                        }
                    }
                    FindHeroEntityPool.Release(fieldHeroEntities);
                }else if(rogueInfo.tag == 6)
                {
                    int careerType = 0;
                    foreach (var preconditionDic in rogueInfo.precondition)
                    {
                        string name = ConfigUtils.GetParamString(preconditionDic, "条件");
                        if (name == "存在派系英雄")
                        {
                            string careerName = ConfigUtils.GetParamString(preconditionDic, "派系", "");
                            careerType = HeroEnum.ConfigCareerName[careerName];
                            break;
                        }
                    }
                    if (careerType != 0)
                    {
                        var fieldHeroEntities = FindHeroEntityPool.Get();
                        battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities,0,true);

                        foreach (var targetEntity in fieldHeroEntities)
                        {
                            if (targetEntity.GetConfigData().career == careerType)
                            {
                                foreach (int v in this.buffIds)
                                {
                                    BuffBase.Create(v, targetEntity, new Dictionary<string, object>()
                                    {
                                        { "targetId", targetEntity.entityData.id }
                                    });

                                }
                            }
                        }
                        FindHeroEntityPool.Release(fieldHeroEntities);
                    }
                }
            }
            else if (condition == "英雄召唤物")
            {
                // Buffs summons whose base id is in dicHero and that FindEntityUtils reports as
                // selectable for attack.
                var fieldMonstersEntities = FindNpcEntityPool.Get();
                battleEntityProxy.GetSummonUnitListByGroupIndex(groupIndex, fieldMonstersEntities);
                foreach (BattleNpcEntity entity in fieldMonstersEntities)
                {
                    if (dicHero.Contains(entity.entityData.baseId) &&
                        FindEntityUtils.IsCanSelect(entity, FindEntityDefine.OperateType.atk))
                    {
                        foreach (int v in buffIds)
                        {
                            BuffBase.Create(v, entity, new Dictionary<string, object>()
                            {
                                { "targetId", entity.entityData.id }
                            });
                        }
                    }
                }
                FindNpcEntityPool.Release(fieldMonstersEntities);
            }
            else if (condition == "英雄派遣物")
            {
                var fieldMonstersEntities = FindNpcEntityPool.Get();
                battleEntityProxy.GetHeroSummonListByGroupIndex(groupIndex, fieldMonstersEntities);
                foreach (var entity in fieldMonstersEntities)
                {
                    // King summons are skipped only when isRealHeroSummon is set; every other hero
                    // summon is buffed.
                    bool isMatch = false;
                    if (isRealHeroSummon)
                    {
                        if (IsKingSummon.ContainsKey(entity.entityData.baseId))
                        {
                            isMatch = true;
                        }
                    }
                    if (!isMatch)
                    {
                        foreach (int v in buffIds)
                        {
                            BuffBase.Create(v, entity, new Dictionary<string, object>()
                            {
                                { "targetId", entity.entityData.id }
                            });
                        }
                    }
                }
                FindNpcEntityPool.Release(fieldMonstersEntities);
            }
            else if (ExistsParams("英雄ID"))
            {
                // Reached only when 条件 matched none of the branches above, so 英雄ID takes
                // precedence over the 伤害类型英雄 and 英雄职业 branches that follow.
                int heroId = GetInt("英雄ID", 0);
                
                var fieldHeroEntities = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities, 0, true);
                foreach (var targetEntity in fieldHeroEntities)
                {
                    bool isExist = true;
                    if (dicHeroStar != null)
                    {
                        isExist = dicHeroStar.TryGetValue(targetEntity.entityData.step, out bool isContains) && isContains;
                    }
                    //条件 只添加内部狗
                    if (targetEntity.GetEntityData().isNBDog && nbDogStar != 0)
                    {
                        isExist = true;
                    }

                    // A local that shadows the field of the same name. It carries the venom total
                    // into the buff parameters.
                    int? fixValueNum = default;
                    // Venom replaces the earlier verdict, including the star and isNBDog results.
                    // The hero qualifies only while the venom total is positive, and that total
                    // becomes fixValue.
                    if (isVenom)
                    {
                        int venomNum = battleDataProxy.GetVenomOverNum(groupIndex);
                        isExist = venomNum > 0;
                        fixValueNum = venomNum;
                    }
                    // Virtual and red-Godzilla requirements can only narrow a positive result.
                    if (isVirtualHero && isExist)
                    {
                        isExist = targetEntity.entityData.isVirtualHero;
                    }
                    if (isNeedRedGodzilla && isExist)
                    {
                        isExist = targetEntity.GetEntityData().isRedGodzilla;
                    }
                    if (targetEntity.entityData.baseId == heroId && isExist)
                    {
                        foreach (int buffId in this.buffIds)
                        {
                            Dictionary<string, object> buffParam = new Dictionary<string, object>()
                                    {
                                        { "targetId", targetEntity.entityData.id }
                                    };

                            if (fixValueNum.HasValue)
                            {
                                buffParam["fixValue"] = fixValueNum;
                            }
                            
                            BuffBase.Create(buffId, targetEntity, buffParam);
                        }
                    }
                }
                FindHeroEntityPool.Release(fieldHeroEntities);
            }
            else if (condition == "伤害类型英雄")
            {
                var fieldHeroEntities = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities, 0, true);
                foreach (var targetEntity in fieldHeroEntities)
                {
                    if (dicHero.Contains(targetEntity.entityData.baseId))
                    {
                        foreach (int v in this.buffIds)
                        {
                            BuffBase.Create(v, targetEntity, new Dictionary<string, object>()
                            {
                                { "targetId", targetEntity.entityData.id }
                            });
                        }
                    }
                }
                FindHeroEntityPool.Release(fieldHeroEntities);
            }
            else if (condition == "英雄职业")
            {
                var fieldHeroEntities = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities,0,true);
                foreach (var targetEntity in fieldHeroEntities)
                {
                    if (dicHero.Contains(targetEntity.entityData.baseId))
                    {
                        foreach (int v in this.buffIds)
                        {
                            BuffBase.Create(v, targetEntity, new Dictionary<string, object>()
                            {
                                {"targetId",targetEntity.entityData.id }
                            });
                        }
                    }
                }
                FindHeroEntityPool.Release(fieldHeroEntities);
            }else if(condition == "皮肤剑圣击杀")
            {
                // Before the first counted kill, triggerNum is 0 and nothing is applied.
                // Afterwards the hero with heroBaseId gets the buffs with the current count as
                // addNum.
                if(triggerNum > 0)
                {
                    var fieldHeroEntities = FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                    foreach(var fieldHeroEntity in fieldHeroEntities)
                    {
                        if(fieldHeroEntity.entityData.baseId == heroBaseId)
                        {
                            foreach(var bulliId in buffIds)
                            {
                                BuffBase.Create(bulliId, fieldHeroEntity, new Dictionary<string, object>()
                            {
                                { "targetId", fieldHeroEntity.entityData.id },
                                { "addNum",triggerNum },
                            });
                            }
                        }
                    }
                    FindHeroEntityPool.Release(fieldHeroEntities);
                }
            }
        }

        /// <summary>
        /// NPC创建
        /// </summary>
        private long OnCreateUnit(BattleEventCallParam _param, int eventType)
        {
            // Every create_unit reaching here passed the filter set up in OnAwake: base id,
            // hero-summon type, or crystal id set.
            if (!running)
            {
                return 0;
            }
            BattleEventCreateUnitCallParam param = _param as BattleEventCreateUnitCallParam;

            //召唤上阵神像时
            if(condition == "星级统计修正数值")
            {
                if (smallBaseId == param.baseId)
                {//召唤单位为小水晶
                    curSmallSummonNum++;
                }else
                {
                    curSummonNum++;
                }
                CalceStarCountBuffEvent();
                return 0;
            }
            // create_unit is broadcast to every group, so the other side's summons are skipped.
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }

            int entityId = param.id;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(entityId);
            // With 分身不吃, hero-summon monsters are buffed only when cloneMultValue is -1.
            if(isNotCloneEntity)
            {
                if(entity.IsHeroSummonMonster())
                {
                    if((entity.entityData as MonsterEntityData).cloneMultValue != -1)
                    {
                        return 0;
                    }
                }
            }

            if (isRealHeroSummon && BattleDefine.IsKingSummon.ContainsKey(param.baseId))
            {
                return 0;
            }

            // A summon gets buffAddNum copies of each buff, or one copy when it is 0. Returning 1
            // after AddExecNum marks the call as handled.
            var buffAddTimes = 1;
            if(buffAddNum != 0)
            {
                buffAddTimes = buffAddNum;
            }
            foreach (int buffId in this.buffIds)
            {
                for(var index = 1; index <= buffAddTimes; index++)
                {
                    BuffBase.Create(buffId, entity, new Dictionary<string, object>()
                    {
                        { "targetId", entity.entityData.id }
                    });
                }
            }
            AddExecNum();
            return 1;
        }

        /// <summary>
        /// 皮肤剑圣击杀
        /// </summary>
        private long OnChangeKillNumEvent(BattleEventCallParam _param, int eventType)
        {
            // Stops once 最大次数 kills have been counted. Each accepted kill raises triggerNum and
            // reapplies the buffs with addNum equal to the new count.
            if (triggerNum >= triggerMaxNum)
            {
                return 0;
            }

            triggerNum += 1;

            var fieldHeroEntities = FindHeroEntityPool.Get();
            // Only heroes with heroBaseId receive the stack. Other heroes on the field are
            // ignored.
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities, 0,true);
            foreach (var fieldHeroEntity in fieldHeroEntities)
            {
                if(fieldHeroEntity.entityData.baseId == heroBaseId)
                {
                    foreach(var bulliId in buffIds)
                    {
                        BuffBase.Create(bulliId, fieldHeroEntity, new Dictionary<string, object>()
            {
                                { "targetId", fieldHeroEntity.entityData.id },
                                {"addNum",triggerNum },
            });
                    }
                }

            }
            AddExecNum();
            FindHeroEntityPool.Release(fieldHeroEntities);
            return 1;
        }

        /// <summary>
        /// 主动技能暴击
        /// </summary>
        private long OnSkillCritEvent(BattleEventCallParam _param, int eventType)
        {
            // Two limits apply: the overall 最大次数 cap and, when onceTriggerMax is set, a
            // per-release-frame cap.
            if (triggerNum >= triggerMaxNum)
            {
                return 0;
            }

            BattleEventSkillCritCallParam param = _param as BattleEventSkillCritCallParam;

            // Crits without a release frame (0) are ignored while the per-frame limit is active.
            // Example: with 每次攻击最大次数 2, a third crit from the same frame returns 0 without
            // touching triggerNum.
            if (onceTriggerMax != 0)
            {
                if (param.relFrame == 0)
                {
                    return 0;
                }
                int relFrame = param.relFrame;
                dicRelFrameCount.TryGetValue(relFrame, out int count);
                PrintUtils.LogColorFormat("relFrame {0} count {1}", relFrame,count);
                if (count >= onceTriggerMax)
                {
                    return 0;
                }
                dicRelFrameCount[relFrame] = count + 1;
            }

            triggerNum += 1;

            

            // Every field hero of the group gets each buff with fixValue and the updated count as
            // addNum.
            var fieldHeroEntities = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
            foreach (var fieldHeroEntity in fieldHeroEntities)
            {
                foreach (int v in this.buffIds)
                {
                    BuffBase.Create(v, fieldHeroEntity, new Dictionary<string, object>()
                    {
                        { "fixValue", fixValueNum },
                        { "addNum",triggerNum }
                    });
                }
            }

            // With 城墙属性, every career wall also gets the stack, carrying strategyAttrFixRate.
            if (ExistsParams("城墙属性"))
            {
                List<BattleCareerStrategyEntity> strategyEntities = battleLiveHeroDataCtrl.GetAllCareerStrategy(groupIndex);
                foreach (var strategy in strategyEntities)
                {
                    foreach (int buffId in this.buffIds)
                    {
                        BuffBase.Create(buffId, strategy, new Dictionary<string, object>()
                        {
                            { "fixValue", fixValueNum },
                            { "addNum",triggerNum },
                            { "strategyAttrFixRate", strategyAttrFixRate },
                        });
                    }
                }
            }

            AddExecNum();
            FindHeroEntityPool.Release(fieldHeroEntities);

            return 1;
        }

        /// <summary>
        /// Triggered by rel_skill for the skill ids gathered in OnAwake. The caster must belong to
        /// this group, and then every field hero outside ignoreCareer gets each buff once.
        /// </summary>
        private long OnRelSkillEvent(BattleEventCallParam _param, int eventType)
        {
            int entityId = (_param as BattleEventRelSkillCallParam).relId;
            // With 限制条件 set, only a cast by the tracked highest-star hero applies the buffs.
            // Without it, any listened cast applies them.
            if (!isLimitMaxStar || entityId == maxStarEntityId)
            {
                var targetEntity = battleEntityProxy.GetEntity(entityId);
                if(targetEntity != null)
                {
                    if(targetEntity.entityData.groupIndex == groupIndex)
                    {
                        var fieldHeroEntities = FindHeroEntityPool.Get();
                        battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                        foreach(var fieldHero in fieldHeroEntities)
                        {
                            if(ignoreCareer == 0 || fieldHero.GetConfigData().career != ignoreCareer)
                            {
                                foreach (int v in this.buffIds)
                                {
                                    BuffBase.Create(v, fieldHero);
                                }
                            }
                            
                        }
                        FindHeroEntityPool.Release(fieldHeroEntities);
                        AddExecNum();
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// Keeps maxStar and maxStarEntityId pointing at the highest-step hero of the configured
        /// career. A nonzero group index other than this event's group returns 0, while group index
        /// 0 is processed.
        /// </summary>
        private long HandleGroupIndexMaxStar(BattleEventCallParam _param, int eventType)
        {
            BattleEventChangeHeroStepCallParam param = _param as BattleEventChangeHeroStepCallParam;
            BattleHeroEntity newHeroEntity = battleEntityProxy.GetEntity(param.heroUnionId) as BattleHeroEntity;
            int groupIndex = param.groupIndex;
            if (groupIndex != 0 && groupIndex != this.groupIndex)
            {
                return 0;
            }

            //说明是本方阵容发生了变化
            int newHeroStep = param.newStep;
            int oldStep = maxStar;
            int entityId = maxStarEntityId;
            bool isSameGroup = true;

            // When career is set, only an upgrade of a hero of that career can replace the tracked
            // hero.
            if(career != 0)
            {
                isSameGroup = isSameGroup && newHeroEntity.GetConfigData().career == career;
            }

            // A strictly higher step takes over at once. Equal steps keep the earlier hero.
            if (newHeroStep > oldStep && isSameGroup)
            {
                maxStar = newHeroStep;
                maxStarEntityId = param.heroUnionId;
                return 0;
            }
            else
            {
                // Otherwise the field is rescanned only if the tracked hero is no longer valid per
                // IsVaildHero. The first valid hero with the highest step wins, and nothing
                // changes if none qualifies.
                if (entityId != 0 && !battleChessProxy.IsVaildHero(entityId))
                {
                    //之前上场的英雄不在场或者就是自己的情况下
                    var fieldHeroEntities = FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex(this.groupIndex, fieldHeroEntities);

                    oldStep = 0;
                    entityId = 0;
                    foreach (var heroEntity in fieldHeroEntities)
                    {
                        bool isCareerEqual = true;
                        if (career != 0)
                        {
                            isCareerEqual = isCareerEqual && heroEntity.GetConfigData().career == career;
                        }
                        if (battleChessProxy.IsVaildHero(heroEntity.entityData.id) && isCareerEqual)
                        {
                            if (oldStep < heroEntity.entityData.step)
                            {
                                oldStep = heroEntity.entityData.step;
                                entityId = heroEntity.entityData.id;
                            }
                        }
                    }
                    FindHeroEntityPool.Release(fieldHeroEntities);

                    if (entityId > 0)
                    {
                        maxStar = oldStep;
                        maxStarEntityId = entityId;
                    }
                }
            }

            return 1;
        }

        /// <summary>
        /// 城墙被攻击
        /// </summary>
        private long OnEntityBeAtk(BattleEventCallParam _param, int eventType)
        {
            // Each hit adds every buff once to all field heroes, with no count or cap. Both be_atk
            // subscriptions from OnAwake end here.
            var fieldHeroEntities = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
            foreach (var fieldHeroEntity in fieldHeroEntities)
            {
                foreach (int v in this.buffIds)
                {
                    BuffBase.Create(v, fieldHeroEntity);
                }
            }
            FindHeroEntityPool.Release(fieldHeroEntities);

            AddExecNum();

            return 1;
        }

        /// <summary>
        /// 主动技能完成
        /// </summary>
        private long OnRelSkillCompleteEvent(BattleEventCallParam _param, int eventType)
        {
            // Same stacking as OnSkillCritEvent but without the per-frame limit. 最大次数 caps how
            // many completions add a stack.
            if(triggerNum >= triggerMaxNum)
            {
                return 0;
            }

            triggerNum += 1;

            var fieldHeroEntities = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
            foreach (var fieldHeroEntity in fieldHeroEntities)
            {
                foreach (int v in this.buffIds)
                {
                    BuffBase.Create(v, fieldHeroEntity, new Dictionary<string, object>()
                    {
                        { "fixValue", fixValueNum },
                        { "addNum",triggerNum }
                    });
                }
            }

            if (ExistsParams("城墙属性"))
            {
                List<BattleCareerStrategyEntity> strategyEntities = battleLiveHeroDataCtrl.GetAllCareerStrategy(groupIndex);
                foreach (var strategy in strategyEntities)
                {
                    foreach (int buffId in this.buffIds)
                    {
                        BuffBase.Create(buffId, strategy, new Dictionary<string, object>()
                        {
                            { "fixValue", fixValueNum },
                            { "addNum",triggerNum },
                            { "strategyAttrFixRate", strategyAttrFixRate },
                        });
                    }
                }
            }

            AddExecNum();
            FindHeroEntityPool.Release(fieldHeroEntities);

            return 1;
        }

        /// <summary>
        /// Handles place_hero. It first decides whether the placed hero qualifies for 条件, then
        /// applies the 补齐龙魂 adjustments and the star, venom, virtual and red-Godzilla filters, and
        /// finally grants either the merge-count buffs or buffAddNum copies. It returns 0 unless a
        /// branch returns early.
        /// </summary>
        public long OnEvent(BattleEventCallParam _param, int eventType)
        {
            if (!running)
            {
                return 0;
            }

            BattleEventPlaceHeroCallParam param = _param as BattleEventPlaceHeroCallParam;
            int entityId = param.id;

            BattleHeroEntity heroEntity = battleEntityProxy.GetEntity(entityId) as BattleHeroEntity;

            // A local list read from BUFFID, shadowing the field, so a 替换BUFFID swap does not
            // reach placements.
            List<int> buffIds = this.GetIntList("BUFFID");

            bool isExist = false;
            // 合成 succeeds when 概率 is at least the roll from 1 to 100, so 概率 100 or more always
            // passes.
            if (condition == "合成" && param.drawSource == HeroSource.RandomMerge)
            {
                long random = BattleHelper.Random(1, 100);
                int probability = GetInt("概率", 0);
                isExist = probability >= random;
            }
            else if(condition == "参与合成" && param.drawSource == HeroSource.RandomMerge)
            {
                // Qualifies when the base id merged away matches 参与英雄. A null oldBaseId never
                // matches.
                int? oldBaseId = param.oldBaseId;
                int heroId = GetInt("参与英雄", 0);
                isExist = oldBaseId == heroId;
            }
            else if (condition == "无条件")
            {
                isExist = true;
            }
            else if (condition == "双方无条件")
            {
                isExist = true;
            }
            else if (condition == "星级小于等于")
            {
                int step = GetInt("数值", 0);
                isExist = heroEntity.GetEntityData().step <= step;
            }
            else if (condition == "星级大于等于")
            {
                int step = GetInt("数值", 0);
                isExist = heroEntity.GetEntityData().step >= step;
            }
            else if (condition == "特定英雄")
            {
                // baseId comes from HandleFieldHero's 特定英雄 branch, which runs before running is
                // first set.
                isExist = heroEntity.GetEntityData().baseId == baseId;
            }
            else if (condition == "属性")
            {
                HeroDmgType type = HeroDmgNameToType[GetString("属性")];
                isExist = heroEntity.GetConfigData().main_attr_type == (int)type;
            }
            else if (condition == "存在星级")
            {
                // Same all-or-nothing test as HandleFieldHero, but here only the placed hero is
                // then buffed.
                int step = GetInt("星数", 0);

                var fieldHeroEntities = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                foreach (var fieldHeroEntity in fieldHeroEntities)
                {
                    if (fieldHeroEntity.GetEntityData().step >= step)
                    {
                        isExist = true;
                        break;
                    }
                }
                FindHeroEntityPool.Release(fieldHeroEntities);
            }
            else if(condition == "每次升星" && param.drawSource != HeroSource.Clone)
            {
                // A placement that reaches exactly 星数 counts as an upgrade. It raises buffAddNum
                // and gives every other field hero one more copy. The placed hero then gets
                // buffAddNum copies below, e.g. 2 after two upgrades.
                int step = GetInt("星数", 0);
                if (heroEntity.GetEntityData().step == step)
                {
                    buffAddNum++;
                    HandleFieldHero(heroEntity.entityData.id);
                }
                if (buffAddNum > 0)
                {
                    isExist = true;
                }
                if (isCountRogueEarning)
                {
                    int tempCount = GetInt("显示数值", 0);
                    EventBase.battleRogueCtrl.UpdateRogueEventEarning(rogueId, new Dictionary<string, object>()
                    {
                        { "countValue",tempCount * buffAddNum },
                    });
                }
            }
            else if (condition == "动态合成")
            {
                // Example: 频率 3 and 数值 2 give countNum 6. At mergerCount 3 the quotient is 1, so
                // the other field heroes are buffed and overNum becomes 1. At 6 it is 2, and
                // counting stops.
                int perAddMergeNum = GetInt("频率", 1);
                int countNum = perAddMergeNum * GetInt("数值", 0);
                if (param.drawSource == HeroSource.RandomMerge || param.drawSource == HeroSource.Produce)
                {
                    //动态吞噬
                    if (mergerCount < countNum)
                    {
                        mergerCount++;
                        int addNum = perAddMergeNum;
                        int addMergeNum = IntMath.Divide(mergerCount, addNum);
                        if (overNum != addMergeNum)
                        {
                            var fieldHeroEntities = FindHeroEntityPool.Get();
                            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                            foreach (var fieldHeroEntity in fieldHeroEntities)
                            {
                                if (fieldHeroEntity.entityData.id != heroEntity.entityData.id)
                                {
                                    foreach (int v in buffIds)
                                    {
                                        BuffBase.Create(v, fieldHeroEntity, new Dictionary<string, object>()
                                        {
                                            { "targetId", heroEntity.entityData.id }
                                        });
                                    }
                                }
                            }
                            overNum = addMergeNum;

                            FindHeroEntityPool.Release(fieldHeroEntities);
                        }
                        if (isCountRogueEarning)
                        {
                            EventBase.battleRogueCtrl.UpdateRogueEventEarning(rogueId, new Dictionary<string, object>()
                            {
                                { "value",1},
                            });
                        }
                    }
                }

                // The placed hero gets one buff per completed step so far, overNum times, and
                // only once at least one full step (overNum > 0) has been reached.
                if (overNum > 0)
                {
                    foreach (int v in buffIds)
                    {
                        for (int i = 1; i <= overNum; i++)
                        {
                            BuffBase.Create(v, heroEntity, new Dictionary<string, object>(){
                                { "targetId" , heroEntity.entityData.id}
                            });
                        }
                    }
                }

                return 1;
            }
            else if (condition == "主动技能攻击" || condition == "技能暴击攻击" || condition == "皮肤剑圣击杀" || condition == "皮肤风法击杀")
            {
                if(heroBaseId != 0 && heroBaseId != heroEntity.entityData.baseId)
                {
                    return 0;
                }

                if(triggerNum > 0)
                {
                    foreach (int v in this.buffIds)
                    {
                        BuffBase.Create(v, heroEntity, new Dictionary<string, object>()
                        {
                            { "fixValue", fixValueNum },
                            { "addNum",triggerNum }
                        });
                    }
                    AddExecNum();
                }

                return 1;
            }
            else if(condition == "星级统计修正数值")
            {
                // A placement changes the star total, so the summed value is recomputed and
                // reapplied to every field hero.
                CalceStarCountBuffEvent();
                return 1;
            }
            else
            {
                // Fallback for conditions not named above, such as 英雄职业, 伤害类型英雄, 肉鸽英雄ID or
                // id-based ones: the placed hero must be in dicHero.
                if (dicHero.Contains(heroEntity.entityData.baseId))
                {
                    isExist = true;
                }
            }


            if (isExist)
            {
                #region 条件添加英雄龙,摸3层
                if (ExistsParams("补齐龙魂"))
                {
                    bool isAdd = false;
                    // isAdd starts false and only 召唤上阵 with a Draw, Event or RoleChange source can
                    // make it true. 添加概率 and 最大层数 can only narrow it.
                    if (ExistsParams("召唤上阵"))
                    {
                        isAdd = param.drawSource == HeroSource.Draw || param.drawSource == HeroSource.Event || param.drawSource == HeroSource.RoleChange;
                    }

                    if (ExistsParams("添加概率"))
                    {
                        isAdd = isAdd && BattleHelper.ProbPctValue(GetInt("添加概率", 0));
                    }
                    if (ExistsParams("最大层数"))
                    {
                        isAdd = isAdd && curAdd < canAddMax;

                        if (isAdd)
                        {
                            curAdd += 1;
                        }
                    }

                    #region 铭文忘情层数修正
                    // buffAddNum is rebuilt on each qualifying placement: pending 忘情 layers, which
                    // are consumed, plus this addition. Example: 2 pending layers and a third
                    // addition under 前N次层数 3 with 数值N 3 give 5 copies.
                    buffAddNum = 0;
                    var forgetDragon = battlePvpProxy.GetForgetDragon(groupIndex);
                    if (forgetDragon > 0)
                    {
                        buffAddNum += forgetDragon;
                        battlePvpProxy.ClearForgetDragon(groupIndex);
                    }
                    #endregion

                    if (isAdd)
                    {
                        int addNum = 1;
                        if (ExistsParams("前N次层数") && curAdd <= GetInt("数值N", 0))
                        {
                            addNum = GetInt("前N次层数", 0);
                        }

                        buffAddNum += addNum;
                    }

                    
                    // With 补齐龙魂, a placement yielding no layers is dropped even if the condition
                    // matched.
                    isExist = buffAddNum > 0;
                }

                #endregion
            }

            bool isStarExist = true;
            if (dicHeroStar != null)
            {
                isStarExist = dicHeroStar.TryGetValue(heroEntity.entityData.step, out bool isContains) && isContains;
            }
           
            //条件 只添加内部狗
            if (heroEntity.GetEntityData().isNBDog && nbDogStar != 0)
            {
                isStarExist = true;
            }

            // The venom total is read for every placement. 毒液 needs it above 0, and 毒液吞噬层数 needs
            // it at or above that count.
            bool venomCondition = true;
            int venomNum = battleDataProxy.GetVenomOverNum(groupIndex);
            if(isVenom)
            {
                venomCondition = venomNum > 0;
            }else if(venomDevourNum != 0)
            {
                venomCondition = venomNum >= venomDevourNum;
            }

            // Virtual-source placements are rejected unless the event targets virtual heroes, in
            // which case the hero itself must be virtual.
            bool extraCondition = param.drawSource != HeroSource.Virtual;
            if (isVirtualHero)
            {
                extraCondition = heroEntity.entityData.isVirtualHero;
            }

            bool isMeetNeed = true;
            if(isNeedRedGodzilla)
            {
                isMeetNeed = heroEntity.GetEntityData().isRedGodzilla;
            }

            if (isExist && isStarExist && venomCondition && extraCondition && isMeetNeed)
            {
                if (condition == "合成层数")
                {
                    // 合成层数 uses BUFFIDS rows of [min, max, buffId]. The first row whose inclusive
                    // range holds the merge count gives one buff, then BUFFID1 is added once per
                    // merge. Example: count 4 with rows [1,3,a] and [4,6,b] gives b once and
                    // BUFFID1 four times.
                    int count = battlePvpProxy.GetMergeCount(groupIndex, GetInt("英雄ID", 0));
                    //配置范围内Buff
                    var aryBuffRange = GetInt2DList("BUFFIDS");
                    
                    if (aryBuffRange != null)
                    {
                        foreach (var aryBuff in aryBuffRange)
                        {
                            if (count >= aryBuff[0] && count <= aryBuff[1])
                            {
                                BuffBase.Create(aryBuff[2], heroEntity);
                                break;
                            }
                        }
                    }

                    //每次合成增加
                    for (int i = 1; i <= count; i++)
                    {
                        BuffBase.Create(GetInt("BUFFID1", 0), heroEntity);
                    }
                }
                else
                {
                    int buffAddTimes = 1;
                    if (buffAddNum != 0)
                    {
                        buffAddTimes = buffAddNum;
                    }

                    // fixValue from the raw parameters is passed only when the key exists. 毒液
                    // overrides it with the current venom total.
                    int? fixValueNum = null;
                    if (ConfigUtils.ExistsParam(this.param, "fixValue"))
                    {
                        fixValueNum = ConfigUtils.GetParamInt(this.param, "fixValue");
                    }

                    if (isVenom)
                    {
                        fixValueNum = venomNum;
                    }

                    foreach (int v in buffIds)
                    {
                        for (int i = 1; i <= buffAddTimes; i++)
                        {
                            Dictionary<string, object> buffParam = new Dictionary<string, object>()
                                    {
                                        { "targetId", heroEntity.entityData.id }
                                    };
                            if (fixValueNum.HasValue)
                            {
                                buffParam["fixValue"] = fixValueNum;
                            }

                            BuffBase.Create(v, heroEntity, buffParam);
                        }
                    }
                }
                AddExecNum();
            }

            return 0;
        }

        protected override OptResult OnExecute()
        {
            // 不执行 makes execution report False.
            if (ExistsParams("不执行"))
            {
                return OptResult.False;
            }

            // Without wave keys, the first execution buffs the current field, unless setup already
            // did, and turns on placement handling.
            if(!isGate)
            {
                //第一次加成 满足品质条件，就开始执行 这里判断是为了执行上面初始化的内容
                if (!running)
                {
                    HandleFieldHero();
                }
                running = true;
            }

            return OptResult.True;
        }

        /// <summary>
        /// 波数事件
        /// </summary>
        /// <param name="_param"></param>
        /// <param name="eventType"></param>
        /// <returns></returns>
        private long OnGateStartEvent(BattleEventCallParam _param, int eventType)
        {
            // Each wave key is checked on every gate_start. 合作波数 and 主线波数后 start the event at the
            // first gate at or past their threshold.
            BattleEventGateStartCallParam param = _param as BattleEventGateStartCallParam;
            int waveHz = GetInt("合作波数", 0);
            int everyWave = GetInt("每波数", 0);
            int beforeGateNum = GetInt("主线波数前", 0);
            int afterGateNum = GetInt("主线波数后", 0);
            int assistHz = GetInt("秘境波数", 0);

            if (ExistsParams("合作波数"))
            {
                if (param.gateId >= waveHz && !running)
                {
                    HandleFieldHero();
                    running = true;
                }
            }

            if (ExistsParams("主线波数后"))
            {
                if (param.gateId >= afterGateNum && !running)
                {
                    HandleFieldHero();
                    running = true;
                }
            }

            if (ExistsParams("每波数"))
            {
                // Applies the current copies and then doubles the count. Starting from 1, the
                // first wave applies 1 copy and leaves 2, the next applies 2 and leaves 4. Only
                // the 无条件 branch of HandleFieldHero uses these copies.
                int nowBuffAddNum = buffAddNum;
                buffAddNum = nowBuffAddNum * 2 - nowBuffAddNum;
                HandleFieldHero();
                buffAddNum = nowBuffAddNum * 2;
                
                if (isCountRogueEarning)
                {
                    int tempCount = GetInt("显示数值", 0);
                    EventBase.battleRogueCtrl.UpdateRogueEventEarning(rogueId,new Dictionary<string, object>()
                    {
                        { "countValue",tempCount * buffAddNum },
                    });
                }
            }

            #region 主线波数
            if (ExistsParams("主线波数前"))
            {
                // Inside the limit, the event keeps running. Past it, the listed buffs are removed
                // from every field hero and placement handling stops.
                if (param.gateId <= beforeGateNum)
                {
                    if (!running)
                    {
                        HandleFieldHero();
                    }
                    running = true;
                }
                else
                {
                    var fieldHeroEntities = FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                    foreach (var fieldHeroEntity in fieldHeroEntities)
                    {
                        foreach (int v in buffIds)
                        {
                            BuffBase buffBase = fieldHeroEntity.GetBuffById(v);
                            if (buffBase != null)
                            {
                                buffBase.SetRemove(true);
                            }
                        }
                    }
                    running = false;

                    FindHeroEntityPool.Release(fieldHeroEntities);
                }
            }
            #endregion

            // Once past replaceGate, the buff list switches to 替换BUFFID and current field heroes
            // receive the new list. Resetting replaceGate keeps this from repeating.
            if (replaceGate != 0 && param.gateId > replaceGate)
            {
                buffIds = this.GetIntList("替换BUFFID");
                HandleFieldHero();
                replaceGate = 0;
            }
            return 1;
        }

        /// <summary>
        /// 击杀怪物统计
        /// </summary>
        private long OnKillEvent(BattleEventCallParam _param, int eventType)
        {
            // Every killCountLimit kills extend the duration by oneAddTime. Example: limit 5, 1000
            // per step, max 3000: kill 5 adds 1000, kill 10 adds 2000, kill 15 reaches 3000, and
            // later kills are ignored.
            if (killCountLimit != 0 && curAddTime < addTimeMax)
            {
                killNum++;
                if (killNum >= killCountLimit)
                {
                    killNum -= killCountLimit;

                    curAddTime += oneAddTime;
                    ChangeLastTime(oneAddTime);
                }
            }
            return 1;
        }

        protected override void OnDestroy()
        {
            // With 移除重置, destroying the event strips the current buff list from every field hero
            // of the group.
            if (ExistsParams("移除重置"))
            {
                var fieldHeroEntities = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                foreach (var fieldHeroEntity in fieldHeroEntities)
                {
                    foreach (int v in buffIds)
                    {
                        BuffBase buffBase = fieldHeroEntity.GetBuffById(v);
                        if (buffBase != null)
                        {
                            buffBase.SetRemove(true);
                        }
                    }
                }

                FindHeroEntityPool.Release(fieldHeroEntities);
            }
        }

        /// <summary>
        /// Keeps the career buffs in line with the field. When at least 个数 heroes of the career are
        /// present, each gets any buff it lacks, so buffs never stack. Below that, they are
        /// removed. A non-null change for a hero of another career is ignored.
        /// </summary>
        private long OnHeroChangeEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventHeroChangeCallParam param = _param as BattleEventHeroChangeCallParam;
            if (condition == "场上英雄职业个数")
            {
                var careerType = HeroEnum.ConfigCareerName[GetString("职业")];
                if (param != null)
                {
                    if (DT.HeroData.data_get_base[param.baseId].career != careerType)
                    {
                        return 0;
                    }
                }

                var fieldHeroEntities = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);

                var fieldHeroEntitiesMatch = FindHeroEntityPool.Get();
                foreach (var fieldHeroEntity in fieldHeroEntities)
                {
                    if (fieldHeroEntity.GetConfigData().career == careerType)
                    {
                        fieldHeroEntitiesMatch.Add(fieldHeroEntity);
                    }
                }

                // Example: 个数 3 with two matching heroes removes the buffs. A third arrival adds
                // them to all three.
                if (fieldHeroEntitiesMatch.Count >= GetInt("个数", 0))
                {
                    foreach (var fieldHeroEntity in fieldHeroEntitiesMatch)
                    {
                        foreach (int v in buffIds)
                        {
                            var buff = fieldHeroEntity.GetBuffById(v);
                            if (buff == null)
                            {
                                BuffBase.Create(v, fieldHeroEntity);
                            }
                        }
                    }
                }
                else
                {
                    foreach (var fieldHeroEntity in fieldHeroEntitiesMatch)
                    {
                        foreach (int v in buffIds)
                        {
                            BuffBase buffBase = fieldHeroEntity.GetBuffById(v);
                            if (buffBase != null)
                            {
                                buffBase.SetRemove(true);
                            }
                        }
                    }
                }

                FindHeroEntityPool.Release(fieldHeroEntities);
                FindHeroEntityPool.Release(fieldHeroEntitiesMatch);
            }
            return 1;
        }

        /// <summary>
        ///  英雄吞噬英雄触发
        /// </summary>
        private long OnVenomDevour(BattleEventCallParam _param, int eventType)
        {
            BattleEventVenomDevourCallParam param = _param as BattleEventVenomDevourCallParam;
            int? changeValue = param.changeValue;
            // changeValue is a nullable int; a null value is not <= 0 under lifted comparison and
            // so continues.
            if (changeValue <= 0)
            {
                return 1;
            }
            var fieldHeroEntities = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
            foreach (var fieldHeroEntity in fieldHeroEntities)
            {
                // Every devour gives dicHero heroes on the field each buff, with the change amount
                // as fixValue.
                if (dicHero.Contains(fieldHeroEntity.entityData.baseId))
                {
                    foreach (int v in buffIds)
                    {
                        BuffBase.Create(v, fieldHeroEntity, new Dictionary<string, object>()
                        {
                            { "targetId", fieldHeroEntity.entityData.id },
                            { "fixValue", changeValue }
                        });
                    }
                }
            }
            FindHeroEntityPool.Release(fieldHeroEntities);

            return 1;
        }
        
        private long OnVenomDevourCheckNum(BattleEventCallParam _param, int eventType)
        {
            BattleEventVenomDevourCallParam param = _param as BattleEventVenomDevourCallParam;
            int? changeValue = param.changeValue;
            if (changeValue <= 0)
            {
                return 1;
            }
            if(venomDevourFieldHero)
            {
                return 1;
            }
            // Fires once, the first time the venom total reaches 毒液吞噬层数. The flag set below blocks
            // later devours.
            if(battleDataProxy.GetVenomOverNum(groupIndex) < venomDevourNum)
            {//未达吞噬层
                return 1;
            }
            var fieldHeroEntities = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
            foreach (var fieldHeroEntity in fieldHeroEntities)
            {
                if (dicHero.Contains(fieldHeroEntity.entityData.baseId))
                {
                    foreach (int v in buffIds)
                    {
                        BuffBase.Create(v, fieldHeroEntity, new Dictionary<string, object>()
                    {
                        { "targetId", fieldHeroEntity.entityData.id },
                    });
                    }
                }
            }
            venomDevourFieldHero = true;
            FindHeroEntityPool.Release(fieldHeroEntities);

            return 1;
        }

        private long OnSummonDisappear(BattleEventCallParam _param, int eventType)
        {
            BattleEventSummonNormalDisappearCallParam param = _param as BattleEventSummonNormalDisappearCallParam;

            // Every id in the crystal set other than smallBaseId counts as a big crystal.
            if (smallBaseId == param.baseId)
            {//召唤单位为小水晶
                curSmallSummonNum--;
            }
            else
            {
                curSummonNum--;
            }
            CalceStarCountBuffEvent();
            return 1;
        }

        /// <summary>
        /// Sums per-star values over the group's field heroes, adds the crystal-scaled extra
        /// percentage, stores the result as the group's star light percent, and buffs every field
        /// hero with it as fixValue. Steps are 1-based indexes into the tables.
        /// </summary>
        private void CalceStarCountBuffEvent()
        {
            var value = 0;
            var secondValue = 0;
            var fieldHeroEntities = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
            foreach (var entity in fieldHeroEntities)
            {
                var step = entity.entityData.step;
                // Example: aryStarValue [10, 20, 30] with heroes at steps 2 and 3 gives 20 + 30 =
                // 50.
                value += aryStarValue[step - 1];
                if(aryStarValue2 != null)
                {
                    secondValue += aryStarValue2[step - 1];
                }
            }

            // The crystal bonuses are added only when the base 额外提升百分比 is positive. CalPctValue
            // computes the extra from value and the total percentage.
            if(addExtraPercent > 0)
            {
                int extraPercent = addExtraPercent;
                if (magicAddExtraPercent > 0)
                {
                    extraPercent += magicAddExtraPercent * curSummonNum;
                }
                if (smallMagicAddExtraPercent > 0)
                {
                    extraPercent += smallMagicAddExtraPercent * curSmallSummonNum;
                }

                value += BattleHelper.CalPctValue(value, extraPercent);
                if(secondValue > 0)
                {
                    secondValue += BattleHelper.CalPctValue(secondValue, extraPercent);
                }
            }

            // A total of 0 or less sends nothing. The pooled list is cleared and refilled before
            // the buffs are applied, and buffIds2 is used only when the second total is positive.
            if(value > 0)
            {
                battleDataProxy.SetStarLightPercent(this.groupIndex, value);
                fieldHeroEntities.Clear();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroEntities);
                foreach (var entity in fieldHeroEntities)
                {
                    foreach (int v in buffIds)
                    {
                        BuffBase.Create(v, entity, new Dictionary<string, object>()
                        {
                        { "targetId", entity.entityData.id},
                        {
                            "fixValue",value
                        }
                    });
                    }
                    if(secondValue > 0)
                    {
                        foreach(var id in buffIds2)
                        {
                            BuffBase.Create(id, entity, new Dictionary<string, object>()
                        {
                        { "targetId", entity.entityData.id},
                        {
                            "fixValue",secondValue
                        }
                    });
                        }
                    }
                }
            }
            FindHeroEntityPool.Release(fieldHeroEntities);
        }
    }
}
