/*
 * Root effect: bosses and elites reject it on awake, and others roll resistance against
 * slow_resist. While active, the entity is in the immobilize state with animation speed 0. Cancel
 * or destroy restore both unless another buff of the same type remains.
 */
using UnityEngine;

namespace Game.Bussiness
{
	public class ImmobilizeStateBuff : BuffBase
    {
        public override void OnAwake()
        {
            if (FindEntityUtils.IsBossOrElite(this.bindEntity))
            {
                SetRemove();
                return;
            }
            
            ComputeControlRatio(BattleDefine.Attr.slow_resist);
        }
        protected override bool OnExecute()
        {
            bindEntity.SetState(BattleDefine.EntityState.immobilize);
            bindEntity.SetAnimSpeed(0);
            return true;
        }

        protected override void OnCancel()
        {
            if (this.bindEntity.ExistSameTypeBuff(buffId, config.buff_type))
            {
                return;
            }
            bindEntity.ClearState(BattleDefine.EntityState.immobilize);
            bindEntity.SetAnimSpeed(1);
        }
        protected override void OnDestroy()
        {
            OnCancel();
        }

    }
}
