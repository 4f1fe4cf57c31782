/*
 * Sets one configurable entity state while active and clears it on cancel, reset or destroy.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class SetStateBuff : BuffBase
    {
        BattleDefine.EntityState state;
        public override void OnAwake()
        {
            // The "状态" int is cast straight to EntityState; a missing parameter becomes -1.
            state =(BattleDefine.EntityState) (this.ExistsParam("状态") ? GetInt("状态") : -1); 

        }
        protected override bool OnExecute()
        {
            // EntityState.none means nothing to set, and OnCancel skips clearing for the same
            // value.
            if (state == BattleDefine.EntityState.none)
            {
                return true;
            }
            bindEntity.SetState(state);
            return true;
        }
        protected override void OnCancel()
        {
            if (state == BattleDefine.EntityState.none)
            {
                return;
            }
            if (bindEntity.entityData == null || !bindEntity.isValid)
            {
                return;
            }
            bindEntity.ClearState(state);
        }
        protected override void OnDestroy()
        {
            OnCancel();
        }
        protected override void OnReset()
        {
            OnCancel();
        }

    }
}
