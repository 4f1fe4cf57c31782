/*
 * Plain data holder with a counter, last and extra heights, target up and down heights, and
 * elapsed and total up and down times.
 */
using UnityEngine;

namespace Game.Bussiness
{
    internal class ChangeHeightData
    {
        public int num;
        public float lastUpHeight;
        public float lastDownHeight;
        public float extraHeight;

        public float upHeight;
        public float downHeight;
        public float upTime;
        public float downTime;
        public float upAllTime;
        public float downAllTime;
    }
}
