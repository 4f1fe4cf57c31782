/*
 * Splits work into named, back-to-back segments while isStatistic is true. Begin takes a start
 * mark from Utils.GetTimeInMicrosecond. Each Statistics adds the time since the previous mark to
 * its key and then moves the mark forward, so one Begin can be followed by several Statistics
 * calls. PrintPerformance logs the total and each key, largest first, divided by 1000 and with a
 * floored percentage, and then zeroes the preset keys.
 */
using System.Collections.Generic;
using System.Text;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public static class BattlePerformanceProfiler
    {
        /// <summary>
        /// Gate for Begin, Statistics and PrintPerformance.
        /// </summary>
        static bool isStatistic = false;

        /// <summary>
        /// The mark that Statistics measures from; each Statistics moves it to its own end time.
        /// </summary>
        static long startTime;
        static long endTime;
        static Dictionary<string, long> dicPerformance = new Dictionary<string, long>();

        public static void ResetData()
        {
            // Sets the listed keys to zero instead of clearing the dictionary, so they all appear
            // in the printout even when never measured; keys added only by Statistics keep their
            // sums.
            dicPerformance["AI UpdateRender[{0}]"] = 0;
            dicPerformance["Entity OnRender[{0}]"] = 0;
            dicPerformance["Buff UpdateRender[{0}]"] = 0;
            dicPerformance["Skill UpdateRender[{0}]"] = 0;
            dicPerformance["UI UpdateRender[{0}]"] = 0;
            dicPerformance["Entity RecordLastPos[{0}]"] = 0;
            dicPerformance["AtkEntity RecordLastPos[{0}]"] = 0;
            dicPerformance["Frame Parse[{0}]"] = 0;
            dicPerformance["Entity ResetMoveStep[{0}]"] = 0;
            dicPerformance["Event UpdateLogic[{0}]"] = 0;
            dicPerformance["Buff UpdateLogic[{0}]"] = 0;
            dicPerformance["Passive UpdateLogic[{0}]"] = 0;
            dicPerformance["AI UpdateLogic[{0}]"] = 0;
            dicPerformance["Skill UpdateLogic[{0}]"] = 0;
            dicPerformance["AtkEntity UpdateLogic[{0}]"] = 0;
            dicPerformance["Entity UpdateLogic[{0}]"] = 0;
            dicPerformance["Other Update[{0}]"] = 0;
            dicPerformance["RefreshHitEffects[{0}]"] = 0;
            dicPerformance["ParseLoadString[{0}]"] = 0;
            dicPerformance["PlaceRole[{0}]"] = 0;
            dicPerformance["PlacePkRole[{0}]"] = 0;
            dicPerformance["AI Control[{0}]"] = 0;
        }

        public static bool IsStatistic()
        {
            return isStatistic;
        }


        public static void Begin()
        {
            if (isStatistic)
            {
                startTime = Utils.GetTimeInMicrosecond();
            }
        }


        /// <summary>
        /// 统计
        /// </summary>
        public static void Statistics(string key)
        {
            if (isStatistic)
            {
                endTime = Utils.GetTimeInMicrosecond();
                var elapsedMilliseconds = endTime - startTime;
                // Moving the mark makes consecutive calls measure adjacent segments: marks at 100,
                // 350 and 900 after a Begin at 0 add 100, 250 and 550.
                startTime = endTime;
                if (!dicPerformance.ContainsKey(key))
                {
                    dicPerformance.Add(key, 0);
                }


                dicPerformance[key] += elapsedMilliseconds;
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
                    // Raw sums are kept here, so sorting and the percentage use full precision,
                    // and only the printed values are divided.
                    list.Add(new AryElement(data.Key + ":{0}", data.Value, 1));
                    time += data.Value;
                }

                list.Sort((x1, x2) => -x1.value.CompareTo(x2.value));

                StringBuilder sb = new StringBuilder();
                // Integer division by 1000, so a total of 12,500 prints as 12.
                sb.AppendFormat("总耗时：[{0}]", time / 1000);
                sb.AppendLine();

                // With a zero total, the per-key lines are skipped, which keeps the percentage
                // from dividing by zero.
                if (time > 0)
                {
                    foreach (var data in list)
                    {
                        // For example, 5,000 out of 12,500 prints as 5/40%.
                        var message = string.Format("{0}/{1}%", data.value / 1000,
                            Mathf.Floor(data.value * 1.0f / time * 100));
                        sb.AppendFormat(data.title, message);
                        sb.AppendLine();
                    }
                }

                PrintUtils.LogError(sb.ToString());

                // The preset sums start over after each printout.
                ResetData();
            }
        }
    }
}
