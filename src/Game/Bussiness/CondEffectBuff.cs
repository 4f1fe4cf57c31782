/*
 * Manages a visual effect on the bound entity, chosen by the 方式 config. 数量 picks an effect id from
 * [min, max, id] ranges matched against the heroNum param, and swaps the existing effect on awake
 * and on reset. 隐藏 and 显示 hide the effect at awake, then on execute show or hide it depending on
 * whether the buff's valid condition holds. 天使翅膀 chooses a wing effect from whether the hero was
 * ever held and whether a team angel effect is set. 场景特效 plays a one-off scene effect at the
 * entity, and every mode except 天使翅膀 can also play a sound.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class CondEffectBuff : BuffBase
    {
        private bool isAngel;
        private int wingEffectId;

        public override void OnAwake()
        {
            if (GetString("方式") == "数量")
            {
                int effectId = 0;
                foreach (var value in ConfigUtils.GetParamIntArrayArray(configParam, "条件"))
                {
                    // Ranges are inclusive and the first match wins, so heroNum 4 with
                    // [[1,3,a],[4,6,b]] selects b.
                    if (ConfigUtils.GetParamInt(param, "heroNum", 0) >= value[0] &&
                        ConfigUtils.GetParamInt(param, "heroNum", 0) <= value[1])
                    {
                        effectId = value[2];
                        break;
                    }
                }

                // The effect is swapped only when one already exists and the count calls for a
                // different one; the old one is deleted first.
                if (effectId != 0 && effect != null)
                {
                    if (effectId != effect.configId)
                    {
                        effect.DeleteMe();
                        effect = new UnitEffect(groupIndex);
                        effect.SetConfig(effectId);
                        effect.BindEntity(bindEntity);
                        effect.Play();
                    }
                }
            }
            else if (GetString("方式") == "隐藏" || GetString("方式") == "显示")
            {
                HideEffect();
            }else if (GetString("方式") == "天使翅膀")
            {
                isAngel = true;
                
                // This default wing id also serves as the fallback key into WingSpecEffectId.
                wingEffectId = 921079;
                
                
            }
        }

        protected override void OnReset()
        {
            if (GetString("方式") == "数量")
            {
                int effectId = 0;
                foreach (var value in ConfigUtils.GetParamIntArrayArray(configParam, "条件"))
                {
                    var times = ConfigUtils.GetParamInt(param, "heroNum", 0);
                    // Same range matching as in OnAwake, re-run with the current heroNum.
                    if (times >= value[0] && times <= value[1])
                    {
                        effectId = value[2];
                        break;
                    }
                }

                if (effectId != 0 && effect != null)
                {
                    if (effectId != effect.configId)
                    {
                        effect.DeleteMe();
                        effect = new UnitEffect(groupIndex);
                        effect.SetConfig(effectId);
                        effect.BindEntity(bindEntity);
                        effect.Play();
                    }
                }
            }
        }

        protected override bool OnExecute()
        {
            if(isAngel)
            {
                var finalUse = 0;
                var selfEntity = (BattleHeroEntity) bindEntity;
                //战场上角色是否拥有过该名英雄
                var isUsedOnce = BuffBase.battlePvpProxy.IsAngelPossessId(selfEntity);
                //队伍正在使用的surface形象
                var angelId = selfEntity.GetEntityData().angelEffectId;
                //是否启用队伍形象
                var isUsingTeam = selfEntity.GetEntityData().angelEffectId != 0;
                // Both true looks up the team angel id in WingSpecEffectId, falling back to the
                // entry for wingEffectId, which must therefore exist. Only held gives
                // wingEffectId, only team gives angelId itself, and neither gives 0, which deletes
                // any current effect.
                if (isUsedOnce & isUsingTeam)
                {
                    if (BuffDefine.WingSpecEffectId.ContainsKey(angelId))
                        finalUse = BuffDefine.WingSpecEffectId[angelId];
                    else
                        finalUse = BuffDefine.WingSpecEffectId[wingEffectId];
                }
                else if (isUsedOnce && !isUsingTeam)
                    finalUse = wingEffectId;
                else if (!isUsedOnce && isUsingTeam)
                    finalUse = angelId;
                
                if (finalUse != 0)
                {
                    if (effect != null)
                    {
                        if (finalUse != effect.configId)
                        {
                            effect.DeleteMe();
                            effect = null;
                            effect = new UnitEffect(base.groupIndex);
                            effect.SetConfig(finalUse);
                            effect.BindEntity(this.bindEntity);
                            effect.Play();
                        }
                    }
                    else
                    {
                        effect = new UnitEffect(groupIndex);
                        effect.SetConfig(finalUse);
                        effect.BindEntity(bindEntity);
                        effect.Play();
                    }
                    // Showing a wing also deletes the effect of buff 4030111 on this entity, if it
                    // has one.
                    var redBuff = bindEntity.GetBuffById(4030111);
                    if (redBuff != null&&redBuff.effect != null)
                    {
                        redBuff.effect.DeleteMe();
                        redBuff.effect = null;
                    }
                }
                else if (effect != null)
                {
                    effect.DeleteMe();
                    effect = null;
                }

                // The wing mode returns here, skipping the scene effect, visibility and sound
                // steps.
                return true;
            }

            if (GetString("方式") == "场景特效")
            {
                var sceneEffectId = ConfigUtils.GetParamInt(configParam, "特效配置ID", 0);
                if (sceneEffectId != 0)
                {
                    var position = bindEntity.GetRenderPos();
                    var sceneEffect = new SceneEffect(bindEntity.entityData.groupIndex);
                    sceneEffect.Play(position,sceneEffectId);
                    if (GetString("特效缩放") == "实体")
                    {
                        // With 特效缩放 set to 实体, the scene effect is scaled uniformly by the
                        // entity's effectScale.
                        float scale = bindEntity.effectScale;
                        sceneEffect.SetScale(scale, scale, scale);
                    }
                    EffectManager.Instance.AddHostingEffect(sceneEffect);
                }
            }

            // 隐藏 hides while the valid condition holds and shows otherwise; 显示 does the reverse.
            // The condition is evaluated with a fresh BuffValidParam.
            if (GetString("方式") == "隐藏")
            {
                bool valid = BuffValid.Instance.IsValid(this, config.valid_cond, new BuffValidParam());
                if (valid)
                {
                    HideEffect();
                }
                else if (!valid)
                {
                    ShowEffect();
                }
            }
            else if (GetString("方式") == "显示")
            {
                bool valid = BuffValid.Instance.IsValid(this, config.valid_cond, new BuffValidParam());
                if (valid)
                {
                    ShowEffect();
                }
                else if (!valid)
                {
                    HideEffect();
                }
            }
            var soundId = GetInt("音效ID",0);
            if (soundId!=0)
            {
                // The sound plays only when battlePvpProxy allows this sound id for the entity's
                // group.
                if(BuffBase.battlePvpProxy.IsPlaySound(bindEntity.entityData.groupIndex,soundId))
                    CSSoundManager.Instance.PlaySkill(soundId, false, false, false);
            }
            return true;
        }

        protected override void OnDestroy()
        {
        }
    }
}
