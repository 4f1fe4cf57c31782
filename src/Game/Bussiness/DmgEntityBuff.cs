/*
 * Applies a configured hit or heal to the bound entity each time the buff executes. OnAwake reads
 * the config once and caches the attribute base value, the lower bound from "上限", the source's
 * base id and group, and flags for HP-based and boss/elite reductions. calDmg turns these into a
 * signed amount: a positive one goes through the heal path, and a negative one plays hit effects.
 * OnExecute calls calDmg, damps repeated heals inside a time window, fills a BattleHitParam and
 * passes it to battleHitResultCtrl.HitResult, then plays unit and scene effects and a sound.
 * poisonFixTime, calPoisonCount and dmgTypeFix carry state from one execution of the same buff
 * instance to the next.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using Unity.Mathematics;
using UnityEngine;


namespace Game.Bussiness
{
    public class DmgEntityBuff : BuffBase, ICalDmgAble
    {
        /// <summary>
        /// Calculation mode read from "方式". calDmg branches on it, and a mode calDmg does not list
        /// yields 0, so OnExecute returns without a hit.
        /// </summary>
        string valueCalType;
        /// <summary>
        /// Attribute base value from BuffValueCal.GetAttrValue. calDmg declares a local of the same
        /// name, so calDmg reads this field as this.calValue.
        /// </summary>
        long calValue;
        /// <summary>
        /// Bound from "上限", where 0 means unset. calDmg raises any result below it up to it: with
        /// -500, a computed -800 becomes -500.
        /// </summary>
        long maxValue;
        BattleDefine.HeroDmgType dmgAttrType;
        /// <summary>
        /// True when "数值属性" is "最大血量" or "血量". In the "百分比" mode only such HP-based values count as
        /// real damage and get the monster-type reduction.
        /// </summary>
        bool isChangeByHpAttr;
        /// <summary>
        /// Set when the target is a boss or elite and the source entity exists and is neither.
        /// HP-based modes then divide the amount by 20, or by "对Boss减益" in one mode.
        /// </summary>
        bool isReduceByMonsterType;
        /// <summary>
        /// Once the "修正条件" check sets this, it stays true, so later calls keep returning "修正固定值"
        /// without checking the hit window again.
        /// </summary>
        bool dmgTypeFix;
        /// <summary>
        /// Frame of the first calDmg call under the poison ramp; 0 means the frame is not yet
        /// recorded.
        /// </summary>
        int poisonFixTime;
        /// <summary>
        /// Count of poison increases applied so far. Each call multiplies its increase by this
        /// count before bumping it.
        /// </summary>
        int calPoisonCount;
        /// <summary>
        /// Set when "伤害飘字" is "斩杀". OnExecute then switches the text to crit unless the hit takes
        /// HP to zero or below.
        /// </summary>
        bool isKillMonster = false;
        BattleDefine.DmgShow dmgShow = BattleDefine.DmgShow.none;

        public override void OnAwake()
        {
            isBuffChangeHp = true;
            // A buff limited to non-boss targets removes itself on a boss and returns before any
            // other field is read, so those fields keep their defaults.
            if (ConfigUtils.GetParamString(configParam, "目标类型") == "非BOSS" && FindEntityUtils.IsBoss(bindEntity))
            {
                SetRemove(true);
                return;
            }
            valueCalType = ConfigUtils.GetParamString(configParam, "方式");
            AssertExUtils.IsTrue(valueCalType != null, "Buff参数不存在属性增加方式[BuffId.{0}][方式.{1}]", buffId, valueCalType);

            // Without "属性类型", dmgAttrType keeps its default enum value. When it is present, it
            // must be a key of HeroDmgNameToType.
            if (!string.IsNullOrEmpty(ConfigUtils.GetParamString(configParam, "属性类型")))
            {
                dmgAttrType = BattleDefine.HeroDmgNameToType[ConfigUtils.GetParamString(configParam, "属性类型")];
            }

            calValue = BuffValueCal.GetAttrValue(this); //eg.属性类型
            maxValue = BuffValueCal.GetAttrValueByConfig(this, ConfigUtils.GetParamDictionary(configParam, "上限"));
            isChangeByHpAttr = ((GetString("数值属性") == "最大血量" || GetString("数值属性") == "血量"));
            // A nonzero bound is replaced according to the "上限" dictionary's own "方式": "固定值"
            // stores its "数值" directly, "百分比" scales the computed bound by that "数值", and any
            // other mode keeps the computed bound.
            if (maxValue != 0)
            {
                var parama = ConfigUtils.GetParamDictionary(configParam, "上限");
                string valueCalTyp = ConfigUtils.GetParamString(parama, "方式");
                if (valueCalTyp == "固定值")
                {
                    maxValue = ConfigUtils.GetParamInt(parama, "数值"); //直接存上下限
                }
                else if (valueCalTyp == "百分比")
                {
                    maxValue = BattleHelper.CalPctValue(maxValue, ConfigUtils.GetParamInt(parama, "数值"));//存上下限
                }
            }
            //触发者取属性(以触发者为数值)
            relGroupIndex = bindEntity.entityData.groupIndex;
            // The source comes from param "entityId". When it is found, its heroBaseId replaces
            // baseId if nonzero, and its group replaces the target's group that was set just
            // above.
            var relEntity = battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(param, "entityId"));
            if (relEntity != null)
            {
                relBaseId = relEntity.entityData.baseId;
                if (relEntity.entityData.heroBaseId != 0)
                {
                    relBaseId = relEntity.entityData.heroBaseId;
                }
                relGroupIndex = relEntity.entityData.groupIndex;
            }
            if (valueCalType == "触发者攻击力百分比")
            {
                if (relEntity != null)
                {
                    relAttr = relEntity.GetTotalAttr(BattleDefine.Attr.phy_atk, config.defense_id);// relAttr是数值 
                }
                // A nonzero "relAtk" in param overrides the source's attack, relBaseId and
                // relGroupIndex, even when the source entity exists.
                if (ConfigUtils.GetParamInt(param, "relAtk") != 0)
                {
                    relAttr = ConfigUtils.GetParamInt(param, "relAtk"); //relAttr = 攻击力
                    relBaseId = ConfigUtils.GetParamInt(param, "relBaseId");
                    relGroupIndex = ConfigUtils.GetParamInt(param, "relGroupIndex");
                }
                // 破防
                if (FindEntityUtils.IsBoss(bindEntity) && relEntity != null)
                {
                    // The boss bonus is added after any "relAtk" override, so it also raises a
                    // passed-in attack value. It needs a source entity that was found.
                    relAttr += relEntity.GetTotalAttr(BattleDefine.Attr.fix_boss_phy, config.defense_id);                 
                }
            }
            //怪物类实体且释放者不是怪物类实体，则伤害减少
            isReduceByMonsterType = FindEntityUtils.IsBossOrElite(bindEntity) && relEntity!=null && !FindEntityUtils.IsBossOrElite(relEntity);
            // Starts the poison increase count at zero for this awake, so the first poison
            // application adds nothing.
            calPoisonCount = 0;
            isKillMonster = ConfigUtils.GetParamString(configParam, "伤害飘字") == "斩杀";
        }

        protected override bool OnExecute()
        {
            // Returns false when valid_cond fails. The check uses the source from param
            // "entityId", or 0 when it is absent, and this target.
            if (!BuffValid.Instance.IsValid(this, config.valid_cond, new BuffValidParam() { entityId = ConfigUtils.GetParamInt(param, "entityId",0), targetId = bindEntity.entityData.id }))
            {
                return false;
            }
            bool isRealDmg;
            // A zero amount counts as executed but produces no hit, effect or sound.
            long calValue = calDmg(out isRealDmg);
            if (calValue == 0)
            {
                return true;
            }
            int releaseId = 0;
            if (ConfigUtils.GetParamInt(param, "entityId") != 0)
            {
                releaseId = ConfigUtils.GetParamInt(param, "entityId");
            }

            // A positive amount on a target at full HP is skipped entirely, including the
            // heal-info bookkeeping below.
            if (calValue > 0 && bindEntity.GetAttr(BattleDefine.Attr.hp) == bindEntity.GetAttr(BattleDefine.Attr.max_hp))
            {
                return true;
            }

            if (calValue > 0)
            {
                // Heal window: elapsed logic frames times 66 is compared against 5000. Inside the
                // window, a heal is scaled by coefficients that depend on how many heals came
                // before it.
                int healEffectIntervalFrame = 5000;

                HealInfo healInfo = bindEntity.GetLastHealInfo();
                int healTargetId = ConfigUtils.GetParamInt(param, "entityId");
                // Heal info is recorded with flag true when none exists yet or the window has
                // passed. A heal that gets scaled records it with false instead.
                if (healInfo == null)
                {
                    bindEntity.ChangeLastHealInfo(true, healTargetId);
                }
                else if ((BattleDefine.logicFrame - healInfo.frame) * 66 <= healEffectIntervalFrame)//时间间隔内治疗不加值
                {
                    BattleBaseEntity sourceEntity = battleEntityProxy.GetEntity(releaseId);

                    // Per-mille source coefficient: 1000 by default, replaced by the first value
                    // of data_chess_const[3] when the healer is a boss or elite.
                    float healTimesCoefficient = 1000f;
                    if (sourceEntity != null && FindEntityUtils.IsBossOrElite(sourceEntity))
                    {
                        healTimesCoefficient = DT.BattleData.data_chess_const[3].GetArrayInt()[0];
                    }
                    List<int> healTimesCoefficientsList = DT.BattleData.data_chess_const[2].GetArrayArrayInt()[0];

                    // healTimes starts from the recorded count and gains one when dicEntitiIds
                    // holds no true entry for this source, then is clamped to the list length. For
                    // example, num 1 with a new source gives 2 and uses the list's second entry.
                    int healTimes = healInfo.num;
                    bool isSameSource;
                    healInfo.dicEntitiIds.TryGetValue(healTargetId, out isSameSource);
                    if (!isSameSource)
                    {
                        healTimes += 1;
                    }
                    if (healTimes > healTimesCoefficientsList.Count)
                    {
                        healTimes = healTimesCoefficientsList.Count;
                    }

                    // A healTimes of 0 leaves the heal unscaled and does not update the heal info.
                    if (healTimes > 0)
                    {
                        // Both factors are per mille, hence the /1,000,000. For example, value
                        // 1000, coefficient 500 and 1000 give 500. The product is computed in
                        // long.
                        calValue = IntMath.Divide(calValue * healTimesCoefficientsList[healTimes - 1] * (long)healTimesCoefficient, 1000000);
                        bindEntity.ChangeLastHealInfo(false, healTargetId);
                    }
                }
                else//改变最近治疗信息
                {
                    bindEntity.ChangeLastHealInfo(true, healTargetId);
                }

            }

            // When "数值千分比条件" is present and its check passes, the amount is scaled by "数值千分比"
            // through CalPerMilValue; otherwise it is unchanged.
            var dmgValueAdjustParams = ConfigUtils.GetParamListListDictionary(configParam, "数值千分比条件");
            if (dmgValueAdjustParams != null)
            {
                //是否加成
                bool isAdd = BuffValid.Instance.IsValid(this, dmgValueAdjustParams, new BuffValidParam() { entityId = ConfigUtils.GetParamInt(param, "entityId",0), targetId = bindEntity.entityData.id });
                if (isAdd)
                {
                    var valueMillPct = GetInt("数值千分比");
                    calValue = BattleHelper.CalPerMilValue(calValue, valueMillPct);
                }
            }
            var battleHitParam = new BattleHitParam();
            battleHitParam.buffId = buffId;
            battleHitParam.skillId = ConfigUtils.GetParamInt(configParam, "技能ID");
            battleHitParam.relBaseId = relBaseId;
            battleHitParam.relGroupIndex = relGroupIndex;
            // An absent "伤害类型" or "伤害飘字" gives none. A present value must be a key of its lookup
            // table.
            battleHitParam.dmgType = ConfigUtils.GetParamString(configParam, "伤害类型") == null
                ? BattleDefine.DmgType.none : BuffDefine.DmgTypeIndex[ConfigUtils.GetParamString(configParam, "伤害类型")];
            battleHitParam.dmgShow = ConfigUtils.GetParamString(configParam, "伤害飘字") == null
            ? BattleDefine.DmgShow.none : BuffDefine.DmgShowIndex[ConfigUtils.GetParamString(configParam, "伤害飘字")];
            battleHitParam.groupIndex = relGroupIndex;
            battleHitParam.resultValue = calValue;
            battleHitParam.dmgAttrType = dmgAttrType;

            battleHitParam.buffCrit = GetInt("概率");
            battleHitParam.extraFixDmg = GetInt("额外固定值");
            battleHitParam.isRealDmg = isRealDmg;
            battleHitParam.isEnergyAtk = ConfigUtils.GetParamBool(param, "isEnergyAtk");
       
            battleHitParam.addBuffSkillId = ConfigUtils.GetParamInt(param, "addBuffSkillId");

            // For a kill-style buff, the kill text is kept only when the hit brings HP to zero or
            // below. For example, HP 100 and amount -80 leave 20, so crit text is shown instead.
            if (isKillMonster && bindEntity.GetAttr(BattleDefine.Attr.hp) + calValue > 0)
            {
                 battleHitParam.dmgShow = BattleDefine.DmgShow.crit;
            }

            int effectId = ConfigUtils.GetParamInt(configParam, "执行特效ID");
            // Stacking-result buffs hide the damage text below "表现变化层数" layers; at or above it,
            // "层数执行特效ID" replaces the effect when set. The interval time applies from "间隔变化层数"
            // layers up and is set back to 0 below that.
            if (overlayType == BuffDefine.Overlay.overlay_result)
            {
                int showEffectOverlayNum = ConfigUtils.GetParamInt(configParam, "表现变化层数");
                if (showEffectOverlayNum != 0 && overlayNum < showEffectOverlayNum)
                {
                    battleHitParam.dmgShow = BattleDefine.DmgShow.none;
                }
                else if (ConfigUtils.GetParamInt(configParam, "层数执行特效ID") != 0)
                {
                    effectId = ConfigUtils.GetParamInt(configParam, "层数执行特效ID");
                }
                int intervalOverlayNum = ConfigUtils.GetParamInt(configParam, "间隔变化层数");
                if (intervalOverlayNum != 0 && overlayNum >= intervalOverlayNum)
                {
                    tempNeedIntervalTime = ConfigUtils.GetParamInt(configParam, "间隔变化时间");
                }
                else
                {
                    tempNeedIntervalTime = 0;
                }
            }
            // A hit from a mushroom summon is credited to its relId when that is nonzero. The cast
            // to GridSummonEntityData throws InvalidCastException for any other entity data type.
            if (releaseId != 0)
            {
                var releaseIdEntity = battleEntityProxy.GetEntity(releaseId);
                if (releaseIdEntity != null && releaseIdEntity.entityData.isMushroom)
                {
                    var entityData = (GridSummonEntityData)releaseIdEntity.entityData;
                    releaseId = entityData.relId != 0 ? entityData.relId : releaseId;
                }
            }
            // With "不给钱" present, the target must be a BattleNpcEntity, or the cast throws.
            if (ExistsParam("不给钱"))
            {
                ((BattleNpcEntity)bindEntity).GetEntityData().isNotAddSp = true;
            }

            // releaseId stays 0 when param has no "entityId".
            battleHitResultCtrl.HitResult(releaseId, bindEntity.entityData.id, BattleDefine.HitType.buff, battleHitParam);
            // Only a negative result plays a hit effect: "受击特效ID" with "受击特效时长" when set,
            // otherwise the common hit effect.
            if (battleHitParam.resultValue < 0)
            {
                var effectHitId = GetInt("受击特效ID");
                if (effectHitId != 0)
                {
                    battleEffectCtrl.PlayHitEffect(releaseId, bindEntity.entityData.id, effectHitId, 0, false, GetInt("受击特效时长"));
                }
                else
                {
                    battleEffectCtrl.PlayHitEffect(releaseId, bindEntity.entityData.id, BattleDefine.commonHitEffectId, 0, false);
                }
            }
            if (effectId != 0)
            {
                UnitEffect unitEffect = new UnitEffect(groupIndex);
                unitEffect.SetConfig(effectId);
                unitEffect.BindEntity(bindEntity);
                unitEffect.Play();
            }
            var playEffectPos = this.bindEntity.GetRenderPos();
            int sceneEffectId = ConfigUtils.GetParamInt(configParam, "场景特效ID");
            // The scene effect needs a nonzero relGroupIndex. With 0 it logs an error and plays
            // nothing.
            if (sceneEffectId != 0)
            {
                if (relGroupIndex != 0)
                {
                    SceneEffect sceneEffect = new SceneEffect(relGroupIndex);
                    sceneEffect.Play(playEffectPos, sceneEffectId);
                    EffectManager.Instance.AddHostingEffect(sceneEffect);
                }
                else
                {
                    PrintUtils.LogErrorFormat("必须传入groupIndex,[entityId.{0}][baseId.{1}]", ConfigUtils.GetParamInt(param, "entityId"), relBaseId);
                }
            }
            int soundId = GetInt("音效ID");
            if (soundId != 0)
            {
                // The sound plays only when battlePvpProxy allows it for this buff's group.
                if (battlePvpProxy.IsPlaySound(groupIndex, soundId))
                {
                    CSSoundManager.Instance.PlaySkill(soundId, false, false, false);
                }
            }
            return true;
        }

        /// <summary>
        /// Each call counts as one application: it advances poisonFixTime, calPoisonCount and
        /// dmgTypeFix and rolls the double-damage chances. The steps run in this order: the poison
        /// ramp on the raw value, the mode calculation, valueMul, the bound, the stack multiplier,
        /// the fixed-value overrides, then the poison increase and doubling.
        /// </summary>
        public long calDmg(out bool isRealDmg)
        {
            long calValue = 0;
            isRealDmg = false;
            // addNum defaults to 1 and multiplies "数值" before any other step.
            int addNum = ConfigUtils.GetParamInt(param, "addNum", 1);
            int value = ConfigUtils.GetParamInt(configParam, "数值") * addNum;
            // The poison ramp runs only when all three params exist. The first call records the
            // frame and leaves the value alone. Later calls add "每次增伤" percent for each full
            // "增伤时间" period, capped at "增伤最大值". For example, 30 frames give 1980; with a period of
            // 1000 that is 1 step, so step 10 and cap 50 give 110, and 200 becomes 220.
            if (ExistsParam("增伤时间") && ExistsParam("增伤最大值") && ExistsParam("每次增伤"))
            {
                if (poisonFixTime == 0)
                {
                    poisonFixTime = BattleDefine.logicFrame;
                }
                else
                {
                    var poisonTime = IntMath.Divide((BattleDefine.logicFrame - poisonFixTime) * 66, GetInt("增伤时间"));

                    if (poisonTime > 0)
                    {
                        var addPercent = math.min(GetInt("每次增伤") * poisonTime, GetInt("增伤最大值"));
                        addPercent = addPercent + 100;
                        //毒伤害
                        value = IntMath.Divide(value * addPercent, 100);
                    }
                }
            }

            // A nonzero attribute base value selects the first group of modes. Otherwise the modes
            // read the target's current or max HP, or the source's attack.
            if (this.calValue != 0)
            {
                if (valueCalType == "固定值")
                {
                    calValue = value;
                    isRealDmg = true;
                }
                else if (valueCalType == "百分比")
                {
                    calValue = BattleHelper.CalPctValue(this.calValue, value);
                    if (isChangeByHpAttr)
                    {
                        isRealDmg = true;
                        // Here only HP-based values count as real damage, and only they are
                        // divided by 20 for the monster-type reduction.
                        if (isReduceByMonsterType)
                        {
                            calValue = IntMath.Divide(calValue, 20);
                        }
                    }
                }
            }
            else
            {
                if (valueCalType == "固定值")
                {
                    calValue = value;
                    isRealDmg = true;
                }
                else if (valueCalType == "剩余血量百分比")
                {
                    isRealDmg = true;
                    calValue = BattleHelper.CalPctValue(bindEntity.GetAttr(BattleDefine.Attr.hp), value);
                    if (isReduceByMonsterType)
                    {
                        // Only this mode lets "对Boss减益" replace the divisor 20.
                        int dmgReduceRatio = ExistsParam("对Boss减益") ? GetInt("对Boss减益") : 20;
                        calValue = IntMath.Divide(calValue, dmgReduceRatio);
                    }
                }
                else if (valueCalType == "剩余血量千分比")
                {
                    isRealDmg = true;
                    calValue = BattleHelper.CalPerMilValue(bindEntity.GetAttr(BattleDefine.Attr.hp), value);
                    if (isReduceByMonsterType)
                    {
                        calValue = IntMath.Divide(calValue, 20);
                    }
                }
                else if (valueCalType == "最大血量百分比")
                {
                    isRealDmg = true;
                    calValue = BattleHelper.CalPctValue(bindEntity.GetAttr(BattleDefine.Attr.max_hp), value);
                    if (isReduceByMonsterType)
                    {
                        calValue = IntMath.Divide(calValue, 20);
                    }
                    // The extra fixed value is added after the reduction, so it is not divided.
                    if (ConfigUtils.GetParamInt(configParam, "额外固定值") != 0)
                    {
                        calValue += ConfigUtils.GetParamInt(configParam, "额外固定值");
                    }
                }
                else if (valueCalType == "最大血量千分比")
                {
                    isRealDmg = true;
                    calValue = BattleHelper.CalPerMilValue(bindEntity.GetAttr(BattleDefine.Attr.max_hp), value);
                    if (isReduceByMonsterType)
                    {
                        calValue = IntMath.Divide(calValue, 20);
                    }
                    if (ConfigUtils.GetParamInt(configParam, "额外固定值") != 0)
                    {
                        calValue += ConfigUtils.GetParamInt(configParam, "额外固定值");
                    }
                }
                else if (valueCalType == "触发者攻击力百分比")
                {
                    // Results based on the source's attack are not marked as real damage.
                    calValue = BattleHelper.CalPctValue(relAttr, value);
                }
            }
            // A nonzero valueMul multiplies the result before the bound is applied.
            if (ConfigUtils.GetParamInt(param, "valueMul") != 0)
            {
                calValue *= ConfigUtils.GetParamInt(param, "valueMul");
            }
            if (maxValue != 0 && calValue < maxValue)
            {
                calValue = maxValue;
            }
            // The stack multiplier comes after the bound, so the bound limits each layer rather
            // than the total.
            if (overlayType == BuffDefine.Overlay.overlay_result)
            {
                calValue *= overlayNum;
            }

            if (!dmgTypeFix)
            {
                if (ExistsParam("修正条件"))
                {
                    BattleDefine.HeroDmgType hdt = BattleDefine.HeroDmgNameToType[this.GetString("修正伤害类型")];
                    int dmgFrame = this.bindEntity.GetDmgTypeHitFrame(hdt);
                    // The correction applies when the target took a "修正伤害类型" hit within "时间"
                    // (frames times 66) and "修正固定值" exists. It replaces the amount rather than
                    // scaling it.
                    if (dmgFrame != 0 && (BattleDefine.logicFrame - dmgFrame) * 66 <= this.GetInt("时间") && ExistsParam("修正固定值"))
                    {
                        calValue = this.GetInt("修正固定值");
                        dmgTypeFix = true;
                    }
                }
            }
            if (dmgTypeFix && ExistsParam("修正固定值"))
            {
                calValue = this.GetInt("修正固定值");
            }

            // When the target carries the poison sign buff, "中毒削弱至" replaces everything computed
            // so far.
            if (ExistsParam("中毒削弱至"))
            {
                if (bindEntity.ExistSignBuff(BuffDefine.SpecType.poison))
                {
                    calValue = this.GetInt("中毒削弱至");
                }
            }
            //毒伤害增幅觉醒额外增幅
            if (config.spec_type == (int)BuffDefine.SpecType.poison)
            {
                // Each poison application adds calPoisonCount times the per-mille share. The first
                // adds nothing and the third adds twice the share.
                Dictionary<string, object> poisonIncreaseValueDict = battleHeroEchoAttributeCtrl.GetNextPoisonDmgIncrease(relGroupIndex);
                if (poisonIncreaseValueDict != null && ConfigUtils.ExistsParam(poisonIncreaseValueDict, "value"))
                {
                    calValue += calPoisonCount * BattleHelper.CalPerMilValue(calValue, ConfigUtils.GetParamInt(poisonIncreaseValueDict, "value"));
                    calPoisonCount++;
                }
                Dictionary<string, object> poisonDoubleDmgProbDict = battleHeroEchoAttributeCtrl.GetPoisonDoubleDmgProb(relGroupIndex);
                if (poisonDoubleDmgProbDict != null)
                {
                    bool isPoisonIncreaseDmg = false;
                    // The amount doubles at most once, because the loop stops at the first roll
                    // that succeeds.
                    foreach (int prob in ConfigUtils.GetParamIntList(poisonDoubleDmgProbDict, "probList"))
                    {
                        if (BattleHelper.ProbPctValue(prob))
                        {
                            isPoisonIncreaseDmg = true;
                            break;
                        }
                    }
                    if (isPoisonIncreaseDmg)
                    {
                        calValue = 2 * calValue;
                    }
                }
            }

            return calValue;
        }
    }

}
