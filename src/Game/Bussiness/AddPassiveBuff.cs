/*
 * Grants one set of passives to the bound entity and removes another set while the buff's validity
 * conditions hold, then undoes both when the conditions stop holding. OnAwake reads the two
 * passive id lists. Each OnExecute call checks config.valid_cond and uses the isAdd flag to act
 * only when the result changes, so AddPassive and RemovePassive run once per change rather than on
 * every tick. Passives that already existed when granted are recorded in dicResetPassiveId. While
 * a same-classify buff is still present, removal lowers their multiplier instead of deleting them.
 */
using System.Collections.Generic;
using BattleDefine = Game.Bussiness.BattleDefine;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    public class AddPassiveBuff : BuffBase
    {
        /// <summary>
        /// Falls back to an empty list when the parameter is absent, so every loop over these ids
        /// needs no null check.
        /// </summary>
        private List<int> passiveIds;
        private List<int> removePassiveIds;
        private bool isAdd;
        /// <summary>
        /// Holds the ids whose passive already existed at grant time and was created again with
        /// isRepeat. Only these get "Buff数值倍率" decremented when removal is blocked.
        /// </summary>
        private HashSet<int> dicResetPassiveId = new HashSet<int>();

        public override void OnAwake()
        {
            passiveIds = ConfigUtils.GetParamIntArray(configParam, "被动ID") ?? new List<int>();
            removePassiveIds = ConfigUtils.GetParamIntArray(configParam, "移除被动ID") ?? new List<int>();
            isAdd = false;
        }

        protected override bool OnExecute()
        {
            // With no validity conditions, the passives are granted on every execute without
            // transition tracking, and no effect is shown.
            if (config.valid_cond.Count <= 0)
            {
                isAdd = true;
                AddPassive();
                return true;
            }

            bool _isValid = BuffValid.Instance.IsValid(this, config.valid_cond, new BuffValidParam()
            {
                entityId = bindEntity.entityData.id,
                targetId = bindEntity.entityData.id,
            });
            // The grant happens only on an invalid-to-valid change and the removal only on a
            // valid-to-invalid change. A repeated valid result does nothing.
            if (_isValid && !isAdd)
            {
                isAdd = true;
                AddPassive();
                ShowEffect();
            } 
            else if (!_isValid && isAdd)
            {
                RemovePassive();
                HideEffect();
                isAdd = false;
                return false;
            } 
            else if (!_isValid)
            {
                HideEffect();
                return false;
            }

            return true;
        }

        private void AddPassive()
        {
            // 死亡添加buffid
            int buffId = GetInt("死亡添加buff", 0);
            // If "死亡添加buff" is set and the entity is dead, that buff is created instead. isAdd is
            // then reset so the grant is attempted again on a later valid execute.
            if(buffId != 0 && bindEntity.IsState(BattleDefine.EntityState.die))
            {
                BuffBase.Create(buffId, bindEntity, null, false);
                isAdd = false;
                return;
            }
            foreach (var id in removePassiveIds)
            {
                var removePassive = bindEntity.GetPassive(id);
                if (removePassive != null)
                {
                    removePassive.SetRemove(true);
                }
            }
            foreach (var id in passiveIds)
            {
                var _param = new Dictionary<string, object>();
                // A passive already on the entity is recreated with isRepeat set rather than
                // skipped.
                if (bindEntity.GetPassive(id) != null)
                {
                    _param["isRepeat"] = true;
                    dicResetPassiveId.Add(id);
                }
                Passive.Create(id, bindEntity, _param);
            }
        }

        private void RemovePassive()
        {
            // Passives are deleted outright only when GetSameClassifyBuff finds nothing for this
            // buff's classify.
            bool canRemove = bindEntity.GetSameClassifyBuff(buffId, config.classify).Count == 0;
            foreach (var id in passiveIds)
            {
                var passive = bindEntity.GetPassive(id);
                if (passive != null && canRemove)
                {
                    passive.SetRemove(true);
                }
                else if (passive != null && !canRemove && dicResetPassiveId.Contains(id))
                {
                    // A shared passive is kept but weakened: each action carrying "Buff数值倍率" has
                    // it lowered by one, for example from 3 to 2.
                    foreach(var _action in passive.actions)
                    {
                        if(ConfigUtils.ExistsParam(_action, "Buff数值倍率"))
                        {
                            int ratio = ConfigUtils.GetParamInt(_action, "Buff数值倍率", 0);
                            ratio--;
                            ConfigUtils.SetParamInt(_action, "Buff数值倍率", ratio);
                        }
                    }
                }
            }
            // Passives that were suppressed at grant time are recreated on removal.
            foreach (var id in removePassiveIds)
            {
                Passive.Create(id, bindEntity, null);
            }
        }

        protected override void OnDestroy()
        {
            // Removal on destroy only happens when "移除重置" is configured and something is currently
            // granted.
            if (ExistsParam("移除重置") && isAdd)
            {
                RemovePassive();
            }
        }
    }
}
