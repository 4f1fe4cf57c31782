/*
 * Grants one revive, and optionally a second timed revive, to the role of one battle group:
 * OnLifeChangeEvent catches the group's life reaching zero, keeps the group at life 1 and starts a
 * timed show, and OnUpdate moves through the PhoenixReveiveStatus stages on elapsed milliseconds.
 * At the 3000 ms stage it restores the immunity count and center HP, resets skill cooldowns,
 * starts follow-up events and releases the revive skill. The isRunning, reviveAgain and
 * reviveTimeCount fields carry state across calls and decide whether a later death is caught. In
 * cooperative battles every step is mirrored on the partner group's role. Separately,
 * OnChangeHeroStepEvent releases a one-time skill the first time a hero of a configured career
 * reaches step 4 through a random merge.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    /*
     * 凤凰事件
     */
    public class PhoenixEvent : EventBase
    {
        /// <summary>
        /// Strategy role of this group; it plays the dead/action9/stand animations and owns the
        /// revive skill.
        /// </summary>
        private BattleRoleStrategyEntity roleEntity;
        /// <summary>
        /// Rampart center of this group; it receives the HP-restoring buff and the activation buff,
        /// and owns the first-4-star skill.
        /// </summary>
        private BattleStrategyEntity centerEntity;
        /// <summary>
        /// While false, deaths are no longer caught; cleared after the last revive this event
        /// grants, and also in OnAwake by single-tower inherit data.
        /// </summary>
        public bool isRunning = false;
        private int replyHp = 0;
        private int midBuffId = 0;
        private int activeEventId = 0;
        /// <summary>
        /// Value of spec attribute 1034 read in OnAwake, or reread when "重置所有免疫次数" is configured;
        /// handed back to the attribute at revive time.
        /// </summary>
        private int immuneDmgCount = 0;
        private bool canResetCD = false;
        private int reviveAgainTime = 0;
        private int reviveAgainPer = 0;
        /// <summary>
        /// Set after the first revive when a second revive time is configured; from then on a death
        /// is caught only inside the reviveTimeCount window.
        /// </summary>
        public bool reviveAgain = false;
        /// <summary>
        /// Milliseconds counted by OnUpdate while reviveAgain and isRunning are both true.
        /// </summary>
        private int reviveTimeCount = 0;
        /// <summary>
        /// Current show stage; any value other than none makes OnLifeChangeEvent ignore life
        /// changes until OnUpdate returns it to none.
        /// </summary>
        public PhoenixReveiveStatus status = PhoenixReveiveStatus.none;
        private int reviveEventId = 0;
        private int reviveSkillId = 0;
        /// <summary>
        /// One weight per hero step, read in order, so entry 0 weighs step 1.
        /// </summary>
        private List<int> stepWeightData = null;
        private int soundId = 0;
        private GeometryEntitySkill reviveRelSkill = null;
        private GeometryEntitySkill firstRelSkill = null;
        private int checkCareer = 0;
        private int firstSkillId = 0;
        private bool addStar3 = false;
        private bool addStar4 = false;
        /// <summary>
        /// Milliseconds since the death was caught, the clock that drives the stage changes in
        /// OnUpdate.
        /// </summary>
        private int roleShowTime = 0;
        private int showUIEffectId = 0;
        private bool isCooperate = false;
        private int pkGroupIndex = 0;
        /// <summary>
        /// Strategy role of the opposite group, set only in cooperative battles, where it mirrors
        /// every state and animation change of roleEntity.
        /// </summary>
        private BattleBaseEntity pkRoleEntity = null;
        private int reviveAgainEventId = 0;

        public override void OnAwake()
        {
            // Both entities are fetched first because the revive skill and the first-4-star skill
            // below are attached to them.
            roleEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
            centerEntity = battlePvpProxy.GetRampartCenterEntity(groupIndex);

            isCooperate = battleProxy.IsCooperate();

            isRunning = true;
            replyHp = GetInt("数值", 0);
            midBuffId = GetInt("中间机关BUFFID", 0);
            activeEventId = GetInt("激活事件", 0);

            //防御城塔的战局策略中特殊的回调
            defenseId = ConfigUtils.GetParamInt(param, "defenseId", 0);
            // A non-zero defenseId makes a caught death also report to
            // battleEventCtrl.OnRampartStrategyRel.
            isRampartStrategyRel = defenseId != 0;

            {
                BattleEventParam battleEventParam = new BattleEventParam();
                battleEventParam.groupIndex = groupIndex;
                battleEventParam.callParam = OnLifeChangeEvent;
                // Only the base life change of this groupIndex is routed to OnLifeChangeEvent.
                AddEvent(BattleDefine.Event.base_life_change, battleEventParam);
            }

            immuneDmgCount = battleHeroEchoAttributeCtrl.GetSpecAttr(1034, groupIndex);

            if (isCooperate)
            {
                // The partner group is resolved once here; ResetSkillCD and OnUpdate use
                // pkGroupIndex and pkRoleEntity without checking them again.
                pkGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                pkRoleEntity = battleChessProxy.GetRoleStrategyEntity(pkGroupIndex);
            }

            canResetCD = GetString("重置所有技能冷却") == "是";
            reviveAgainTime = GetInt("再次复活时间", 0);
            reviveAgainPer = GetInt("再次复活比例", 0);
            reviveAgainEventId = GetInt("再次复活事件ID", 0);

            // Revive state is set back to its start values so each awake begins with the single
            // first revive.
            reviveAgain = false;
            reviveTimeCount = 0;
            status = PhoenixReveiveStatus.none;

            {
                Game.BussinessData.DynamicValueInfo dy;
                // In a single-tower battle, inherit data saved under defenseId overrides
                // isRunning: key 1 equal to 1 keeps the event active, any other value disables it,
                // and without an entry isRunning stays true.
                if (battleProxy.IsSingleTower() && battleTowerCtrl.towerInheritData.TryGetValue(defenseId, out dy))
                {
                    var dic = dy.GetIntLongDictionary();
                    int reopen = (int)ConfigUtils.GetParamLong(dic, 1, 0);
                    isRunning = reopen == 1;
                }

                reviveEventId = GetInt("复活事件ID", 0);
                reviveSkillId = GetInt("复活技能ID", 0);
                stepWeightData = GetIntList("星级权重");
                soundId = GetInt("音效id", 0);

                // The revive skill is reused if the role already has it; otherwise it is created
                // at level 1 and the skill list is sorted again after adding it.
                if (reviveSkillId != 0)
                {
                    reviveRelSkill = roleEntity.GetSkillById(reviveSkillId);
                    if (reviveRelSkill == null)
                    {
                        reviveRelSkill = new GeometryEntitySkill(reviveSkillId, 1, roleEntity);
                        roleEntity.AddSkill(reviveRelSkill);
                        roleEntity.SortSkills();
                    }
                }

                // The first-4-star feature is set up only when its key exists: the career name is
                // mapped to a career value, the step-change handler is registered, and the skill
                // is found or created on the center entity at the configured level.
                if (ExistsParams("首次4星"))
                {
                    checkCareer = HeroEnum.ConfigCareerName[GetString("首次4星")];
                    firstSkillId = GetInt("首次技能ID", 0);
                    addStar3 = false;
                    addStar4 = false;
                    AddEvent(BattleDefine.Event.change_hero_step, new BattleEventParam() { callParam = OnChangeHeroStepEvent });

                    firstRelSkill = centerEntity.GetSkillById(firstSkillId);
                    if (firstRelSkill == null)
                    {
                        firstRelSkill = new GeometryEntitySkill(firstSkillId, GetInt("技能等级", 0), centerEntity);
                        centerEntity.AddSkill(firstRelSkill);
                        centerEntity.SortSkills();
                    }
                }
            }
        }

        //血量变化
        private long OnLifeChangeEvent(BattleEventCallParam _param, int eventType)
        {
            // The guards below return 0 without acting; any life change that passes them returns
            // 1, whether or not a revive starts.
            BattleEventBaseLifeChangeCallParam param = (BattleEventBaseLifeChangeCallParam)_param;
            if (status != PhoenixReveiveStatus.none)
            {
                return 0;
            }

            if (isRunning == false)
            {
                return 0;
            }

            // No revive starts once a battle result exists in either proxy.
            if (battleProxy.resultData != null || battlePvpProxy.result != BattleDefine.BattleResult.none)
            {
                return 0;
            }

            // Only a drop to zero or below is acted on; a positive value passes the guards and
            // returns 1 with no effect.
            if (param.value <= 0)
            {
                bool canLife = false;
                if (reviveAgain)
                {
                    // The second revive is allowed only when the counter is between 2000 and
                    // reviveAgainTime inclusive; with reviveAgainTime 10000, a death at 1500 ms or
                    // 12000 ms is not caught, one at 5000 ms is.
                    canLife = reviveTimeCount <= reviveAgainTime && reviveTimeCount >= 2000;
                }
                else
                {
                    canLife = true;
                }
                if (canLife)
                {
                    // The 4500 ms invincible frame covers the show until the 4900 ms end stage,
                    // and life is set to 1 through ChangeLife so the group survives during it.
                    battleHeroEchoAttributeCtrl.SetInvincibleFrame(groupIndex, 4500);
                    battlePvpCtrl.ChangeLife(groupIndex, 1);

                    status = PhoenixReveiveStatus.roleShow;
                    roleShowTime = 0;
                    // Skills are broken before the reviving state and dead animation are applied,
                    // so the role stops acting for the whole show.
                    roleEntity.BreakAllSkill(false);
                    roleEntity.SetState(BattleDefine.EntityState.hero_reviving);
                    roleEntity.PlayAnim("dead", 0, false);

                    if (isCooperate)
                    {
                        pkRoleEntity.BreakAllSkill(false);
                        pkRoleEntity.SetState(BattleDefine.EntityState.hero_reviving);
                        pkRoleEntity.PlayAnim("dead", 0, false);
                    }

                    if (isRampartStrategyRel)
                    {
                        battleEventCtrl.OnRampartStrategyRel(defenseId, groupIndex, triggerEnergy);
                    }

                    if (soundId != 0)
                    {
                        // The sound plays only if the pvp proxy allows this group to play it.
                        if (battlePvpProxy.IsPlaySound(groupIndex, soundId))
                        {
                            CSSoundManager.Instance.PlaySkill(soundId, false, false);
                        }
                    }
                }
            }

            return 1;
        }

        //触发复活技能技能
        private void RelReviveSkill()
        {
            if (reviveRelSkill == null)
            {
                return;
            }

            // Heroes are sorted by step into four one-based buckets of entity ids; the pooled list
            // is returned right after, since the buckets keep only ids.
            List<BattleHeroEntity> allHeroEntitys = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, allHeroEntitys, 0, false);
            OneBasedList<OneBasedList<int>> dicStepHeros = new OneBasedList<OneBasedList<int>>() { new OneBasedList<int>(), new OneBasedList<int>(), new OneBasedList<int>(), new OneBasedList<int>() };
            foreach (var heroEntity in allHeroEntitys)
            {
                int step = heroEntity.entityData.step;
                int unionId = heroEntity.entityData.id;
                dicStepHeros[step].Add(unionId);
            }
            FindHeroEntityPool.Release(allHeroEntitys);
            int targetNum = reviveRelSkill.GetTargetNum();
            var datas = new List<int>();
            // For each target slot, a step is drawn by weight among steps that still have heroes,
            // then a random hero from that step is taken and removed, so no hero is chosen twice;
            // a slot is skipped once every bucket is empty.
            for (int i = 1; i <= targetNum; ++i)
            {
                var _weightRound = new List<WeightElement>();
                // Example: weights 10,20,30,40, one hero at step 2, two at step 4, two targets:
                // the first draw is between step 2 (20) and step 4 (40); if step 2 wins, its hero
                // is taken and the second draw can only pick step 4.
                for (int j = 1; j <= stepWeightData.Count; ++j)
                {
                    if (dicStepHeros[j].Count > 0)
                    {
                        _weightRound.Add(new WeightElement() { id = j, weight = stepWeightData[j - 1] });
                    }
                }
                if (_weightRound.Count > 0)
                {
                    int round = BattleHelper.RandByWeight(_weightRound).id;
                    int rand = BattleHelper.Random(1, dicStepHeros[round].Count);
                    datas.Add(dicStepHeros[round][rand]);
                    dicStepHeros[round].RemoveAt(rand);
                }
            }
            // The skill is released only when at least one hero was chosen.
            if (datas.Count > 0)
            {
                reviveRelSkill.Release(datas);
            }
        }

        //重置技能CD
        private void ResetSkillCD()
        {
            // Runs only when "重置所有技能冷却" is configured as "是"; it sets both coolingTime and
            // waitTime to zero wherever they are positive.
            if (!canResetCD)
            {
                return;
            }

            #region 处理自己的所有技能
            //底牌技能
            {
                // The role's fixed skill is reset unless its skillId equals play_fixed_skillId.
                GeometryEntitySkill skill = roleEntity.GetSkillById((int)BattleDefine.STRATEGY_SKILL.fixed_skillId);
                if (skill != null)
                {
                    if (skill.skillId != (int)BattleDefine.STRATEGY_SKILL.play_fixed_skillId)
                    {
                        if (skill.coolingTime > 0)
                        {
                            skill.coolingTime = 0;
                        }
                        if (skill.waitTime > 0)
                        {
                            skill.waitTime = 0;
                        }
                    }
                }
            }

            List<BattleHeroEntity> allHeroEntitys = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, allHeroEntitys, 0, false);
            //英雄的技能
            foreach (var heroEntity in allHeroEntitys)
            {
                // Support and summon heroes get all their initiative-type skills reset; every
                // other hero gets only its main skill reset.
                if (heroEntity.IsSupport() || heroEntity.IsSummon())
                {
                    foreach (var skill in heroEntity.GetSkills())
                    {
                        if (skill.GetBaseConfig().rel_type == (int)BattleDefine.SkillRelType.initiative)
                        {
                            if (skill.coolingTime > 0)
                            {
                                skill.coolingTime = 0;
                            }
                            if (skill.waitTime > 0)
                            {
                                skill.waitTime = 0;
                            }
                        }
                    }
                }
                else
                {
                    //主技能
                    {
                        GeometryEntitySkill skill = heroEntity.GetSkillById(heroEntity.GetConfigData().main_skillId);
                        if (skill != null)
                        {
                            if (skill.coolingTime > 0)
                            {
                                skill.coolingTime = 0;
                            }
                            if (skill.waitTime > 0)
                            {
                                skill.waitTime = 0;
                            }
                        }
                    }
                }

                // 大招
                {
                    // Every hero, of any kind, also gets its big skill reset when its baseId has
                    // an entry in dicHeroBigSkillId.
                    int unionId = heroEntity.entityData.baseId;
                    int skillId;
                    if (BattleDefine.dicHeroBigSkillId.TryGetValue(unionId, out skillId))
                    {
                        GeometryEntitySkill skill = heroEntity.GetSkillById(skillId);
                        if (skill != null)
                        {
                            if (skill.coolingTime > 0)
                            {
                                skill.coolingTime = 0;
                            }
                            if (skill.waitTime > 0)
                            {
                                skill.waitTime = 0;
                            }
                        }
                    }
                }
            }
            FindHeroEntityPool.Release(allHeroEntitys);
            #endregion

            #region 处理对方的技能
            // In cooperative battles the same resets are applied to the partner group's fixed
            // skill and heroes.
            if (isCooperate)
            {
                //底牌技能
                {
                    GeometryEntitySkill skill = pkRoleEntity.GetSkillById((int)BattleDefine.STRATEGY_SKILL.fixed_skillId);
                    if (skill != null)
                    {
                        if (skill.skillId != (int)BattleDefine.STRATEGY_SKILL.play_fixed_skillId)
                        {
                            if (skill.coolingTime > 0)
                            {
                                skill.coolingTime = 0;
                            }
                            if (skill.waitTime > 0)
                            {
                                skill.waitTime = 0;
                            }
                        }
                    }
                }

                allHeroEntitys = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(pkGroupIndex, allHeroEntitys, 0, false);
                //英雄的技能
                foreach (var heroEntity in allHeroEntitys)
                {
                    if (heroEntity.IsSupport() || heroEntity.IsSummon())
                    {
                        foreach (var skill in heroEntity.GetSkills())
                        {
                            if (skill.GetBaseConfig().rel_type == (int)BattleDefine.SkillRelType.initiative)
                            {
                                if (skill.coolingTime > 0)
                                {
                                    skill.coolingTime = 0;
                                }
                                if (skill.waitTime > 0)
                                {
                                    skill.waitTime = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        //主技能
                        {
                            GeometryEntitySkill skill = heroEntity.GetSkillById(heroEntity.GetConfigData().main_skillId);
                            if (skill != null)
                            {
                                if (skill.coolingTime > 0)
                                {
                                    skill.coolingTime = 0;
                                }
                                if (skill.waitTime > 0)
                                {
                                    skill.waitTime = 0;
                                }
                            }
                        }
                    }

                    // 大招
                    {
                        int unionId = heroEntity.entityData.baseId;
                        int skillId;
                        if (BattleDefine.dicHeroBigSkillId.TryGetValue(unionId, out skillId))
                        {
                            GeometryEntitySkill skill = heroEntity.GetSkillById(skillId);
                            if (skill != null)
                            {
                                if (skill.coolingTime > 0)
                                {
                                    skill.coolingTime = 0;
                                }
                                if (skill.waitTime > 0)
                                {
                                    skill.waitTime = 0;
                                }
                            }
                        }
                    }

                }
                FindHeroEntityPool.Release(allHeroEntitys);
            }
            #endregion
            //非技能冷却
            foreach (var _event in battleEntityProxy.eventList.Items())
            {
                var _eventNode = _event.Value;
                var eventId = _eventNode.eventId;
                if (BattleDefine.dicHeroBigSkillEventId.ContainsKey(eventId))
                {
                    _eventNode.ResetCoolingTime();
                }
                if (eventId == 4000351)//对于大天使有特殊的限制
                {
                    _eventNode.ResetAngelBigSkillCoolingTime();
                }
            }
        }

        protected override void OnUpdate(int delta)
        {
            // The three checks below are separate ifs, not else-ifs, so one large delta can move
            // through more than one stage in a single call.
            if (status != PhoenixReveiveStatus.none)
            {
                roleShowTime += delta;
                // At 800 ms the show moves to playUIEffect, shows the configured UI effect, adds
                // buff 6019012 to the role or roles, and adds the activation buff to the center.
                if (roleShowTime >= 800 && status == PhoenixReveiveStatus.roleShow)
                {
                    status = PhoenixReveiveStatus.playUIEffect;

                    showUIEffectId = GetInt("UI特效", 0);
                    if (showUIEffectId != 0)
                    {
                        Vector3 showUIEffectPosition = Vector3.zero;
                        List<int> pos = GetIntList("特效位置");
                        // The effect position is built from the first three values of "特效位置";
                        // without that list it stays at the origin.
                        if (pos != null)
                        {
                            showUIEffectPosition = new Vector3(pos[0], pos[1], pos[2]);
                        }

                        if (battleProxy.IsPvp())
                        {
                            // In pvp, when this group is not the local player's, the effect is
                            // moved down 250 and one more true argument is passed to the
                            // notification.
                            if (!battlePvpProxy.IsMe(groupIndex))
                            {
                                showUIEffectPosition.y -= 250;
                                battleFacade.NotifyEvent("ShowRampartUIEffect", showUIEffectId, showUIEffectPosition, false, groupIndex, true);
                            }
                            else
                            {
                                battleFacade.NotifyEvent("ShowRampartUIEffect", showUIEffectId, showUIEffectPosition, false, groupIndex);
                            }
                        }
                        else
                        {
                            battleFacade.NotifyEvent("ShowRampartUIEffect", showUIEffectId, showUIEffectPosition, false, groupIndex);
                        }
                    }

                    BuffBase.Create(6019012, roleEntity);

                    if (isCooperate)
                    {
                        BuffBase.Create(6019012, pkRoleEntity);
                    }

                    int actBuffId = GetInt("激活buff");
                    if (actBuffId != 0)
                    {
                        BuffBase.Create(actBuffId, centerEntity);
                    }
                }
                // At 3000 ms the show moves to playAction9, where the revive itself is applied.
                if (roleShowTime >= 3000 && status == PhoenixReveiveStatus.playUIEffect)
                {
                    status = PhoenixReveiveStatus.playAction9;

                    if (activeEventId != 0)
                    {
                        Create(activeEventId, new Dictionary<string, object>() { { "groupIndex", groupIndex } });
                    }

                    BuffBase.Create(6019011, roleEntity);

                    if (isCooperate)
                    {
                        BuffBase.Create(6019011, pkRoleEntity);
                    }

                    if (ExistsParams("重置所有免疫次数"))
                    {
                        immuneDmgCount = battleDataProxy.GetOriginWallDamageImmunity(groupIndex);
                    }
                    // On the second revive, both the immunity amount and the center HP are scaled
                    // by reviveAgainPer through BattleHelper.CalPctValue instead of being given in
                    // full.
                    if (reviveAgain)
                    {
                        if (immuneDmgCount != 0)
                        {
                            int gain = BattleHelper.CalPctValue(immuneDmgCount, reviveAgainPer);
                            if (battleProxy.IsSingleTower())
                            {
                                // In a single tower the amount is also added to inherit key 100003
                                // on top of any stored value.
                                int dr = ConfigUtils.GetParamInt(battleTowerCtrl.towerInheritData, 100003, 0);
                                battleTowerCtrl.SetTowerInheritData(100003, gain + dr);
                            }
                            battleHeroEchoAttributeCtrl.ChangeSpecAttr(1034, groupIndex, gain);

                            if (isCooperate)
                            {
                                battleHeroEchoAttributeCtrl.ChangeSpecAttr(1034, pkGroupIndex, gain);
                            }
                        }

                        if (centerEntity != null)
                        {
                            var addHp = BattleHelper.CalPctValue(replyHp, reviveAgainPer);
                            BuffBase.Create(midBuffId, centerEntity, new Dictionary<string, object>() { { "addNum", addHp } });
                        }

                        ResetSkillCD();

                        if (reviveAgainEventId != 0)
                        {
                            Create(reviveAgainEventId, new Dictionary<string, object>() { { "groupIndex", groupIndex } });
                        }

                        // Adding 1000 ms brings the 4900 ms end stage forward, and isRunning is
                        // cleared because no revive follows the second.
                        roleShowTime += 1000;
                        isRunning = false;
                    }
                    else
                    {
                        if (immuneDmgCount != 0)
                        {
                            if (battleProxy.IsSingleTower())
                            {
                                int dr = ConfigUtils.GetParamInt(battleTowerCtrl.towerInheritData, 100003, 0);
                                battleTowerCtrl.SetTowerInheritData(100003, immuneDmgCount + dr);
                            }
                            battleHeroEchoAttributeCtrl.ChangeSpecAttr(1034, groupIndex, immuneDmgCount);

                            if (isCooperate)
                            {
                                battleHeroEchoAttributeCtrl.ChangeSpecAttr(1034, pkGroupIndex, immuneDmgCount);
                            }
                        }

                        // The HP buff is applied only when a center entity exists.
                        if (centerEntity != null)
                        {

                            //原凤凰假死有假的复活效果 仅双人场 小怪会继续攻击 需补加复活效果 防止假死直接死亡
                            if (isCooperate)
                            {
                                battlePvpCtrl.ChangeLife(groupIndex, 1);
                            }
                            BuffBase.Create(midBuffId, centerEntity, new Dictionary<string, object>() { { "addNum", replyHp } });
                        }

                        ResetSkillCD();

                        if (reviveEventId != 0)
                        {
                            Create(reviveEventId, new Dictionary<string, object>() { { "groupIndex", groupIndex } });
                        }

                        // Only the first revive releases the revive skill onto heroes chosen by
                        // step weight.
                        RelReviveSkill();

                        // This branch runs only while reviveAgain is false, so a non-zero
                        // reviveAgainTime allows one more revive window, while zero ends the
                        // event.
                        if (reviveAgainTime != 0 && !reviveAgain)
                        {
                            reviveAgain = true;
                        }
                        else
                        {
                            isRunning = false;
                        }
                    }

                    roleEntity.PlayAnim("action9", 0, false);

                    if (isCooperate)
                    {
                        pkRoleEntity.PlayAnim("action9", 0, false);
                    }
                }
                // At 4900 ms the show ends: the stage returns to none, so deaths are caught again,
                // and the reviving state is cleared on the role or roles.
                if (roleShowTime >= 4900)
                {
                    status = PhoenixReveiveStatus.none;
                    roleShowTime = 0;
                    roleEntity.ClearState(BattleDefine.EntityState.hero_reviving);
                    roleEntity.PlayAnim("stand", 0, false);

                    if (isCooperate)
                    {
                        pkRoleEntity.ClearState(BattleDefine.EntityState.hero_reviving);
                        pkRoleEntity.PlayAnim("stand", 0, false);
                    }
                }
            }

            // The second-revive counter runs only while the event is still active and the second
            // revive is allowed.
            if (isRunning == false)
            {
                return;
            }
            if (reviveAgain)
            {
                reviveTimeCount += delta;
            }
        }


        //英雄突变
        private long OnChangeHeroStepEvent(BattleEventCallParam _param, int eventType)
        {
            // addStar4 latches after the first match, so the first skill is released at most once.
            if (addStar4) { return 0; }
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_param;
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }
            // Only step changes of this group that come from a random merge, for a hero whose
            // career matches checkCareer and whose new step is 4, pass the checks.
            if (param.drawSource != BattleDefine.HeroSource.RandomMerge)
            {
                return 0;
            }
            BattleHeroEntity _hero = (BattleHeroEntity)battleEntityProxy.GetEntity(param.heroUnionId);
            if (_hero == null || _hero.GetConfigData().career != checkCareer)
            {
                return 0;
            }
            if (param.newStep == 4 && !addStar4)
            {
                addStar4 = true;
            }
            else
            {
                return 0;
            }
            if (firstRelSkill != null)
            {
                var args = new List<int>();
                // The first skill is released with an empty target list.
                firstRelSkill.Release(args);
            }
            return 1;
        }

        protected override void OnDestroy()
        {
            // The UI effect is hidden only if one was shown, which happens only after the
            // playUIEffect stage was reached with a non-zero "UI特效".
            if (showUIEffectId != 0)
            {
                battleFacade.NotifyEvent("HideRampartUIEffect", showUIEffectId, 0);
                showUIEffectId = 0;
            }
        }
        /// <summary>
        /// Stages of the revive show in the order OnUpdate moves through them; none means no show
        /// is running and deaths can be caught.
        /// </summary>
        public enum PhoenixReveiveStatus
        {
            none = 0,
            roleShow = 1,
            playUIEffect = 2,
            playAction9 = 3
        }
    }
}
