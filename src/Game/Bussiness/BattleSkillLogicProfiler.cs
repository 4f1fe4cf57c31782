/*
 * Sums Stopwatch time per key while isStatistic is true. Begin restarts the shared Stopwatch, and
 * Statistics stops it and adds the elapsed ticks to the key, except for two ignored keys.
 * PrintPerformance logs each key in milliseconds, slowest first, with its floored share of the
 * total. No call counts are kept, and each Statistics needs its own Begin.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public static class BattleSkillLogicProfiler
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
        public static void Statistics(string key)
        {
            if (isStatistic)
            {
                //时间和这两个节点mark差不多，为了准确需要忽略
                if (key == "BNodeSequence" || key == "BNodeParallel")
                {
                    // The return comes before Stop, so the Stopwatch keeps running; if another
                    // Statistics came with no Begin between, it would include this span as well.
                    return;
                }

                sw.Stop();

                // Raw Stopwatch ticks, converted to milliseconds when printed.
                var elapsedTicks = sw.ElapsedTicks;
                if (!dicPerformance.ContainsKey(key))
                {
                    dicPerformance.Add(key, 0);
                }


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
                sb.AppendFormat("技能逻辑总耗时：[{0}]", time);
                sb.AppendLine();
                foreach (var data in list)
                {
                    // The share is floored: 250 out of a total of 1000 gives 25.
                    var message = string.Format("{0}/{1}%%", data.value,
                        Mathf.Floor(data.value * 1.0f / time * 100));
                    sb.AppendFormat(data.title, message);
                    sb.AppendLine();
                }

                PrintUtils.LogError(sb.ToString());
            }
        }
    }
}
