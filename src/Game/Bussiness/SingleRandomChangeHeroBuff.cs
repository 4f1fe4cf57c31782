/*
 * Changes the bound hero into another one after a delay, triggered through its hit skills. OnAwake
 * captures the hero's id, group and grid, and creates the companion "BUFFID" buff, which OnDestroy
 * removes again. OnUpdate accumulates time and shows the change item, with an optional scene
 * effect, at most once. When "持续时间" has elapsed, OnUpdate calls BuffExecute and removes the buff.
 * BuffExecute passes "结束BUFFID" along, with a special value derived from the caster's special
 * attributes.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class SingleRandomChangeHeroBuff : BuffBase
    {
        private int unionId;
        private int entityGroupIndex;
        private int grid;
        private int timeCount;
        private bool showEffect;

        public override void OnAwake()
        {
            unionId = bindEntity.entityData.id;
            entityGroupIndex = bindEntity.entityData.groupIndex;
            // The grid is captured at awake, so the change later uses the grid the hero had when
            // the buff started.
            grid = battleChessProxy.GetHeroGrid(unionId);
            timeCount = 0;
            showEffect = false;
            int _id = GetInt("BUFFID", 0);
            if (_id != 0 && bindEntity != null)
            {
                BuffBase.Create(_id, bindEntity, null, false);
            }
        }

        protected override void OnUpdate(int delta)
        {
            timeCount += delta;
            if (!showEffect)
            {
                var _changeTime = GetInt("变化时间", 0);
                // With a "变化时间" of 0, the item notice fires on the first tick without an effect.
                // Otherwise it waits for both that time and a nonzero effect id, so an effect id
                // of 0 never shows the item.
                if (_changeTime != 0)
                {
                    var _effectId = GetInt("特效ID", 0);
                    if (timeCount >= _changeTime && _effectId != 0)
                    {
                        showEffect = true;
                        battleFacade.NotifyEvent("ShowRandomChangeHeroItem", bindEntity);
                        // ShowEffectOnHero
                        Vector3 _renderPos = bindEntity.GetRenderPos();
                        SceneEffect _sceneEffect = new SceneEffect(bindEntity.entityData.groupIndex);
                        _sceneEffect.Play(_renderPos, _effectId);
                        EffectManager.Instance.AddHostingEffect(_sceneEffect);
                    }
                }
                else
                {
                    showEffect = true;
                    battleFacade.NotifyEvent("ShowRandomChangeHeroItem", bindEntity);
                }
            }

            // This check runs on every tick, so a "持续时间" of 0 executes on the first update.
            if (timeCount >= GetInt("持续时间", 0))
            {
                BuffExecute();
                SetRemove(true);
            }
        }

        protected void BuffExecute()
        {
            var heroAttr = battleChessProxy.GetHeroAttr(unionId);
            // The caster comes from the runtime "entityId". When it is unknown, the special type
            // stays none and the value stays 0.
            int entityId = ConfigUtils.GetParamInt(param, "entityId", 0);
            var _npc = battleEntityProxy.GetEntity(entityId);
            BattleHeroSpecialAttributeCtrl.HandlesEnum _specialType = BattleHeroSpecialAttributeCtrl.HandlesEnum.none;
            int _specialValue = 0;
            int _buffId = GetInt("结束BUFFID", 0);
            if (_npc != null)
            {
                var roleAttr = battleProxy.GetGroupIndexRoleAttr(_npc.entityData.groupIndex, entityId);
                foreach (var data in ((HeroEntityData)_npc.entityData).specialAttr)
                {
                    // Only entries with a way of 0 whose targets include "结束BUFFID" contribute.
                    if (data.way != 0) // 非战斗
                    {
                        continue;
                    }
                    foreach (var id in data.target)
                    {
                        if (id == _buffId)
                        {
                            // DivideFloor by 1 keeps the value as it is. The running sum is then
                            // scaled by the percent ratio for the caster's step; for example, a
                            // value of 40 with a ratio of 150 gives 60.
                            _specialValue += IntMath.DivideFloor(data.value, 1);
                            if (data.lev_up_val_ratio != null)
                            {
                                _specialValue = IntMath.DivideFloor(_specialValue * data.lev_up_val_ratio[roleAttr.step - 1], 100);
                            }
                            _specialType = BattleHeroSpecialAttributeCtrl.HandlesEnum.changeBuffParamValue;
                        }
                    }
                }
            }
            var _triggerHitSkillParam = new TriggerHitSkillParam()
            {
                changeHero = true,
                tipTime = 100,
                buffId = _buffId,
                buffSpecialType = (int)_specialType,
                buffSpecialValue = _specialValue,
            };
            battleFrameActionCtrl.TriggerHitSkill(unionId, grid, entityGroupIndex, ((BattleHeroEntity)bindEntity).GetConfigData().hit_skills, heroAttr.step, _triggerHitSkillParam);
        }

        protected override void OnDestroy()
        {
            int _id = GetInt("BUFFID", 0);
            // Removes the companion buff created at awake, if it is still on the entity.
            if (_id != 0 && bindEntity != null)
            {
                BuffBase _buff = bindEntity.GetBuffById(_id);
                if (_buff != null)
                {
                    _buff.SetRemove(true);
                }
            }
        }
    }
}
