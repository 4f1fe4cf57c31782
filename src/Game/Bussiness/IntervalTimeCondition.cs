/*
 * Fires the passive on a timer driven by the base class's accumulated realTime. The gaps are taken
 * in order from the "间隔时间" list, and the last gap repeats once the list runs out. Example: [1000,
 * 500] fires at realTime 1000, 1500, 2000, 2500 and so on, at most once per tick.
 */
using System;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class IntervalTimeCondition : PassiveCondBase
    {
        private int nextTime;
        private List<int> intervalTime;
        private int needIntervalTime;
        /// <summary>
        /// Starts at -1 so the first SetNeedIntervalTime call lands on index 0.
        /// </summary>
        private int intervalIndex = -1;

        public override void OnAwake()
        {
            intervalTime = GetIntArray("间隔时间");
            SetNeedIntervalTime();
            nextTime = needIntervalTime;
        }
        public override void OnDestroy()
        {
        }
        public override void OnReset()
        {
            intervalIndex = -1;
            SetNeedIntervalTime();
            nextTime = needIntervalTime;
        }
        public override void OnUpdate(int delta)
        {
            if (realTime < nextTime)
            {
                return;
            }
            SetNeedIntervalTime();
            // nextTime advances from its previous target rather than from realTime, so gaps don't
            // drift with tick size.
            nextTime += needIntervalTime;
            Passive.EmptyPassiveCondCallParam2.Clear();
            CondComplete(Passive.EmptyPassiveCondCallParam2);
        }

        private void SetNeedIntervalTime()
        {
            // With an empty list needIntervalTime stays 0, so nextTime stays 0 and the passive
            // fires every tick.
            if (intervalTime.Count <= 0) return;
            intervalIndex += 1;
            // Past the end the index keeps growing, but needIntervalTime keeps the last gap.
            if (intervalIndex >= intervalTime.Count)
            {
                return;
            }
            else
            {
                needIntervalTime = intervalTime[intervalIndex];
            }
        }
    }
}
