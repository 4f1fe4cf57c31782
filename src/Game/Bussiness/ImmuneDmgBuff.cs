/*
 * Decides, through an immune_dmg event callback, whether a hit on the bound entity is negated.
 * OnAwake registers CheckImmuneDmg and caches the probabilities and the career rule.
 * CheckImmuneDmg first lets fire damage or a matching attacker career remove the buff or change
 * prob, then answers by "伤害方式": ballistic skills or buffs, or any hit subject to prob. prob is a
 * field, so a change made in one call carries over to later calls.
 */
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;


namespace Game.Bussiness
{
    public class ImmuneDmgBuff : BuffBase
    {
        int dmgFireRemoveProb;
        int addBuffProb;
        int addBuffID;
        int prob;
        Dictionary<string, object> beCareerDmgParam;

        public override void OnAwake()
        {
            var eventParam = new BattleEventParam()
            {
                entityId = bindEntity.entityData.id,
                skillId = ConfigUtils.GetParamInt(configParam, "技能ID"),
                callParam = CheckImmuneDmg
            };
            AddEvent(BattleDefine.Event.immune_dmg, eventParam);

            dmgFireRemoveProb = GetInt("火系伤害移除概率");
            addBuffProb = GetInt("添加BUFF概率");
            addBuffID = GetInt("BUFFID");
            prob = GetInt("概率");
            beCareerDmgParam = GetDictionary("受职业伤害参数");
        }

        /// <summary>
        /// Returns 0 when the validity check fails or the career rule removes the buff; otherwise
        /// it returns OptResult.True or OptResult.False cast to long.
        /// </summary>
        public long CheckImmuneDmg(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventCheckImmuneDmgCallParam)_param;
            int targetId = param.targetId ?? default(int);
            if (!BuffValid.Instance.IsValid(this, config.valid_cond, new BuffValidParam() { entityId = targetId, targetId = targetId }))
            {
                return 0;
            }
            //火 buff移除检测
            if (dmgFireRemoveProb != 0)
            {
                // Fire removal does not return, so the current hit is still evaluated and may
                // still be negated.
                if (param.heroDmgType == BattleDefine.HeroDmgType.fire && BattleHelper.ProbPctValue(dmgFireRemoveProb))
                {
                    SetRemove();
                }
            }
            //优先检测是否存在受某个职业的伤害
            if (beCareerDmgParam != null)
            {
                // The "职业" name must be a key of CareerNameToTag. The rule acts only when the
                // attacker is a hero of that career.
                int careerTag = HeroEnum.CareerNameToTag[ConfigUtils.GetParamString(beCareerDmgParam, "职业")];
                var entity = battleEntityProxy.GetEntity(param.atkId ?? default(int));
                if (entity != null && entity.IsHero())
                {
                    var heroEntity = entity as BattleHeroEntity;
                    if (heroEntity.GetConfigData().career == careerTag)
                    {
                        string operation = ConfigUtils.GetParamString(beCareerDmgParam, "操作");
                        if (operation == "移除")
                        {
                            SetRemove();
                            return 0;
                        }
                        else if (operation == "修改概率" && prob != 0)
                        {
                            // prob changes only when it is nonzero, so a buff without a prob stays
                            // unconditional. At or below zero the buff is removed, but this hit
                            // still goes through the checks below.
                            prob += ConfigUtils.GetParamInt(beCareerDmgParam, "数值");
                            if (prob <= 0)
                            {
                                SetRemove();
                            }
                        } 
                    }
                }
            }
            //回调 技能or buff是否免伤
            string dmgWay = ConfigUtils.GetParamString(configParam, "伤害方式");
            // Ballistic mode negates a hit whose skill, or else whose buff, has is_ballistic 1; it
            // counts an execution and shows the immune effect. Any other hit falls through to
            // False.
            if (dmgWay == "弹道")
            {
                SkillInfo skillInfo;
                if (DT.SkillData.data_skill_base.TryGetValue(param.skillId, out skillInfo) && skillInfo.is_ballistic == 1)
                {
                    ShowImmuneEffect();
                    AddExecNum();
                    return (int)OptResult.True;
                }
                else
                {
                    var buffInfo = DT.BuffData.data_buff[param.buffId ?? default(int)];
                    if (buffInfo != null && buffInfo.is_ballistic == 1)
                    {
                        ShowImmuneEffect();
                        AddExecNum();
                        return (int)OptResult.True;
                    }
                } 
            }
            else if (dmgWay == "任意")
            {
                // "任意" mode counts an execution before rolling, so a failed prob roll still
                // counts. It may also add "BUFFID" on its own separate roll.
                AddExecNum();
                if (addBuffProb != 0 && addBuffID != 0 && BattleHelper.ProbPctValue(addBuffProb))
                {
                    BuffBase.Create(addBuffID, bindEntity);
                }
                if (prob != 0)
                {
                    return BattleHelper.ProbPctValue(prob) ? (int)OptResult.True : (int)OptResult.False;
                }
                return (int)OptResult.True;
            }
            return (int)OptResult.False;
        }

        /// <summary>
        /// 免伤特效
        /// </summary>
        public void ShowImmuneEffect()
        {
            // With "特效ID" at 0, nothing is played.
            int immuneEffectId = ConfigUtils.GetParamInt(configParam, "特效ID");
            if (immuneEffectId != 0)
            {
                UnitEffect cur = new UnitEffect(groupIndex);
                cur.SetConfig(immuneEffectId);
                cur.BindEntity(bindEntity);
                cur.Play();
            }
        }

        protected override void OnDestroy()
        {

        }

    }

}
