/*
 * Runs a base-defense strategy that reacts to changes in the base's life, using one of three modes
 * chosen by the "方式" config entry. OnAwake reads the config and derives the life step lifeLimit.
 * It then registers battle-event callbacks and, in single-tower battles, restores counters from
 * battleTowerCtrl.towerInheritData. "每降血护盾" grants a timed shield each time life falls past the
 * next step, "每降血地震波" casts shockwave skills as the life percentage crosses thresholds, and "扣护盾"
 * starts with a fixed shield that absorbs damage until it breaks. OnUpdate advances the shield
 * timer, the shockwave cooldown queue and the delayed second elves skill, and OnDestroy stops any
 * looping sound that ShowLoopSound started.
 */
#region Namespace

using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;

#endregion

namespace Game.Bussiness
{
    /// <summary>
    /// Relies on inherited state such as curCount, curShield, reduceLife, nextTriggerLife and the
    /// elves release counters, which OnAwake initialises before any callback can fire.
    /// </summary>
    public class BaseLifeChangeEvent : EventBase
    {
        /// <summary>
        /// The three mode branches in OnAwake, OnLifeChangeEvent and OnShieldChangeEvent compare
        /// way against fixed config strings; any other value leaves only the damage-reduction and
        /// elves-skill parts active.
        /// </summary>
        private string way;
        private string type;
        private int value;
        private int lifeStep;
        /// <summary>
        /// Caps how many shields the per-drop mode can grant; 0 means no cap, because every check
        /// tests countMax != 0 first.
        /// </summary>
        private int countMax;
        private int effectId;
        /// <summary>
        /// The life step. In the shield modes it is an absolute life amount, but in "每降血地震波" with
        /// "百分比" it is overwritten by the raw config number and compared against a life percentage.
        /// </summary>
        private long lifeLimit;

        // 特效
        private SceneEffect effect;

        // 护盾
        private long shield;

        // 持续时间
        private int shieldTimeMax;
        /// <summary>
        /// Elapsed time of the current timed shield, in the same units as the delta passed to
        /// OnUpdate; compared against shieldTimeMax.
        /// </summary>
        private int shieldTime;
        /// <summary>
        /// True while a timed shield from "每降血护盾" is up; OnUpdate only advances shieldTime while it
        /// is set, and OnShieldChangeEvent only drains curShield through the timed-shield branch
        /// while it is set.
        /// </summary>
        private bool isCalShield;

        // 技能信息
        private int skillId;
        private int skillLev;
        /// <summary>
        /// Role strategy entity that owns the shockwave skills; relSkill being non-null is what
        /// lets CheckReleaseShockWave act at all.
        /// </summary>
        private BattleBaseEntity relEntity;
        private GeometryEntitySkill relSkill;
        /// <summary>
        /// Copied from battleProxy.IsCooperate(); passed to every ChangeStationShield call and used
        /// to also buff the opposite group's summons.
        /// </summary>
        private bool isShieldTogether;
        private bool isSingleTower;

        // 减伤信息
        private int dmgReducePercent;

        // 技能激活事件
        private int activeEventId;

        // 破盾事件
        private int hitShieldEventId;

        // 破盾补充护盾百分比
        private int addShieldPercent;

        // 召唤相关
        private List<int> summonBuffIds;
        /// <summary>
        /// summonShieldPer is the percentage of each granted shield given as addHp to summon buffs;
        /// starMin, oneFixPer and fixPerMax define a bonus of oneFixPer percent per summoned hero
        /// at step starMin or higher, capped at fixPerMax.
        /// </summary>
        private int summonShieldPer;
        private int starMin;
        private int oneFixPer;
        private int fixPerMax;

        // 弹飞
        private int jumpPerMil;
        /// <summary>
        /// jumpPerMil is a per-mille chance to put jumpBuffId on an attacker while curShield is
        /// positive (see OnFixLifeEvent).
        /// </summary>
        private int jumpBuffId;

        /// <summary>
        /// Shockwave skill used when CheckReleaseShockWave is called with isHeroShock; it stays
        /// null unless "召唤英雄释放大招" is configured.
        /// </summary>
        private GeometryEntitySkill heroShockSkill;
        private int checkCareer;
        /// <summary>
        /// Each of addStar3 and addStar4 flips once, so each star level can trigger its reward only
        /// one time per instance.
        /// </summary>
        private bool addStar3;
        private bool addStar4;

        // 精灵技能相关
        private GeometryEntitySkill relElvesSkill;
        private int relElvesSkillId;
        private int elvesSkillId;
        /// <summary>
        /// Countdown for the second elves skill: 0 means idle, a positive value is counting down,
        /// and a negative value means the skill is due on the next update.
        /// </summary>
        private int nextReleaseCoolingTime;
        /// <summary>
        /// Shockwave cooldown. While positive, new releases are queued; a release sets it to 10000,
        /// and the attack-end callback shortens it to 100.
        /// </summary>
        private int shockSkillCoolingTime;
        /// <summary>
        /// Kept equal to aryShockWaveWaitSkills.Count; both are changed together in
        /// CheckReleaseShockWave and OnUpdate.
        /// </summary>
        private int waitWaveListCount;
        private bool delayPlayLoopSound;

        // 循环音效key
        private int soundId;
        private bool isLoop;
        /// <summary>
        /// Handle returned by PlaySkill for the looping sound; StopLoopSound uses it and then
        /// clears it to 0, so a second stop does nothing.
        /// </summary>
        private long player;
        private List<GeometryEntitySkill> aryShockWaveWaitSkills;

        /// <summary>
        ///     事件初始化
        /// </summary>
        public override void OnAwake()
        {
            // 基地ID
            defenseId = ConfigUtils.GetParamInt(param, "defenseId", 0);

            // 获取具体的策略信息
            way = GetString("方式");
            type = GetString("类型");
            // Cooperative battles later pick the alternative effect grid position and share
            // shields with the opposite group.
            var isCo = battleProxy.IsCooperate();
            countMax = GetInt("最大次数");
            curCount = 0;
            // 是否是单塔
            isSingleTower = battleProxy.IsSingleTower();

            // 特效id
            effectId = GetInt("场景特效");
            isShieldTogether = isCo;

            // 添加基础能量监听
            var param1 = new BattleEventParam
            {
                groupIndex = groupIndex,
                callParam = OnLifeChangeEvent
            };
            // Registered in every mode; OnLifeChangeEvent itself ignores ways other than the two
            // per-drop modes.
            AddEvent(BattleDefine.Event.base_life_change, param1);

            // 获取百分比
            reduceLife = 0;
            // Raw config number whose meaning depends on "数值方式": a percentage or per-mille of the
            // group's max life, or an absolute value otherwise.
            var jumpLifePercent = GetInt("数值");

            // 计算百分比
            if (GetString("数值方式") == "百分比")
            {
                var maxLife = battlePvpProxy.GetMaxLife(groupIndex);
                lifeLimit = BattleHelper.CalPctValue(maxLife, jumpLifePercent);
            }
            else if (GetString("数值方式") == "千分比")
            {
                var maxLife = battlePvpProxy.GetMaxLife(groupIndex);
                lifeLimit = BattleHelper.CalPerMilValue(maxLife, jumpLifePercent);
            }
            else
            {
                lifeLimit = jumpLifePercent;
            }

            // 减伤
            dmgReducePercent = GetInt("减伤百分比", 0);
            // Damage reduction is independent of the mode; OnFixLifeEvent only reduces damage
            // while curShield is positive.
            if (dmgReducePercent != 0) AddEvent(BattleDefine.Event.fix_change_life, new BattleEventParam
            {
                callParam = OnFixLifeEvent
            });

            // 每降血护盾类型
            if (way == "每降血护盾")
            {
                var maxLife = battlePvpProxy.GetMaxLife(groupIndex);
                // First threshold. For example, with maxLife 10000 and lifeLimit 1000, reduceLife
                // is 9000, so the first shield triggers once life is at or below 9000.
                reduceLife = maxLife - lifeLimit;


                // 单塔继承数据
                if (isSingleTower)
                {
                    // Single-tower battles resume from stored data: key 1 holds the shields
                    // already granted and key 2 the next life threshold.
                    if (battleTowerCtrl.towerInheritData.TryGetValue(ConfigUtils.GetParamInt(param, "defenseId"),
                            out var dic))
                    {
                        var adic = dic.GetIntLongDictionary();
                        curCount = (int)ConfigUtils.GetParamLong(adic, 1);
                        reduceLife = ConfigUtils.GetParamLong(adic, 2);
                    }

                    // A resumed instance that has already used all its shields removes itself
                    // before registering any shield listener.
                    if (countMax != 0 && curCount >= countMax)
                    {
                        SetRemove(true);
                        return;
                    }
                }


                effect = null;

                // 护盾值
                shield = GetInt("护盾值");

                // 持续时间
                shieldTimeMax = GetInt("护盾时间");
                activeEventId = GetInt("激活事件");
                hitShieldEventId = GetInt("破盾事件");
                summonBuffIds = GetIntList("召唤物BUFFID");
                summonShieldPer = GetInt("召唤物护盾百分比");
                starMin = GetInt("每召唤英雄");
                oneFixPer = GetInt("护盾修正百分比");
                fixPerMax = GetInt("护盾修正最大值");
                jumpPerMil = GetInt("弹飞千分比");
                jumpBuffId = GetInt("弹飞BUFFID");

                // The shield starts inactive; it only begins when OnLifeChangeEvent crosses
                // reduceLife.
                curShield = 0;
                shieldTime = 0;
                isCalShield = false;
                var param3 = new BattleEventParam
                {
                    groupIndex = groupIndex,
                    callParam = OnShieldChangeEvent
                };
                AddEvent(BattleDefine.Event.base_shield_change, param3);
            }
            // 地震波类型
            else if (way == "每降血地震波")
            {
                // 技能等级
                var rsId = GetInt("技能ID");
                skillLev = GetInt("技能等级");


                // 自己施放技能
                relEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);

                // 创建基地技能
                relSkill = new GeometryEntitySkill(rsId, skillLev, relEntity);
                relEntity.AddSkill(relSkill);
                var rsId1 = GetInt("召唤英雄释放大招");

                // Here lifeLimit becomes the raw percentage step, because nextTriggerLife is
                // compared against a 0–100 life percentage.
                if (GetString("数值方式") == "百分比")
                {
                    lifeLimit = GetInt("数值");
                }

                // For example, a step of 20 gives a first threshold of 80, so the first shockwave
                // fires once life falls to 80% or below.
                nextTriggerLife = 100 - lifeLimit;

                // 判断是初次减或掉的星级
                if (isSingleTower &&
                    battleTowerCtrl.towerInheritData
                        .TryGetValue(ConfigUtils.GetParamInt(param, "defenseId"), out var dic))
                {
                    var adic = dic.GetIntLongDictionary();
                    // Resumes the next threshold from key 1, so thresholds already crossed in an
                    // earlier tower do not fire again.
                    if (adic.Count >= 1)
                        nextTriggerLife = adic[1];
                }

                if (rsId1 != 0)
                {
                    var sk1level = GetInt("召唤英雄技能等级");
                    heroShockSkill = new GeometryEntitySkill(rsId1, sk1level, relEntity);
                    relEntity.AddSkill(heroShockSkill);

                    // 监听伙伴的技能施放
                    var param11 = new BattleEventParam
                    {
                        entityId = 0,
                        skillId = 12206,
                        groupIndex = groupIndex,
                        callParam = OnRelSkillEvent
                    };
                    AddEvent(BattleDefine.Event.rel_skill, param11);

                    var param12 = new BattleEventParam
                    {
                        groupIndex = groupIndex,
                        callParam = OnTriggerAquamanBigSkillEvent
                    };
                    AddEvent(BattleDefine.Event.trigger_aquaman_big_skill, param12);
                }

                // Sorts once after relSkill and the optional heroShockSkill have both been added
                // to the entity.
                relEntity.SortSkills();

                // 判断34星
                var sixingche = GetString("首次34星");
                // When "首次34星" is configured, its career name is mapped through
                // HeroEnum.ConfigCareerName, and reaching star 3 or 4 with that career casts extra
                // shockwaves.
                if (sixingche != null)
                {
                    checkCareer = HeroEnum.ConfigCareerName[sixingche];
                    addStar3 = false;
                    addStar4 = false;
                    var param2 = new BattleEventParam
                    {
                        callParam = OnChangeHero34StepEvent
                    };
                    AddEvent(BattleDefine.Event.change_hero_step, param2);
                }

                // 判断是否需要给基地添加buff
                var buffList = GetIntList("BUFFID");
                // Buffs from "BUFFID" are applied once, at setup, to the strategy entity.
                if (buffList != null)
                    foreach (var buffid in buffList)
                        BuffBase.Create(buffid, relEntity, null, false);

                // 给基地添加地震波结束回调
                var param5 = new BattleEventParam();
                param5.entityId = relEntity.entityData.id;
                param5.skillId = rsId;
                param5.callParam = OnShockWaveAttackEnd;
                // Filtered on the strategy entity and the base shockwave skill id; its callback
                // shortens the cooldown so queued waves can follow sooner.
                AddEvent(BattleDefine.Event.atk_entity_end, param5);
            }
            else if (way == "扣护盾")
            {
                // The initial shield equals the derived life step; it may be replaced by stored
                // data below.
                curShield = lifeLimit;

                // 单塔继承数据
                if (isSingleTower)
                {
                    if (battleTowerCtrl.towerInheritData.TryGetValue(ConfigUtils.GetParamInt(param, "defenseId"),
                            out var dic))
                    {
                        var adic = dic.GetIntLongDictionary();
                        curShield = ConfigUtils.GetParamLong(adic, 1);
                        // A stored shield of 0 or less means the shield already broke in an
                        // earlier tower, so this instance removes itself.
                        if (curShield <= 0)
                        {
                            SetRemove(true);
                            return;
                        }
                    }
                }

                if (effectId != 0)
                {
                    // 协防特殊战斗位置
                    var gridEntityId = 117;
                    // Cooperative battles place the effect at a different grid entity than normal
                    // battles.
                    if (isCo) gridEntityId = 235;

                    var pos = battleLevelProxy.GetGridPos(gridEntityId);
                    var px = pos.x;
                    var pz = pos.z;

                    effect = new SceneEffect(groupIndex);
                    // Integer grid coordinates and BattleDefine.offsetY are scaled by 0.001 to
                    // build the float Vector3.
                    effect.Play(new Vector3(px * 0.001f, BattleDefine.offsetY * 0.001f, pz * 0.001f), effectId, 0);
                    EffectManager.Instance.AddHostingEffect(effect);
                }

                // Adds the full starting shield to the station's shield through
                // ChangeStationShield.
                battleHeroEchoAttributeCtrl.ChangeStationShield(4001, curShield,
                    groupIndex, isShieldTogether);

                // 护盾扣除监听
                var param8 = new BattleEventParam();
                param8.groupIndex = groupIndex;
                param8.callParam = OnShieldChangeEvent;
                AddEvent(BattleDefine.Event.base_shield_change, param8);

                // 失效事件
                hitShieldEventId = GetInt("破盾事件", 0);
                addShieldPercent = GetInt("补充护盾百分比", 0);
                addStar3 = false;
                addStar4 = false;
                // In this mode the loop sound starts immediately, because the shield is up from
                // the start.
                ShowLoopSound();

                // The star-up refill listener is only needed when breaking the shield can be
                // followed by a partial refill.
                if (addShieldPercent != 0)
                {
                    // 监听升级
                    var param9 = new BattleEventParam
                    {
                        callParam = OnChangeHeroStepEvent
                    };
                    AddEvent(BattleDefine.Event.change_hero_step, param9);
                }
            }

            // 塔防精灵技能相关
            var jlSkillid = GetInt("塔防精灵技能");
            // The elves-skill part runs in every mode whenever "塔防精灵技能" is non-zero.
            if (jlSkillid != 0)
            {
                // 默认为1, 单塔 战斗精灵技能次数 为0
                elvesReleaseCount = 1;
                // One extra release is allowed only if a second threshold "再次低于百分比" is configured.
                againReleaseCount = ExistsParams("再次低于百分比") ? 1 : 0;
                var caster = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                var dic = new Dictionary<int, bool>();
                dic[jlSkillid] = true;
                // The move-begin listener accepts both the first and the second elves skill ids.
                if (ExistsParams("二次精灵技能")) dic[GetInt("二次精灵技能")] = true;
                var moveParam = new BattleEventParam
                {
                    entityId = caster.entityData.id,
                    dicSkillID = dic,
                    callParam = OnAtkEntityMoveBegin
                };
                AddEvent(BattleDefine.Event.atk_entity_move_begin, moveParam);

                if (isSingleTower)
                {
                    // The result of TryGetValue is ignored; dic1 stays null when no data is
                    // stored, and the null check below skips the restore.
                    battleTowerCtrl.towerInheritData.TryGetValue(ConfigUtils.GetParamInt(param, "defenseId"),
                        out var dic1);
                    if (dic1 != null)
                    {
                        var dicInt = dic1.GetIntLongDictionary();
                        elvesReleaseCount = (int)ConfigUtils.GetParamLong(dicInt, 1);
                        againReleaseCount = (int)ConfigUtils.GetParamLong(dicInt, 2);
                        // Both releases are already used up, so there is nothing left to do.
                        if (elvesReleaseCount == 0 && againReleaseCount == 0)
                        {
                            SetRemove(true);
                            return;
                        }

                        // Only the second release remains, so it is cast directly at level 1, and
                        // the rel_skill_complete listener below is not registered.
                        if (elvesReleaseCount == 0 && againReleaseCount == 1)
                        {
                            ReleaseJingLingStrategySkill(GetInt("二次精灵技能"), true);
                            return;
                        }

                        // With no first release stored but a second one still counted, both
                        // counters are reset as for a fresh start.
                        if (elvesReleaseCount == 0)
                        {
                            elvesReleaseCount = 1;
                            againReleaseCount = ExistsParams("再次低于百分比") ? 1 : 0;
                        }
                    }
                }


                ReleaseJingLingStrategySkill(jlSkillid);

                // Completion of the first skill starts the countdown to the second release in
                // OnUpdate.
                if (ExistsParams("再次低于百分比"))
                    // 精灵技能结束
                    AddEvent(BattleDefine.Event.rel_skill_complete, new BattleEventParam
                    {
                        callParam = OnSrcEntitySKillComplete
                    });
            }
        }

        /// <summary>
        /// Reports the strategy release only in "扣护盾" mode; the other modes report from their own
        /// callbacks. Always returns Ignore.
        /// </summary>
        protected override OptResult OnExecute()
        {
            // 如果需要上报战略技能，就进行上报
            if (way == "扣护盾" && isRampartStrategyRel)
                battleEventCtrl.OnRampartStrategyRel(defenseId, groupIndex, triggerEnergy);
            return OptResult.Ignore;
        }

        /// <summary>
        /// Builds the elves skill on the role strategy entity when the guard asks for it, then
        /// releases it at the rampart center entity. A restart uses level 1, the "再次低于百分比"
        /// threshold and the passives listed under "技能添加被动", which are added to the skill before it
        /// is cast.
        /// </summary>
        private void ReleaseJingLingStrategySkill(int elvesSkillId, bool isReStart = false)
        {
            // 精灵技能ID
            // 策略精灵实体
            if (relElvesSkill == null || this.elvesSkillId != elvesSkillId)
            {
                // 技能等级
                var skLevel = GetInt("技能等级");
                if (isReStart) skLevel = 1;

                // 自己施放技能
                var relEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);

                // 创建精灵技能
                relElvesSkill = new GeometryEntitySkill(elvesSkillId, skLevel, relEntity);
                relEntity.AddSkill(relElvesSkill);
                relElvesSkillId = elvesSkillId;
            }

            // 防守基地中心点作为目标点
            var target = battlePvpProxy.GetRampartCenterEntity(groupIndex);

            // 设置技能参数
            var param = new SkillRelTransParam
            {
                lifePercent = isReStart
                    ? GetInt("再次低于百分比")
                    : GetInt("首次低于百分比"),
                defenseId = defenseId
            };

            if (isReStart)
            {
                var addList = GetIntList("技能添加被动");
                relElvesSkill.AddLastingPassivesByIds(addList);
            }

            // 释放技能
            relElvesSkill.Release(new List<int> { target.entityData.id }, null, param);
        }


        /// <summary>
        /// The first move after a release consumes elvesReleaseCount and reports the strategy; any
        /// later move consumes againReleaseCount. Both cases trigger the fly animation.
        /// </summary>
        private long OnAtkEntityMoveBegin(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventAtkEntityMoveBeginCallParam)_param;
            //是否是第一次触发
            if (elvesReleaseCount > 0)
            {
                // 需要播放技能飞行动画
                elvesReleaseCount = 0;
                if (isRampartStrategyRel) battleEventCtrl.OnRampartStrategyRel(defenseId, groupIndex, triggerEnergy);
            }
            else
            {
                againReleaseCount = 0;
            }

            // 飞行动效
            var flyData = new FlyRampartSkillData { groupIndex = groupIndex, defenseId = defenseId };
            battleFacade.NotifyEvent("ShowFlyRampartSkillItem", flyData);
            return 1;
        }

        /// <summary>
        /// Starts the countdown to the second release and removes this listener, so the countdown
        /// is armed only once.
        /// </summary>
        private long OnSrcEntitySKillComplete(BattleEventCallParam _param, int eventType)
        {
            nextReleaseCoolingTime = GetInt("再次释放间隔");
            RemoveEvent(BattleDefine.Event.rel_skill_complete);
            return 1;
        }

        /// <summary>
        ///     事件更新
        /// </summary>
        /// <param name="delta"></param>
        protected override void OnUpdate(int delta)
        {
            // 时间推动
            if (isCalShield)
            {
                // 增加时间
                shieldTime += delta;

                // When the knock-back sound played, the loop sound waits until more than 2000 of
                // shield time has passed.
                if (delayPlayLoopSound && shieldTime > 2000)
                {
                    delayPlayLoopSound = false;
                    ShowLoopSound();
                }


                // 时间到
                if (shieldTime >= shieldTimeMax)
                {
                    // When time runs out, whatever shield is left is taken back from the station,
                    // so the station total matches the shield this event granted.
                    if (curShield > 0)
                        battleHeroEchoAttributeCtrl.ChangeStationShield(4001,
                            -curShield, groupIndex, isShieldTogether);

                    // 事件激活
                    if (hitShieldEventId != 0) EventBase.Create(hitShieldEventId, new Dictionary<string, object>
                    {
                        ["groupIndex"] = groupIndex
                    });
                    StopLoopSound();
                    // 护盾失效
                    int soundKey = GetInt("破盾音效");
                    if (soundKey != 0 && battlePvpProxy.IsPlaySound(groupIndex, soundKey))
                    {
                        CSSoundManager.Instance.PlaySkill(soundKey);
                    }

                    // The timer state is reset, so the next life drop can start a new shield.
                    curShield = 0;
                    shieldTime = 0;
                    isCalShield = false;
                }
            }

            // While the cooldown is positive it only counts down. Once it is negative and waves
            // are queued, one queued wave is cast per update, and each cast restarts the cooldown
            // at 10000.
            if (shockSkillCoolingTime != 0)
            {
                if (shockSkillCoolingTime > 0)
                {
                    shockSkillCoolingTime -= delta;
                }
                else
                // 检查待释放技能
                if (waitWaveListCount > 0)
                {
                    waitWaveListCount--;
                    var geoskillShocWave = aryShockWaveWaitSkills[0];
                    aryShockWaveWaitSkills.RemoveAt(0);
                    // 释放
                    shockSkillCoolingTime = 10000;
                    var param = new SkillRelTransParam
                    {
                        defenseId = defenseId
                    };
                    // Queued waves are released without targets, the same way
                    // CheckReleaseShockWave releases them.
                    geoskillShocWave.Release(new List<int>(), null, param);

                    var flyData = new FlyRampartSkillData
                        { groupIndex = groupIndex, defenseId = defenseId };
                    battleFacade.NotifyEvent("ShowFlyRampartSkillItem", flyData);
                }
            }

            // The countdown fires one update after it reaches 0 or below. For example, 3000 with a
            // delta of 1000 goes 2000, 1000, 0 → -1, and the next update casts the second skill.
            if (nextReleaseCoolingTime != 0)
            {
                if (nextReleaseCoolingTime < 0)
                {
                    ReleaseJingLingStrategySkill(GetInt("二次精灵技能"), true);
                    nextReleaseCoolingTime = 0;
                    return;
                }

                nextReleaseCoolingTime -= delta;
                if (nextReleaseCoolingTime == 0) nextReleaseCoolingTime = -1;
            }
        }

        /// <summary>
        ///     护盾改变回调
        /// </summary>
        /// <param name="_param"></param>
        /// <param name="eventType"></param>
        private long OnShieldChangeEvent(BattleEventCallParam _param, int eventType)
        {
            // Only decreases (negative diff) matter; shield gains reported through the same event
            // are ignored.
            var param = (BattleEventBaseShieldChangeCallParam)_param;

            if (param.diff >= 0) return 0;

            // 护盾扣除
            if (way == "扣护盾")
                if (curShield > 0)
                {
                    // diff is negative, so adding it drains the shield. For example, 500 shield
                    // with a diff of -700 leaves -200, which counts as broken.
                    curShield += param.diff;
                    if (curShield <= 0)
                    {
                        // 事件激活
                        if (hitShieldEventId != 0) EventBase.Create(hitShieldEventId, new Dictionary<string, object>
                        {
                            ["groupIndex"] = groupIndex
                        });
                        StopLoopSound();
                        // With a refill configured, the effect is only hidden and the event stays
                        // alive, so OnChangeHeroStepEvent can refill the shield and show the
                        // effect again.
                        if (addShieldPercent != 0)
                        {
                            // 设置不显示特效
                            effect?.SetActive(false);
                        }
                        else
                        {
                            // 销毁策略
                            if (effect != null)
                            {
                                effect.DeleteMe();
                                effect = null;
                            }

                            // Stores a shield of 0 under key 1, so a resumed single-tower instance
                            // removes itself in OnAwake.
                            var dic = new Dictionary<int, long>
                            {
                                [1] = 0
                            };
                            battleTowerCtrl.SetTowerInheritData(defenseId, dic);

                            SetRemove(true);
                        }

                        // Returning here keeps the timed-shield branch below from draining the
                        // same diff again.
                        return 1;
                    }
                }

            // 跳跃扣血
            if (isCalShield)
            {
                // Drains the timed shield from "每降血护盾"; this branch only runs while that shield is
                // active.
                curShield += param.diff;
                if (curShield <= 0)
                {
                    // 事件激活
                    if (hitShieldEventId != 0) EventBase.Create(hitShieldEventId, new Dictionary<string, object>
                    {
                        ["groupIndex"] = groupIndex
                    });

                    // 销毁策略
                    if (effect != null)
                    {
                        effect.DeleteMe();
                        effect = null;
                    }

                    // 护盾失效
                    curShield = 0;
                    isCalShield = false;
                    // An optional buff is placed on the defense center when the timed shield
                    // breaks.
                    var buff = GetInt("盾消失特效buff");
                    if (buff != 0)
                    {
                        // 防御中心
                        var defBase = battlePvpProxy.GetRampartCenterEntity(groupIndex);
                        BuffBase.Create(buff, defBase, null, false);
                    }

                    StopLoopSound();
                    // 护盾失效
                    int soundKey = GetInt("破盾音效");
                    if (soundKey != 0 && battlePvpProxy.IsPlaySound(groupIndex, soundKey))
                    {
                        CSSoundManager.Instance.PlaySkill(soundKey);
                    }
                }
            }

            return 0;
        }

        private long OnLifeChangeEvent(BattleEventCallParam _param, int eventType)
        {
            // Ignores updates where the base life value is 0 or less, and updates after countMax
            // shields have been granted.
            var param = (BattleEventBaseLifeChangeCallParam)_param;

            // 扣血
            if (param.value <= 0) return 0;
            if (countMax != 0 && curCount >= countMax) return 0;

            var changeLifeValue = param.diff;

            // 扣血 护盾策略
            if (way == "每降血护盾")
            {
                if (changeLifeValue < 0)
                    // 如果需要检查血量
                    if (param.value <= reduceLife && reduceLife > 0)
                    {
                        // 触发一次，检查是否超额掉血
                        var calQuantity = 1;
                        if (countMax != 0)
                        {
                            // The early countMax check keeps surplus at 1 or more, so calQuantity
                            // stays 1 and each qualifying callback grants exactly one shield.
                            var surplus = countMax - curCount;
                            if (surplus < calQuantity) calQuantity = surplus;
                            curCount += calQuantity;
                        }
                        else
                        {
                            curCount += calQuantity;
                        }

                        // 弹飞技能激活
                        if (activeEventId != 0)
                        {
                            // A knock-back event is created with the group index; if its sound
                            // plays, the loop sound is postponed through delayPlayLoopSound.
                            EventBase.Create(activeEventId, new Dictionary<string, object>
                            {
                                ["groupIndex"] = groupIndex
                            });
                            int soundKey = GetInt("击退音效");
                            if (soundKey != 0 && battlePvpProxy.IsPlaySound(groupIndex, soundKey))
                            {
                                CSSoundManager.Instance.PlaySkill(soundKey);
                                delayPlayLoopSound = true;
                            }
                        }

                        var curAddShield = shield;
                        // 判断是否要给加护盾
                        if (starMin != 0)
                        {
                            var man = 0;
                            var heros = FindHeroEntityPool.Get();
                            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
                            foreach (var hero in heros)
                                if (hero.IsSummon() && hero.entityData.step >= starMin)
                                    man++;
                            FindHeroEntityPool.Release(heros);

                            // 加护盾
                            if (man > 0)
                            {
                                // For example, 3 qualifying summons with oneFixPer 10 and
                                // fixPerMax 25 give min(30, 25) = 25, and that percentage of the
                                // base shield is added.
                                var per = math.min(man * oneFixPer, fixPerMax);
                                curAddShield += BattleHelper.CalPctValue(curAddShield, per);
                            }
                        }

                        curAddShield = curAddShield * calQuantity;


                        // 给召唤物添加buff
                        if (summonBuffIds != null && summonShieldPer != 0)
                        {
                            // Each summon's buff receives the same addHp, derived from the final
                            // shield amount.
                            var buffValve = BattleHelper.CalPctValue(curAddShield, summonShieldPer);

                            var summons = FindNpcEntityPool.Get();
                            battleEntityProxy.GetHeroSummonListByGroupIndex(groupIndex, summons);
                            foreach (var entity in summons)
                            foreach (var buffid in summonBuffIds)
                                BuffBase.Create(buffid, entity, new Dictionary<string, object>
                                {
                                    ["addHp"] = buffValve
                                });
                            FindNpcEntityPool.Release(summons);

                            // 共享护盾
                            if (isShieldTogether)
                            {
                                var oppoGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);

                                var summonTogethers = FindNpcEntityPool.Get();
                                battleEntityProxy.GetHeroSummonListByGroupIndex(oppoGroupIndex, summonTogethers);
                                foreach (var entity in summonTogethers)
                                foreach (var buffid in summonBuffIds)
                                    BuffBase.Create(buffid, entity, new Dictionary<string, object>
                                    {
                                        ["addHp"] = buffValve
                                    });
                                FindNpcEntityPool.Release(summonTogethers);
                            }
                        }

                        // Grants stack: any shield still left from an earlier trigger is kept and
                        // the new amount is added to it.
                        curShield += curAddShield;

                        // 传魂护盾改变 概率和护盾一致
                        battleHeroEchoAttributeCtrl.ChangeStationShield(4001, curAddShield,
                            groupIndex, isShieldTogether);

                        // 上报事件,保证上报是在增加护盾后
                        battleEventCtrl.OnRampartStrategyRel(defenseId, groupIndex, triggerEnergy);

                        // 设置角度条
                        shieldTime = 0;
                        isCalShield = true;
                        // Moves the threshold one step down. For example, 9000 becomes 8000 with a
                        // step of 1000, so only a further drop triggers again.
                        reduceLife -= lifeLimit * calQuantity;

                        // 特效
                        if (effectId != 0)
                        {
                            // 协防特殊战斗位置
                            var gridEntityId = 117;
                            if (battleProxy.IsCooperate()) gridEntityId = 235;

                            var pos = battleLevelProxy.GetGridPos(gridEntityId);
                            var px = pos.x;
                            var pz = pos.z;

                            effect = new SceneEffect(groupIndex);
                            effect.Play(new Vector3(px * 0.001f, BattleDefine.offsetY * 0.001f, pz * 0.001f), effectId,
                                0);
                            EffectManager.Instance.AddHostingEffect(effect);
                        }

                        if (!delayPlayLoopSound)
                        {
                            ShowLoopSound();
                        }

                        // 飞行动效
                        var flyData = new FlyRampartSkillData { groupIndex = groupIndex, defenseId = defenseId };
                        battleFacade.NotifyEvent("ShowFlyRampartSkillItem", flyData);
                    }
            }
            else if (way == "每降血地震波")
            {
                if (changeLifeValue < 0)
                {
                    // 基于剩余百分比计算
                    var lifepercent = global::IntMath.Divide(param.value.Value * 100, param.maxValue.Value);
                    if (lifepercent <= nextTriggerLife)
                    {
                        // Catches up on every threshold crossed by one hit. For example, with
                        // nextTriggerLife 80, a step of 20 and life at 55%, waves fire at 80 and
                        // 60, and the loop stops once the threshold reaches 40. A step of 0 or
                        // less would never end the loop, so it is cut off after 50 rounds.
                        var whileCount = 0;
                        do
                        {
                            battleEventCtrl.OnRampartStrategyRel(defenseId, groupIndex, triggerEnergy);

                            // 尝试释放技能
                            CheckReleaseShockWave();

                            nextTriggerLife -= lifeLimit;

                            whileCount += 1;
                            if (whileCount > 50)
                            {
                                PrintUtils.LogError("地震波 死循环了");
                                break;
                            }
                        } while (nextTriggerLife >= lifepercent);
                    }
                }
            }

            return 1;
        }

        /// <summary>
        /// Re-reads the sound id every time, and plays it only if battlePvpProxy allows sound for
        /// this group.
        /// </summary>
        private void ShowLoopSound()
        {
            soundId = GetInt("循环音效id", 0);
            if (soundId != 0 && battlePvpProxy.IsPlaySound(groupIndex, soundId))
            {
                isLoop = true;
                player = CSSoundManager.Instance.PlaySkill(soundId, isLoop);
            }
        }

        /// <summary>
        /// Returns a life-change adjustment, not the damage: a negative value reduces the incoming
        /// damage. For example, with a CalPctValue share of 300, it returns -300. Damage is only
        /// reduced while curShield is positive.
        /// </summary>
        private long OnFixLifeEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventFixChangeLifeCallParam)_param;
            var fixValue = param.resultValue;
            // The knock-back buff is rolled per hit with a per-mille chance, and only while the
            // shield holds and the attacker is known.
            if (param.atkEntity != null && jumpPerMil != 0 && curShield > 0 &&
                BattleHelper.ProbPerMilValue(jumpPerMil))
                BuffBase.Create(jumpBuffId, (BattleBaseEntity)param.atkEntity, null, false);


            // 存在护盾
            var diff = 0;
            if (dmgReducePercent != 0 && curShield > 0)
            {
                var dmg = BattleHelper.CalPctValue((int)fixValue, dmgReducePercent);
                diff -= dmg;
            }

            return diff;
        }

        /// <summary>
        /// Refills the "扣护盾" shield when a summoned hero from a random merge in this group reaches
        /// star 3 or star 4, each level at most once. The refill is addShieldPercent of lifeLimit.
        /// </summary>
        private long OnChangeHeroStepEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventChangeHeroStepCallParam)_param;
            if (param.groupIndex != groupIndex) return 0;
            if (addShieldPercent == 0) return 0;
            if (param.drawSource != BattleDefine.HeroSource.RandomMerge) return 0;


            // 只需要检查石化随机的
            var entity = battleEntityProxy.GetEntity(param.heroUnionId);
            if (entity == null || !entity.IsSummon()) return 0;

            if (param.newStep == 3)
            {
                if (!addStar3)
                    addStar3 = true;
                else
                    return 0;
            }
            else if (param.newStep == 4)
            {
                if (!addStar4)
                    addStar4 = true;
                else
                    return 0;
            }
            else
            {
                return 0;
            }

            var addValue = BattleHelper.CalPctValue(lifeLimit, addShieldPercent);


            // The refill adds to whatever is left; after a break curShield may already be
            // negative, so the shown shield is the sum.
            curShield = addValue + curShield;
            battleHeroEchoAttributeCtrl.ChangeStationShield(4001, addValue, groupIndex,
                isShieldTogether);
            // Shows the effect again if it was hidden when the shield broke.
            effect?.SetActive(true);

            if (isRampartStrategyRel)
                battleEventCtrl.OnRampartStrategyRel(ConfigUtils.GetParamInt(this.param, "defenseId"), groupIndex,
                    triggerEnergy);
            return 1;
        }

        /// <summary>英雄升3/4星回调</summary>
        /// <param name="_param"></param>
        /// <param name="eventType"></param>
        private long OnChangeHero34StepEvent(BattleEventCallParam _param, int eventType)
        {
            // Casts extra shockwaves when a random-merge hero of the configured career in this
            // group first reaches star 3 or star 4.
            var param = (BattleEventChangeHeroStepCallParam)_param;
            // 已经全部升完星就不监听了
            if (addStar3 && addStar4) return 0;

            if (param.groupIndex != groupIndex) return 0;
            if (param.drawSource != BattleDefine.HeroSource.RandomMerge) return 0;

            // 只需要检查石化随机的
            var entity = (BattleHeroEntity)battleEntityProxy.GetEntity(param.heroUnionId);
            if (entity == null || entity.GetConfigData().career != checkCareer) return 0;

            if (param.newStep == 3)
            {
                if (!addStar3)
                    addStar3 = true;
                else
                    return 0;
            }
            else if (param.newStep == 4)
            {
                if (!addStar4)
                    addStar4 = true;
                else
                    return 0;
            }
            else
            {
                return 0;
            }

            // Two waves per star level: the first casts unless the cooldown is running, and the
            // second then finds the cooldown at 10000 and is queued.
            CheckReleaseShockWave();
            CheckReleaseShockWave();

            return 1;
        }

        /// <summary>鱼人召唤怪物释放技能</summary>
        /// <param name="_param"></param>
        /// <param name="eventType"></param>
        private long OnTriggerAquamanBigSkillEvent(BattleEventCallParam _param, int eventType)
        {
            // Casts through the hero shockwave skill path; the listener exists only when
            // heroShockSkill was created.
            CheckReleaseShockWave(true);
            return 1;
        }

        /// <summary>召唤怪物释放技能</summary>
        /// <param name="_param"></param>
        /// <param name="eventType"></param>
        private long OnRelSkillEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventRelSkillCallParam)_param;
            var skillEntity = battleEntityProxy.GetEntity(param.relId);
            if (skillEntity != null && skillEntity.IsHeroSummonMonster()) CheckReleaseShockWave(true);

            return 1;
        }

        /// <summary>
        /// Casts the chosen shockwave now, or queues it while the cooldown is positive. The queue
        /// is created lazily and keeps its order, because OnUpdate drains it from the front.
        /// </summary>
        private void CheckReleaseShockWave(bool isHeroShock = false)
        {
            if (relSkill != null)
            {
                var curshockSkill = isHeroShock ? heroShockSkill : relSkill;

                if (shockSkillCoolingTime != 0 && shockSkillCoolingTime > 0)
                {
                    if (aryShockWaveWaitSkills == null)
                    {
                        aryShockWaveWaitSkills = new List<GeometryEntitySkill>();
                        waitWaveListCount = 0;
                    }

                    aryShockWaveWaitSkills.Add(curshockSkill);
                    waitWaveListCount++;
                    return;
                }

                var param = new SkillRelTransParam
                {
                    defenseId = defenseId
                };
                // 与普通技能一样 会消耗蓝
                curshockSkill.Release(new List<int>(), null, param);
                // Starts the long cooldown; OnShockWaveAttackEnd shortens it once the attack
                // finishes.
                shockSkillCoolingTime = 10000;

                // 飞行动效
                var flyData = new FlyRampartSkillData { groupIndex = groupIndex, defenseId = defenseId };
                battleFacade.NotifyEvent("ShowFlyRampartSkillItem", flyData);
            }
        }

        private long OnShockWaveAttackEnd(BattleEventCallParam param, int eventType)
        {
            // Setting the cooldown to a small positive value lets OnUpdate count it down quickly
            // and then release queued waves.
            shockSkillCoolingTime = 100;
            return 1;
        }

        private void StopLoopSound()
        {
            // Stops only a loop that was actually started.
            if (isLoop && player != 0)
            {
                CSSoundManager.Instance.StopSkill(player, soundId);
                player = 0;
            }
        }

        protected override void OnDestroy()
        {
            // Stops the looping sound when the event is destroyed, so it does not keep playing.
            StopLoopSound();
        }
    }
}
