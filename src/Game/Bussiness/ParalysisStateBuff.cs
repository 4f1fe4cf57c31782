/*
 * Paralysis effect. Awake rolls resistance against paralysis_resist, and execute sets the
 * paralysis state and recomputes move animation speed. Cancel or destroy clear the state and
 * recompute again only when the entity is valid and no other buff of the same type remains.
 */
namespace Game.Bussiness
{
    public class ParalysisStateBuff : BuffBase
    {
        public override void OnAwake()
        {
            ComputeControlRatio(BattleDefine.Attr.paralysis_resist);
        }
        protected override bool OnExecute()
        {
            bindEntity.SetState(BattleDefine.EntityState.paralysis);
            bindEntity.CalMoveAnimSpeed();
            return true;
        }
        protected override void OnCancel()
        {
            if (bindEntity.entityData == null || !bindEntity.isValid)
            {
                return;
            }
            if (this.bindEntity.ExistSameTypeBuff(buffId, config.buff_type))
            {
                return;
            }
            bindEntity.ClearState(BattleDefine.EntityState.paralysis);
            bindEntity.CalMoveAnimSpeed();
        }
        protected override void OnDestroy()
        {
            OnCancel();
        }
    }
}
