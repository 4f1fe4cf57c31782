/*
 * Sums Stopwatch time per name prefix while isStatistic is true. Begin restarts the shared
 * Stopwatch, and Statistics stops it and adds the elapsed ticks under the part of the name before
 * the first colon. PrintPerformance logs each prefix in milliseconds, slowest first, with its
 * floored share of the total. No call counts are kept. Each Statistics needs its own Begin,
 * because a stopped Stopwatch keeps reporting the same elapsed span.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public static class BattleEntityLogicProfiler
    {
        /// <summary>
        /// Gate for Begin, Statistics and PrintPerformance.
        /// </summary>
        static bool isStatistic = false;
        static Stopwatch sw = new Stopwatch();
        static Dictionary<string, long> dicPerformance = new Dictionary<string, long>();

        public static void ResetData()
        {
            dicPerformance.Clear();
        }

        public static bool IsStatistic()
        {
            return isStatistic;
        }


        public static void Begin()
        {
            if (isStatistic)
            {
                sw.Restart();
            }
        }


        /// <summary>
        /// 统计
        /// </summary>
        public static void Statistics(string name)
        {
            if (isStatistic)
            {
                sw.Stop();

                var elapsedTicks = sw.ElapsedTicks;
                // Only the text before the first colon is the key, so "Move:12" and "Move:7" both
                // add to "Move"; a name with no colon is used whole.
                var key = name.Split(':')[0];
                if (!dicPerformance.ContainsKey(key))
                {
                    dicPerformance.Add(key, 0);
                }


                // Raw Stopwatch ticks, converted to milliseconds when printed.
                dicPerformance[key] += elapsedTicks;
            }
        }


        public static void PrintPerformance()
        {
            if (isStatistic)
            {
                List<AryElement> list = new List<AryElement>();
                long time = 0;
                foreach (var data in dicPerformance)
                {
                    // Integer ticks become whole milliseconds, truncated: 25,000,000 ticks at a
                    // Frequency of 10,000,000 give 2500.
                    var ms = data.Value * 1000 / Stopwatch.Frequency;
                    // The count is fixed at 1, because this profiler keeps no call counts.
                    list.Add(new AryElement(data.Key + ":{0}", ms, 1));
                    time += ms;
                }

                list.Sort((x1, x2) => -x1.value.CompareTo(x2.value));

                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("Entity逻辑总耗时：[{0}]", time);
                sb.AppendLine();
                foreach (var data in list)
                {
                    // The share is floored: 250 out of a total of 1000 gives 25.
                    var message = string.Format("{0}/{1}%%", data.value, Mathf.Floor(data.value * 1.0f / time * 100));
                    sb.AppendFormat(data.title, message);
                    sb.AppendLine();
                }

                PrintUtils.LogError(sb.ToString());
            }
        }
    }
}
