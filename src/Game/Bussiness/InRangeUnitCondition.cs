/*
 * Reports the condition complete on every logic tick with no check, clearing and passing the
 * shared empty parameter object each time.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class InRangeUnitCondition : PassiveCondBase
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
            Passive.EmptyPassiveCondCallParam2.Clear();
            CondComplete(Passive.EmptyPassiveCondCallParam2);
        }
    }
}
