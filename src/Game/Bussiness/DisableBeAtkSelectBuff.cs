/*
 * Sets disable_be_atk_select on the bound entity, plus disable_move when the "禁止移动" parameter is
 * "是"; cancel, reset and destroy all clear both.
 */
using UnityEngine;

namespace Game.Bussiness
{
	public class DisableBeAtkSelectBuff : BuffBase
    {
        bool cantMove;
        public override void OnAwake()
        {
            // Read once on awake; a missing parameter leaves movement allowed.
            cantMove = ExistsParam("禁止移动") ? GetString("禁止移动") == "是" : false;
        }
        protected override bool OnExecute()
        {
            bindEntity.SetState(BattleDefine.EntityState.disable_be_atk_select);
            if (cantMove)
            {
                bindEntity.SetState(BattleDefine.EntityState.disable_move);
            }
            
            return true;
        }
        protected override void OnCancel()
        {
            // Skips clearing when the entity has no data or is no longer valid.
            if (bindEntity.entityData == null || !bindEntity.isValid)
            {
                return;
            }
            bindEntity.ClearState(BattleDefine.EntityState.disable_be_atk_select);
            if (cantMove)
            {
                bindEntity.ClearState(BattleDefine.EntityState.disable_move);
            }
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
