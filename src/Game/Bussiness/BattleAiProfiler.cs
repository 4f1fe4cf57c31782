/*
 * Sums timing per string key while isStatistic is true. Begin restarts a shared Stopwatch;
 * Statistics stops it and adds its elapsed ticks and one call to the key. PrintPerformance logs
 * every key in milliseconds, slowest first, with its share of the total and its call count. When
 * isStatistic is false, Begin, Statistics and PrintPerformance do nothing. Each Statistics needs
 * its own Begin before it, because a stopped Stopwatch keeps its elapsed value, and a second
 * Statistics would add the same span again.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public static class BattleAiProfiler
    {
        /// <summary>
        /// Gate for Begin, Statistics and PrintPerformance.
        /// </summary>
        static bool isStatistic = false;
        static Stopwatch sw = new Stopwatch();
        static Dictionary<string, long> dicPerformance = new Dictionary<string, long>();
        static Dictionary<string, int> dicCounter = new Dictionary<string, int>();

        public static void ResetData()
        {
            dicPerformance.Clear();
            dicCounter.Clear();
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
                sw.Stop();
                // Raw Stopwatch ticks, converted to milliseconds when printed.
                var elapsedTicks = sw.ElapsedTicks;
                if (!dicPerformance.ContainsKey(key))
                {
                    dicPerformance.Add(key, 0);
                }

                if (!dicCounter.ContainsKey(key))
                {
                    dicCounter.Add(key, 0);
                }


                dicPerformance[key] += elapsedTicks;
                dicCounter[key] += 1;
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
                    // Integer ticks become whole milliseconds, truncated: with a Frequency of
                    // 10,000,000, 25,000,000 ticks give 2500.
                    var ms = data.Value * 1000 / Stopwatch.Frequency;
                    list.Add(new AryElement(data.Key + ":{0}", ms, dicCounter[data.Key]));
                    time += ms;
                }

                // The negated comparison sorts by value in descending order.
                list.Sort((x1, x2) => -x1.value.CompareTo(x2.value));

                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("总耗时：[{0}]", time);
                sb.AppendLine();
                foreach (var data in list)
                {
                    // The share is floored: 250 out of a total of 1000 gives 25.
                    var message = string.Format("{0}/{1}%%，调用次数：{2}", data.value,
                        Mathf.Floor(data.value * 1.0f / time * 100), data.count);
                    // The title is the key plus ":{0}", so the message is placed after the key and
                    // its colon.
                    sb.AppendFormat(data.title, message);
                    sb.AppendLine();
                }

                PrintUtils.LogError(sb.ToString());
            }
        }
    }
}
