/*
 * Lowers the bound hero's star step after a delay, with a chance that the fall is resisted.
 * OnUpdate accumulates elapsed time and plays an optional scene effect once "特效开始时间" is reached.
 * It freezes the hero shortly before "降星时间". On the first tick at or past that time, it resolves
 * the fall through TriggerHitSkill and removes itself. An immune hero loses its immunity instead,
 * and a resisted fall only raises ShowSkillMissEffect.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class SingleHeroFallStepBuff : BuffBase
    {
        private int timeCount;
        private bool showEffect;

        public override void OnAwake()
        {
            timeCount = 0;
            showEffect = false;
        }

        protected override void OnUpdate(int delta)
        {
            timeCount += delta;
            int _effectId = GetInt("特效ID", 0);
            // The effect plays at most once, and only when an effect id is configured.
            if (!showEffect && _effectId != 0 && timeCount >= GetInt("特效开始时间", 0))
            {
                showEffect = true;
                // ShowEffectOnHero
                Vector3 _renderPos = bindEntity.GetRenderPos();
                SceneEffect _sceneEffect = new SceneEffect(bindEntity.entityData.groupIndex);
                _sceneEffect.Play(_renderPos, _effectId);
                EffectManager.Instance.AddHostingEffect(_sceneEffect);
            }

            var _showTime = GetInt("降星时间", 0);
            if (timeCount < _showTime)
            {
                // The hero is stopped once it is within 132 of the fall time. For example, with a
                // 降星时间 of 1000 it is stopped from a timeCount of 868.
                if (timeCount + 132 >= _showTime)
                {
                    (bindEntity as BattleHeroEntity).SetNotMove();
                }
                return;
            }

            // 按步伐将英雄降星
            if (bindEntity != null)
            {
                if (bindEntity.IsState(BattleDefine.EntityState.immune))
                {
                    bindEntity.ClearState(BattleDefine.EntityState.immune);
                }
                else
                {
                    var unionId = bindEntity.entityData.id;
                    var entityGroupIndex = bindEntity.entityData.groupIndex;
                    var heroAttr = battleChessProxy.GetHeroAttr(unionId);
                    AssertExUtils.IsNotNull(heroAttr, "英雄[id.{0}]找不到heroAttr", unionId);
                    var grid = battleChessProxy.GetHeroGrid(unionId);

                    // FailureWithHighStep returning true means the fall goes ahead; false means
                    // the hero resisted it.
                    if (FailureWithHighStep(GetInt("星级", 0), heroAttr.step))
                    {
                        // The target step is 2 when a roll of 1 to 100 is at or below "概率",
                        // otherwise 1. For example, a 概率 of 30 gives step 2 on rolls 1 to 30.
                        int _percent = GetInt("概率", 0);
                        int _hitPercent = BattleHelper.RandomHero(1, 100);
                        int _toStep = 1; // 传入目标降到的星级
                        if (_hitPercent <= _percent)
                        {
                            _toStep = 2;
                        }

                        // A hero above the target step drops to that step. A hero already at or
                        // below it is recalled from its grid instead.
                        if (heroAttr.step > _toStep)
                        {
                            var _triggerHitSkillParam = new TriggerHitSkillParam()
                            {
                                fallStep = true, tipTime = 300, step = _toStep,
                                buffId = GetInt("BUFFID", 0)
                            };
                            battleFrameActionCtrl.TriggerHitSkill(unionId, 0, entityGroupIndex, ((BattleHeroEntity)bindEntity).GetConfigData().hit_skills, heroAttr.step, _triggerHitSkillParam);
                        }
                        else
                        {
                            var _triggerHitSkillParam = new TriggerHitSkillParam()
                                { recallHero = true, notShowEffect = true, tipTime = 3000, buffId = GetInt("BUFFID", 0) };
                            battleFrameActionCtrl.TriggerHitSkill(unionId, grid, entityGroupIndex, ((BattleHeroEntity)bindEntity).GetConfigData().hit_skills, heroAttr.step, _triggerHitSkillParam);
                        }

                        int _soundId = GetInt("音效ID", 0);
                        if (_soundId != 0 && battlePvpProxy.IsPlaySound(entityGroupIndex, _soundId))
                            CSSoundManager.Instance.PlaySkill(_soundId, false, true, false);
                    }
                    else
                    {
                        battleFacade.NotifyEvent("ShowSkillMissEffect", bindEntity);
                    }
                }
            }
            // The buff is removed after the fall tick whatever the outcome.
            SetRemove(true);
        }


        protected override void OnDestroy()
        {
        }

        /// <summary>
        /// Returns true when "星级" is 0 or the target step is not above it. Otherwise each step of
        /// difference raises the resist threshold by 10. For example, with step 2 and a target at
        /// step 5 the difference is 3, so rolls below 30 resist.
        /// </summary>
        protected bool FailureWithHighStep(int step, int targetStep)
        {
            if (step == 0) { return true; }
            // 同族星级高的英雄，会被抵抗降星效果
            int diff = targetStep - step;
            if (diff <= 0) { return true; }

            int _rate = BattleHelper.RandomHero(1, 100);
            return _rate >= (diff * 10);
        }
    }
}
