/*
 * Freeze effect. It sets the frozen state, stops animation and runs the skill break check; cancel
 * or destroy undo this once no other buff of the same type remains. It also keeps a frozen count
 * on the entity when the source is a role strategy, sets random_change_hero on heroes when "禁止合成"
 * is "是", and hides bones for effect 920056.
 */
using UnityEngine;

namespace Game.Bussiness
{
	public class FrozenStateBuff : BuffBase
    {
        private BattleBaseEntity relEntity;
        public override void OnAwake()
        {
            // The source entity is resolved once on awake from the "entityId" param.
            relEntity = battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(param, "entityId", 0));

            ComputeControlRatio(BattleDefine.Attr.frozen_resist);

        }
        protected override bool OnExecute()
        {
            bindEntity.SetState(BattleDefine.EntityState.frozen);
            // Pairs with the decrement in OnCancel, which runs before the same-type check, so each
            // buff removes its own increment.
            if (relEntity != null && relEntity.isValid)
            {
                if (relEntity.IsRoleStrategy())
                    bindEntity.ChangeRoleStateNum(BattleDefine.EntityState.frozen, 1);
            }

            battleCtrl.CheckoutBreakSkill(bindEntity, BattleDefine.EntityState.dizziness);
            bindEntity.SetAnimSpeed(0);
            if (this.GetString("禁止合成") == "是")
            {
                if (bindEntity.entityData.entityType == BattleDefine.EntityType.hero)
                {
                    bindEntity.SetState(BattleDefine.EntityState.random_change_hero);
                }
            }
            if (effectId == 920056)
            {
                bindEntity.HideBone();
            }
            return true;
        }
        protected override void OnCancel()
        {
            if (bindEntity.entityData == null || !bindEntity.isValid)
            {
                return;
            }

            if (relEntity != null && relEntity.isValid)
            {
                if (relEntity.IsRoleStrategy())
                    bindEntity.ChangeRoleStateNum(BattleDefine.EntityState.frozen, -1);
            }

            // Only the last buff of this type clears the state and resets animation.
            if (bindEntity.ExistSameTypeBuff(buffId, config.buff_type))
            {
                return;
            }
            bindEntity.ClearState(BattleDefine.EntityState.frozen);
            if (bindEntity.entityData.entityType == BattleDefine.EntityType.hero)
            {
                // Heroes return to the stand animation, and random_change_hero is cleared under
                // the same parameter that set it.
                bindEntity.PlayAnim("stand",0,false);
                if (this.GetString("禁止合成") == "是")
                {
                    bindEntity.ClearState(BattleDefine.EntityState.random_change_hero);

                }

            }
            bindEntity.SetAnimSpeed(1);
            if (effectId == 920056)
            {
                bindEntity.ShowBone();
            }
        }
        protected override void OnDestroy()
        {
            OnCancel();
        }

    }
}
