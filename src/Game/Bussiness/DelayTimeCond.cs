/*
 * Completes the condition on each update where the base class's realTime is at least the
 * configured "延迟时间". It passes the shared empty call parameter after clearing it.
 */
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 延迟触发，若条件不满足则执行，不做处理，若条件满足时则计时触发
    /// </summary>
    public class DelayTimeCond : PassiveCondBase
    {
        public int delayTime;//延迟时间
        public override void OnAwake()
        {
            delayTime = GetInt("延迟时间", 0);
        }

        public override void OnDestroy()
        {

        }

        public override void OnReset()
        {

        }

        public override void OnUpdate(int delta)
        {
            if (realTime < delayTime)
            {
                return;
            }
            Passive.EmptyPassiveCondCallParam2.Clear();
            CondComplete(Passive.EmptyPassiveCondCallParam2);
        }
    }
}
