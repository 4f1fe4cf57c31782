/*
 * Fires the passive each time the bound entity has held a slowDown buff for "减速时间" without a
 * break, timed by the base realTime. While the buff is absent realTime is cleared, restarting the
 * wait; after a fire the excess carries over, e.g. a 1000 wait with 1200 elapsed keeps 200.
 */
namespace Game.Bussiness
{
    public class ReduceMoveSpeedTimeCondition : PassiveCondBase
    {
        private int needIntervalTime;

        public override void OnAwake()
        {
            needIntervalTime = GetInt("减速时间");
        }
        public override void OnUpdate(int delta)
        {
            if (bindPassive.bindEntity != null && !bindPassive.bindEntity.ExistSignBuff(BuffDefine.SpecType.slowDown))
            {
                realTime = 0;
            }
            if (realTime < needIntervalTime)
            {
                return;
            }
            realTime -= needIntervalTime;
            Passive.EmptyPassiveCondCallParam2.Clear();
            CondComplete(Passive.EmptyPassiveCondCallParam2);
        }

        public override void OnDestroy()
        {
        }
    }
}
