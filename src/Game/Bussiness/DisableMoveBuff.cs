/*
 * Turns off the bound entity's movement through SetCanMove while active, treating it as a
 * BattleNpcEntity; cancel, reset and destroy turn movement back on.
 */
using UnityEngine;

namespace Game.Bussiness
{
	public class DisableMoveBuff : BuffBase
    {
        protected override bool OnExecute()
        {
            ((BattleNpcEntity)bindEntity).SetCanMove(false);
            return true;
        }
        protected override void OnCancel()
        {

            // Nothing is restored once the entity has no data or is invalid.
            if (bindEntity.entityData == null || !bindEntity.isValid)
            {
                return;
            }
            ((BattleNpcEntity)bindEntity).SetCanMove(true);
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
