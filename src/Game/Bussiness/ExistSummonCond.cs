/*
 * Checks on each logic tick whether the bound entity has any summoned child entities. On every
 * tick where one exists, it completes the passive with the shared cleared parameter object.
 */
namespace Game.Bussiness
{
    public class ExistSummonCond : PassiveCondBase
    {
        public override void OnAwake()
        {
        }
        public override void OnDestroy()
        {
        }
        public override void OnReset()
        {
        }
        public override void OnUpdate(int delta)
        {
            if (bindPassive.bindEntity.GetSummonChildEntitys().Count > 0)
            {
                Passive.EmptyPassiveCondCallParam2.Clear();
                CondComplete(Passive.EmptyPassiveCondCallParam2);
            }
        }
    }
}
