/*
 * Imprison buff whose execute changes no state; on awake, bosses and elites have their duration
 * adjusted through ChangeLastTimePercent with 20.
 */
using Game.Bussiness;

namespace Game.Bussiness
{
    public class ImprisonStateBuff : BuffBase
    {
        public override void OnAwake()
        {
            if (FindEntityUtils.IsBossOrElite(bindEntity))
            {
                this.ChangeLastTimePercent(20);
            }

        }
        protected override bool OnExecute()
        {
            return true;
        }

        protected override void OnCancel()
        {
            // Returns early for an entity with no data or one that is no longer valid.
            if (bindEntity.entityData == null || !bindEntity.isValid)
            {
                return;
            }
            bindEntity.ExistSameTypeBuff(buffId, config.buff_type);
        }

        protected override void OnDestroy()
        {
            OnCancel();
        }
    }
}
