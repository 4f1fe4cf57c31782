/*
 * Plays out a battle unit's death, then deletes the unit. Without animation it shows a die effect
 * and deletes the unit from the effect's callback, or deletes it at once. With animation it plays
 * either a dissolve sequence, for hero-summoned monsters whose model is listed, or the configured
 * death animation. Either way a timer then calls DieAnimComplete, which removes the unit,
 * sometimes after a die effect. Animated actions sit in the static dieActions set, so Remove can
 * cancel and delete them all together.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Game;
using Game.Bussiness;
using Game.Logic;
using Game.BussinessData;
using System.Linq;

namespace Game.Bussiness
{
    public class UnitDieAction : BaseClass
    {
        /// <summary>
        /// Holds actions started with animation; each one leaves the set in __delete.
        /// </summary>
        static HashSet<UnitDieAction> dieActions = new HashSet<UnitDieAction>();
        /// <summary>
        /// Maps model id to dissolve effect config id. It also decides which hero-summoned monsters
        /// take the dissolve path.
        /// </summary>
        private static readonly Dictionary<int, int> dicUnitModelIdDissolveEffectConfigId = new Dictionary<int, int>()
        {
            [202100] = 920028,
            [212100] = 920028,

            [206300] = 920028,
            [216300] = 920028,

            [750001] = 920028,
            [750003] = 920028,

            [207500] = 920028,
            [217500] = 920028,

            [109004] = 930009,
            [109003] = 930009,
            [109005] = 930009,
        };
        private BattleBaseEntity bindEntity;
        private bool isPlayAnim;
        private bool isPlayEffect;
        private TimerAction timer;
        private TimerAction playDissolveAnimTimer;
        private CSLeanBase dissolveAnim;

        private BattleProxy battleProxy;
        private BattleEntityProxy battleEntityProxy;
        private UnitEffect dissolveEffect;

        private void OnLuaReload()
        {
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
        }

        public static void Stop()
        {
        }

        /// <summary>
        /// Iterates a snapshot, because deleting an action removes it from the set. Each action has
        /// its timers cancelled and its unit deleted before the action itself is deleted.
        /// </summary>
        public static void Remove()
        {
            foreach (var dieAction in dieActions.ToList())
            {
                dieAction.StopTimer();
                dieAction.RemoveObject();
                dieAction.DeleteMe();
            }
            dieActions.Clear();
        }

        public UnitDieAction(BattleBaseEntity entity, bool isPlayAnim = false, bool isPlayEffect = false)
        {
            OnLuaReload();
            bindEntity = entity;
            this.isPlayEffect = isPlayEffect;
            // A monster's venom effects are hidden first, whichever path follows. This step casts
            // monsters to BattleNpcEntity.
            if (entity.IsMonster())
            {
                BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
                if (npcEntity.venomEffect != null)
                {
                    npcEntity.venomEffect.SetActive(false);
                }
                if (npcEntity.venomBigEffect != null)
                {
                    npcEntity.venomBigEffect.SetActive(false);
                }
            }
            if (isPlayAnim)
            {
                float playTime = 0f;
                // Strategy units other than rampart ones get 1.3 seconds and their own death
                // animation; the dissolve timing below starts from this value.
                if (entity.IsStrategyUnit() && !entity.IsRampartStrategyUnit())
                {
                    playTime = 1.3f;
                    ((BattleStrategyEntity)entity).ShowDieAnimation();
                }
                bool isDieBaby= entity.IsHeroSummonMonster() && dicUnitModelIdDissolveEffectConfigId.ContainsKey(entity.modelId);
                if (isDieBaby)
                {
                    // Starts the dissolve. It hides the shadow and effects, tweens _Diss from 0.2
                    // to 1 over 1 and clears the tween when done, then adds the dissolve effect.
                    Action<object> intoDissloveValue = (object args) =>
                    {
                        bindEntity.HideShadow();
                        bindEntity.HideAllEffect();
                        ClearDissolveAnim();
                        dissolveAnim = new CSToFloatValueTween(0.2f, 1f, 1, UpdateDissolve);
                        dissolveAnim.SetComplete(ClearDissolveAnim);
                        dissolveAnim.Play();
                        ShowHeroSummonUnitDissolveEffect();
                    };


                    // Mounted units play the death animation now, start dissolving after playTime
                    // and finish 1.1 later. That gives 0 and 1.1, or 1.3 and 2.4 for a strategy
                    // unit.
                    if (entity.entityData.isMount)
                    {
                        bindEntity.PlayAnim("dead", 0);
                        bindEntity.SetAnimSpeed(1);
                        playDissolveAnimTimer = TimerManager.Instance.AddTimerByNextFrame(1, playTime, intoDissloveValue);
                        playDissolveAnimTimer.SetScale(true);
                        playTime += 1.1f;
                    }
                    else if (entity.entityData.isWoodenPile)
                    {
                        //已经init超时的木桩，不需要再次播放动作了，因为在LifeTimeOver中处理的
                        if (entity.IsLifeTimeOut())
                        {
                            intoDissloveValue(null);
                        }
                        else
                        {
                            entity.PlayAnim("dead", 0);
                            entity.SetAnimSpeed(1);
                            ShowHeroSummonUnitDissolveEffect();
                        }
                        playTime += 1.1f;
                    }
                    else
                    {
                        // Other units dissolve straight away and finish after 1.1, replacing any
                        // 1.3 set above.
                        playTime = 1.1f;
                        intoDissloveValue(null);
                    }
                    timer = TimerManager.Instance.AddTimerByNextFrame(1, playTime, DieAnimComplete);
                    timer.SetScale(true);
                    
                }
                else
                {
                    //非策略 非剧情 战后技[策略单位+有播放死亡动画]检查死亡动画播放时间

                    var playDieAnim = !bindEntity.IsStrategyUnit() && !bindEntity.IsSummonUnit();
                    // die_anim_time is in milliseconds, so 800 gives 0.8. Rampart strategy units
                    // read theirs from StrategyUnitInfo. All other units keep 0, or the 1.3 set
                    // above.
                    if (playDieAnim)
                    {
                        playTime = ((BattleNpcEntity)bindEntity).GetConfigData().die_anim_time * 0.001f;
                    }
                    else if (bindEntity.IsRampartStrategyUnit())
                    {
                        playTime = ((StrategyUnitInfo)((BattleRampartStrategyEntity)bindEntity).GetConfig()).die_anim_time * 0.001f;
                    }
                    // With no animation time, the model and shadow are hidden and the unit is
                    // removed after 0.5. The die effect shows only when the config enables it and
                    // isPlayEffect was passed.
                    if (playTime == 0)
                    {
                        if (playDieAnim)
                            ((BattleNpcEntity)bindEntity).HideModel();
                        bindEntity.HideShadow();
                        timer = TimerManager.Instance.AddTimerByNextFrame(1, 0.5f, RemoveObject);
                        timer.SetScale(true);
                        if (playDieAnim && ((BattleNpcEntity)bindEntity).GetConfigData().show_die_effect == 1 & isPlayEffect)
                        {
                            MapEffect.Instance.ShowDieEffectEx(bindEntity.entityData.groupIndex, bindEntity.transform);
                        }
                    }
                    else
                    {
                        // Strategy units play the death animation only when NeedPlayDieAnim allows
                        // it, but completion still waits for playTime.
                        if (!bindEntity.IsStrategyUnit() || entity.NeedPlayDieAnim())
                        {
                            bindEntity.PlayAnim("dead", 0);
                            bindEntity.SetAnimSpeed(1);
                        }
                        timer = TimerManager.Instance.AddTimerByNextFrame(1, playTime, DieAnimComplete);
                        timer.SetScale(true);
                    }
                }
                dieActions.Add(this);
            }
            else
            {
                // Without animation, an active unit with isPlayEffect shows the die effect and is
                // deleted from its callback; otherwise it is deleted immediately.
                if(bindEntity.gameObject.activeSelf & isPlayEffect)
                {
                    MapEffect.Instance.ShowDieEffect(bindEntity.entityData.groupIndex, bindEntity.transform.position, RemoveObject);
                }
                else
                {
                    RemoveObject();
                }
            }
        }

        /// <summary>
        /// Drops the unit reference without deleting the unit, leaves the set, and frees the tween
        /// and any dissolve effect.
        /// </summary>
        protected override void __delete()
        {
            bindEntity = null;
            dieActions.Remove(this);
            ClearDissolveAnim();
            if (dissolveEffect != null)
            {
                dissolveEffect.DeleteMe();
                dissolveEffect = null;
            }
            base.__delete();
        }

        /// <summary>
        /// Skipped when entityData.isHeroSummon is set or the model has no entry. The effect uses
        /// the group index as its slot and is kept so __delete can free it.
        /// </summary>
        private void ShowHeroSummonUnitDissolveEffect()
        {
            if (bindEntity.entityData.isHeroSummon)
            {
                return;
            }

            if (!dicUnitModelIdDissolveEffectConfigId.TryGetValue(bindEntity.modelId, out int configId))
            {
                return;
            }

            int slotIndex = bindEntity.entityData.groupIndex;
            dissolveEffect = new UnitEffect(slotIndex);
            dissolveEffect.SetConfig(configId);
            dissolveEffect.BindEntity(bindEntity);
            dissolveEffect.Play();
        }

        private void ClearDissolveAnim(object obj = null)
        {
            if (dissolveAnim != null)
            {
                dissolveAnim.Destroy();
                dissolveAnim = null;
            }
        }

        private void OpenDissolve()
        {
            if (bindEntity != null && bindEntity.tpose != null && bindEntity.tpose.npcMat != null)
            {
                bindEntity.tpose.npcMat.SetFloat("_Threshold", 0.01f);
                bindEntity.HideShadow();
            }
        }

        /// <summary>
        /// Receives the tween value from 0.2 to 1 and writes it to the material's _Diss. It does
        /// nothing once the unit or its material is gone.
        /// </summary>
        private void UpdateDissolve(float value)
        {
            if (bindEntity != null && bindEntity.tpose != null && bindEntity.tpose.npcMat != null)
            {
                bindEntity.tpose.npcMat.SetFloat("_Diss", value);
            }
        }

        private void StopTimer()
        {
            if (timer != null)
            {
                TimerManager.Instance.RemoveTimer(timer);
                timer = null;
            }
            if (playDissolveAnimTimer != null)
            {
                TimerManager.Instance.RemoveTimer(playDissolveAnimTimer);
                playDissolveAnimTimer = null;
            }
        }

        /// <summary>
        /// Deletes the unit, not this action, which stays in dieActions until the action itself is
        /// deleted. A second call only clears the tween.
        /// </summary>
        private void RemoveObject(object args = null)
        {
            if (bindEntity != null)
            {
                bindEntity.DeleteMe();
                bindEntity = null;
            }
            ClearDissolveAnim();
        }

        /// <summary>
        /// Both timers stop first, so a dissolve start that is still pending cannot fire after
        /// completion.
        /// </summary>
        private void DieAnimComplete(object arg)
        {
            StopTimer();
            if (bindEntity == null)
            {
                return;
            }
            // Strategy and summon units are removed at once. Other units are cast to
            // BattleNpcEntity. When the config and isPlayEffect allow, they are hidden and removed
            // from the die effect's callback.
            if (bindEntity.IsStrategyUnit() || bindEntity.IsSummonUnit())
            {
                RemoveObject();
            }
            else if (((BattleNpcEntity)bindEntity).GetConfigData().show_die_effect == 1 && isPlayEffect)
            {
                if (bindEntity.transform != null)
                {
                    bindEntity.SetActive(false);
                    MapEffect.Instance.ShowDieEffectEx(bindEntity.entityData.groupIndex, bindEntity.transform, RemoveObject);
                }
                else
                {
                    PrintUtils.LogErrorFormat("实体销毁时entity.transform不存在[baseId:{0}]", bindEntity.entityData.baseId);
                }
            }
            else
            {
                RemoveObject();
            }
            // bindEntity is still set here only when removal waits for the die effect or the
            // transform was missing. Only in those cases are hitAttackTime and the hit percent
            // reset to 0.
            if (bindEntity != null && bindEntity.tpose != null && bindEntity.tpose.npcMat != null)
            {
                UnitTpose tpose = (UnitTpose)bindEntity.GetTpose();
                tpose.hitAttackTime = 0;
                tpose.UpdateMatHitPercent(0);
            }
        }
    }
}
