/*
 * @Description: 增加英雄特殊属性buff，需要解析特殊属性。
 */


using System;
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// Builds one ScSpecAttr from the buff config when it wakes. On execute it pushes that record
    /// into the bound entity's special attribute list, its action skills and passives, and its
    /// summoned children. On destroy it undoes the record only when the "移除还原" parameter is
    /// present, and the undo step depends on the entity kind and the record's way.
    /// </summary>
    public class AddHeroSpecialAttributeBuff : BuffBase
    {
        /// <summary>
        /// Set only at the end of a successful OnExecute. OnDestroy returns early while it is
        /// false, so a buff whose valid condition never passed undoes nothing.
        /// </summary>
        private bool isExcute = false;
        /// <summary>
        /// The single record shared by execute and destroy. Destroy finds it in
        /// entityData.specialAttr by reference equality, so the instance added must be this same
        /// object.
        /// </summary>
        private ScSpecAttr specialAttr;

        /// <summary>
        /// Reads "目标", "方式" and "数值". way holds the id that NameToId gives for the "方式" string, and
        /// that id later decides which handler applies and which undo branch runs.
        /// </summary>
        public override void OnAwake()
        {
            List<int> targets = GetIntList("目标");
            int way = BattleHeroSpecialAttributeCtrl.NameToId[GetString("方式")];
            Int32 value = GetInt("数值");

            Dictionary<string, object> dicArgs = null;
            /**
             * 参数：
             * 是：{111， 22} 这种类型，写死位置的
             * 否：{"概率":222，"本体":{"id":职业}}
             * 
             */
            if (ConfigUtils.IsMixListListDictionary(configParam, "参数"))
            {
                dicArgs = ConfigUtils.GetParamMixListListDictionary(configParam, "参数");
            }
            else
            {
                dicArgs = ConfigUtils.GetParamDictionary(configParam, "参数");
                //延长概率和兵团大小的适配
                if (dicArgs != null && ConfigUtils.ExistsParam(dicArgs, "延长概率"))
                {
                    // The "延长概率" write below goes to the dictionary returned by Copytab, not to
                    // the one read from configParam.
                    dicArgs = CloneUtils.Copytab(dicArgs);
                    // fixValue defaults to 1 here, so without it "延长概率" keeps its value. For
                    // example, 300 with a fixValue of 2 becomes 600.
                    int extraRatio = ConfigUtils.GetParamInt(param, "fixValue", 1);
                    dicArgs["延长概率"] = ConfigUtils.GetParamInt(dicArgs, "延长概率", 0) * extraRatio;
                }
                else if (ConfigUtils.ExistsParam(param, "fixValue"))
                {
                    value *= ConfigUtils.GetParamInt(param, "fixValue", 0);
                }
            }
            specialAttr = new ScSpecAttr();
            specialAttr.way = way;
            specialAttr.target = targets?.ToArray();
            specialAttr.value = value;
            specialAttr.dicArgs = dicArgs;
            // An empty array rather than null, so readers of lev_up_val_ratio can iterate it
            // without a null check.
            specialAttr.lev_up_val_ratio = new int[0];
        }

        /// <summary>
        /// If the valid condition fails, it returns true without applying anything and leaves
        /// isExcute false, which also disables every undo in OnDestroy.
        /// </summary>
        protected override bool OnExecute()
        {
            //检查释放条件
            if (!BuffValid.Instance.IsValid(this, config.valid_cond, new BuffValidParam { entityId = bindEntity.entityData.id }))
            {
                return true;
            }
            //更新英雄特殊属性
            bindEntity.entityData.specialAttr.Add(specialAttr);
            battleFrameActionCtrl.ExecuteHeroSpecialAttrByPlace(bindEntity, specialAttr);
            
            //更新技能
            foreach (GeometryEntitySkill skill in bindEntity.actionSkills.Items())
            {
                battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(skill, specialAttr);
            }

            //更新被动
            foreach (var dicPassiveNode in bindEntity.dicPassive.Items())
            {
                Passive p = dicPassiveNode.Value;
                battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(p, specialAttr);
            }

            //如果召唤物中包含有英雄技能，也需要更新
            var way = specialAttr.way;
            // A null child collection only logs an error, and execution continues to the reset
            // step. Children, when present, get the same skill and passive update as the owner.
            var summonChildEntitys = bindEntity.GetSummonChildEntitys();
            if (summonChildEntitys == null)
            {
                Debug.LogError("summonChildEntitys为空,先做容错,后续断点观察");
            }
            else
            {
                foreach (var entity in summonChildEntitys)
                {
                    //技能
                    foreach (GeometryEntitySkill skill in entity.actionSkills.Items())
                    {
                        battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(skill, specialAttr);
                    }

                    //被动
                    foreach (var dicPassiveNode in entity.dicPassive.Items())
                    {
                        Passive p = dicPassiveNode.Value;
                        battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(p, specialAttr);
                    }

                    // For the two summon ways, each id in target is created as a buff or a passive
                    // on every summoned child. Two children and three targets give six creations.
                    // Other ways only update the children's skills and passives.
                    if (way == (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.addSummonHeroUnitBuff)
                    {
                        foreach (var target in specialAttr.target)
                        {
                            BuffBase.Create(target, entity, null);
                        }
                    }
                    else if (way == (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.addSummonHeroUnitPassive)
                    {
                        foreach (var target in specialAttr.target)
                        {
                            Passive.Create(target, entity, null);
                        }
                    }
                }
            }
            //有些的Buff需要重置状态，比如【谢安之-出战-希望光环】Buff=650065
            ResetSpecialBuff();
            isExcute = true;
            return true;
        }

        /// <summary>
        /// 重置Buff的状态
        /// </summary>
        public void ResetSpecialBuff()
        {
            // A "重置BuffId" of 0 means there is nothing to reset. The ?. skips the call when the
            // entity has no buff with that id.
            int id = GetInt("重置BuffId");
            if (id == 0)
            {
                return;
            }
            bindEntity.GetBuffById(id)?.ResetBuff();
        }

        /// <summary>
        /// There are three gates before any undo: the buff actually executed, a battle is running,
        /// and "移除还原" is configured. Without "移除还原", the record and its effects stay on the entity
        /// after the buff ends.
        /// </summary>
        protected override void OnDestroy()
        {
            if (!isExcute)
            {
                return;
            }
            //固定秒数的，检查buff立刻移除没有意义，无需做还原操作
            if (!battleProxy.IsBattle())
            {
                return;
            }
            if (ExistsParam("移除还原"))
            {
                EntityData entity = bindEntity.entityData;
                //还原英雄特殊属性
                if (entity.specialAttr != null)
                {
                    // Removes only the first entry that is reference-equal to this buff's record,
                    // then stops.
                    for (int i = 0; i < entity.specialAttr.Count; i++)
                    {
                        if (entity.specialAttr[i] == specialAttr)
                        {
                            entity.specialAttr.RemoveAt(i);
                            break;
                        }
                    }
                }
                //还原技能和被动
                var type = (BattleHeroSpecialAttributeCtrl.HandlesEnum)specialAttr.way;
                var value = specialAttr.value;
                // For role strategy entities, three ways are reversed by applying -value to each
                // target skill id. The value is the one stored at awake, already scaled by
                // fixValue there.
                if (bindEntity.IsRoleStrategy())
                {

                    // 士兵战术
                    if (type == BattleHeroSpecialAttributeCtrl.HandlesEnum.changeSkillDmgFactorPermillage)
                    {
                        foreach (int id in specialAttr.target)
                        {
                            bindEntity.ChangeSkillExtraDmgFactor(id, -value);
                        }
                    }
                    // 暴击伤害倍率
                    else if (type == BattleHeroSpecialAttributeCtrl.HandlesEnum.changeSkillCritDmgPermillage)
                    {
                        foreach (int id in specialAttr.target)
                        {
                            bindEntity.ChangeSkillCritDmgFactor(id, -value);
                        }
                    }
                    // 基础伤害
                    else if (type == BattleHeroSpecialAttributeCtrl.HandlesEnum.changeSkillTotalDmgFactorPermillage)
                    {
                        foreach (int id in specialAttr.target)
                        {
                            bindEntity.ChangeSkillTotalDmgFactor(id, -value);
                        }
                    }
                }
                else if (bindEntity.IsStrategyUnit())
                {
                    // Only changeSkillDmgFactorPermillage is reversed for strategy units. When
                    // fixValue is present, it is used as the amount to subtract in place of the
                    // stored value.
                    if (type == BattleHeroSpecialAttributeCtrl.HandlesEnum.changeSkillDmgFactorPermillage)
                    {
                        if (ConfigUtils.ExistsParam(param, "fixValue"))
                        {
                            value = ConfigUtils.GetParamInt(param, "fixValue", 0);
                        }
                        foreach (int id in specialAttr.target)
                        {
                            bindEntity.ChangeSkillExtraDmgFactor(id, -value);
                        }
                    }
                }
                else
                {
                    // Starts true, and each branch below that reverses its own effect sets it
                    // false. Skill levels are therefore re-upgraded only for
                    // changeSkillTotalDmgFactorPermillage and for ways with no branch here.
                    bool resetSkillCov = true;
                    //士兵技能伤害提升
                    if (type == BattleHeroSpecialAttributeCtrl.HandlesEnum.addSummonHeroUnitBuff)
                    {
                        // For addSummonHeroUnitBuff, every buff with a target id on every summoned
                        // child is marked for removal. This mirrors the creation done in
                        // OnExecute.
                        var summonEntity = bindEntity.GetSummonChildEntitys();
                        foreach (var item in summonEntity)
                        {
                            foreach (int id in specialAttr.target)
                            {
                                BuffBase buff = item.GetBuffById(id);
                                if (buff != null)
                                {
                                    buff.SetRemove(true);
                                }
                            }
                        }
                        resetSkillCov = false;//计算士兵特殊Buff时，不应该重置士兵技能数值
                    }
                    //技能充能额外暴击
                    else if (type == BattleHeroSpecialAttributeCtrl.HandlesEnum.changeSkillAppendCrit)
                    {
                        foreach (int id in specialAttr.target)
                        {
                            bindEntity.ChangeSkillSpendCrit(id, -value);
                        }
                        resetSkillCov = false;
                    }
                    //特定技能必暴击
                    else if (type == BattleHeroSpecialAttributeCtrl.HandlesEnum.setSkillCertainCrit)
                    {
                        foreach (int id in specialAttr.target)
                        {
                            bindEntity.SetSkillCertainCrit(id, false);
                        }
                        resetSkillCov = false;
                    }
                    //增加英雄伤害
                    else if (type == BattleHeroSpecialAttributeCtrl.HandlesEnum.changeHeroDmgFactorPermillage)
                    {
                        bindEntity.ChangeHeroExtraDmgFactor(-value);
                        resetSkillCov = false;
                    }
                    else if (type == BattleHeroSpecialAttributeCtrl.HandlesEnum.changeSkillCDPercentNoCond)
                    {
                        foreach (var skill in bindEntity.actionSkills.Items())
                        {
                            if (skill.GetBaseConfig().is_cd_skill == 0)
                            {
                                continue;
                            }
                            // The percent way converts to permille for the cooldown factor, so a
                            // value of 20 subtracts 200. Attack speed gets -20 in its second slot.
                            // Skills with is_cd_skill equal to 0 are skipped.
                            bindEntity.ChangeSkillCoolingTimeFactor(skill.skillId, -value * 10);
                            bindEntity.ChangeSkillExtraAtkSpeed(skill.skillId, 0, -value, 0);
                        }
                        resetSkillCov = false;
                    }
                    else if (type == BattleHeroSpecialAttributeCtrl.HandlesEnum.changeSkillCDPermillageNoCond)
                    {
                        foreach (var skill in bindEntity.actionSkills.Items())
                        {
                            if (skill.GetBaseConfig().is_cd_skill == 0)
                            {
                                continue;
                            }
                            // The permille way subtracts the value unchanged from the cooldown
                            // factor and puts -value in the third attack speed slot, again
                            // skipping skills with is_cd_skill equal to 0.
                            bindEntity.ChangeSkillCoolingTimeFactor(skill.skillId, -value);
                            bindEntity.ChangeSkillExtraAtkSpeed(skill.skillId, 0, 0, -value);
                        }
                        resetSkillCov = false;
                    }
                    // 暴击伤害倍率
                    else if (type == BattleHeroSpecialAttributeCtrl.HandlesEnum.changeSkillCritDmgPermillage)
                    {
                        foreach (int id in specialAttr.target)
                        {
                            bindEntity.ChangeSkillCritDmgFactor(id, -value);
                        }
                        resetSkillCov = false;
                    }
                    // 基础伤害倍率
                    else if (type == BattleHeroSpecialAttributeCtrl.HandlesEnum.changeSkillTotalDmgFactorPermillage)
                    {
                        foreach (int id in specialAttr.target)
                        {
                            bindEntity.ChangeSkillTotalDmgFactor(id, -value);
                        }
                    }
                    //重新调整英雄技能等级信息（因为改变Buff的时候，会消耗很多次技能充能充能）
                    if (resetSkillCov && specialAttr.target != null && specialAttr.way != (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.changeHeroCarMaxSteerRate)
                    {
                        foreach (var skill in bindEntity.actionSkills.Items())
                        {
                            skill.UpgradeSkillLevel(skill.skillLev);
                        }
                    }
                }
            }
        }

        protected override void OnReset()
        {
        }
    }
}
