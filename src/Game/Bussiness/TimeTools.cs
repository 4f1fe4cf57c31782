/*
 * Static helpers that turn a count of seconds into display text or a TimeSpan, plus a day-change
 * check against server time. Most formatters split the input with floor division and modulo into
 * days (86400), hours (3600), minutes and seconds. Where a method starts that split decides which
 * larger units are folded into smaller ones or dropped. The class keeps no state, and only
 * IsCrossDay reads BaseUtils.SERVER_TIME.
 */
using System;
using DG.Tweening;
using Unity.Mathematics;
using UnityEngine;

namespace Game.Bussiness
{
    //时间格式工具
    public class TimeTools
    {
        public enum TimeFormate
        {
            DAY = 1,
            HOUR = 2,
            MIN = 3,
            SEC = 4,
            DAY_MIN = 5,
            HOUR_SEC = 6
        }
        /// <summary>
        /// 得到时:分:秒格式的字符串
        /// </summary>
        /// <param name="less_time"></param>
        /// <returns></returns>
        public static string GetMinSecTime(long less_time)
        {
            // Hours are not reduced by days, so 90000 seconds gives 25 hours, and 3725 splits into
            // 1 hour, 2 minutes and 5 seconds.
            long h = (int)Math.Floor(less_time / 3600.00);
            string h_str = h < 10 ? ("0" + h.ToString()) : (h.ToString());

            long m = (long)(Math.Floor((less_time % 3600) / 60.00));
            string m_str = m < 10 ? "0" + m.ToString() : m.ToString();

            int s = (int)(less_time % 3600 % 60);
            string s_str = s < 10 ? "0" + s.ToString() : s.ToString();
            return string.Format("{0}:{1}:{2}", h, m, s);
        }

        /// <summary>
        /// Shows at most two units: under an hour, minutes plus any nonzero seconds; otherwise
        /// hours plus any nonzero minutes, with seconds dropped. So 125 gives "2分5秒", 120 gives
        /// "2分", 3725 gives "1小时2分" and 3600 gives "1小时".
        /// </summary>
        public static string GetTimeFormatIV(long less_time)
        {
            long h = (long)(Math.Floor(less_time / 3600.00));
            long m = (long)(Math.Floor((less_time % 3600) / 60.00));
            long s = (less_time % 3600 % 60);
            if (h <= 0)
            {
                if (s == 0)
                {
                    return string.Format("{0}分", m);
                }
                else
                {
                    return string.Format("{0}分{1}秒", m, s);
                }
            }
            else
            {
                if (m == 0)
                {
                    return string.Format("{0}小时", h);
                }
                else
                {
                    return string.Format("{0}小时{1}分", h, m);
                }
            }
        }

        /// <summary>
        /// Minutes and seconds are zero-padded but hours are not. Under an hour it shows minutes
        /// and seconds, otherwise hours and minutes. With is_num, 125 gives "02:05" and 3725 gives
        /// "1:02"; without it, 125 gives "02分05秒".
        /// </summary>
        public static string GetTimeFormatVI(long less_time, bool is_num)
        {
            long h = (long)(Math.Floor(less_time / 3600.00));
            string h_str = h.ToString();
            long m = (long)(Math.Floor((less_time % 3600) / 60.00));
            string m_str = m < 10 ? "0" + m.ToString() : m.ToString();
            long s = (less_time % 3600 % 60);
            string s_str = s < 10 ? "0" + s.ToString() : s.ToString();
            if (h <= 0)
            {
                if (is_num)
                {
                    return string.Format("{0}:{1}", m_str, s_str);
                }
                else
                {
                    return string.Format("{0}分{1}秒", m_str, s_str);
                }
            }
            else
            {
                if (is_num)
                {
                    return string.Format("{0}:{1}", h_str, m_str);
                }
                else
                {
                    return string.Format("{0}小时{1}分", h_str, m_str);
                }
            }
        }

        /// <summary>
        /// 时间差转化为TimeSpan
        /// </summary>
        /// <param name="timeGap"></param>
        /// <returns></returns>
        public static TimeSpan TimeGapToTimer(long timeGap)
        {
            // Input is in seconds: 90061 splits into 1 day, 1 hour, 1 minute and 1 second, which
            // the TimeSpan constructor then reassembles.
            long days = (long)(Math.Floor(timeGap / 86400.00));

            long h = (long)(Math.Floor((timeGap % 86400) / 3600.00));

            long m = (long)(Math.Floor((timeGap % 86400) % 3600 / 60.00));

            long s = ((timeGap % 86400) % 3600 % 60);

            return new TimeSpan((int)(days), (int)h, (int)m, (int)s);
        }

        public static string GetBattleMinuteSecondTime(long lessTime, bool needFrontZero = true, long warnTime = 0)
        {
            // Negative remaining time is clamped, so the display shows zero rather than negative
            // parts.
            if (lessTime < 0)
            {
                lessTime = 0;
            }

            // Whole hours are dropped, so 3725 shows "02:05". needFrontZero pads only the minutes
            // while seconds are always padded, so with it false 125 shows "2:05".
            int m = Mathf.FloorToInt((lessTime % 3600) / 60);
            string m_str = needFrontZero && m < 10 ? "0" + m.ToString() : m.ToString();

            int s = Mathf.FloorToInt(lessTime % 3600 % 60);
            string s_str = s < 10 ? "0" + s.ToString() : s.ToString();

            if (m == 0)
            {
                return string.Format("{0}:{1}", m_str, s_str);
            }
            else
            {
                return string.Format("{0}:{1}", m_str, s_str);
            }
        }

        /// <summary>
        /// 格式化时间差
        /// </summary>
        /// <param name="timeGap"></param>
        /// <returns></returns>
        public static string FormateTimeGap(long timeGap, string bracket, int type, BaseUtils.TimeFormat formatType)
        {
            // Every part is padded to at least two digits, and days have no upper limit. type 0
            // joins units with bracket and type 1 appends unit labels. Any other type returns an
            // empty string, as does a formatType the chosen switch lacks, since type 0 has no
            // DAY_MIN or HOUR_SEC case.
            string format_str = "";
            long days = (long)(Math.Floor(timeGap / 86400.00));
            string day_str = days > 9 ? days.ToString() : string.Format("0{0}", days);

            long h = (long)(Math.Floor((timeGap % 86400) / 3600.00));
            string h_str = h > 9 ? (h.ToString()) : string.Format("0{0}", h);

            long m = (long)(Math.Floor((timeGap % 86400) % 3600 / 60.00));
            string m_str = m > 9 ? m.ToString() : string.Format("0{0}", m);

            long s = ((timeGap % 86400) % 3600 % 60);
            string s_str = s > 9 ? s.ToString() : string.Format("0{0}", s);

            // For 90061 with bracket ":", DAY gives "01:01:01:01". HOUR starts from the hours
            // within the day, so the day is dropped and it gives "01:01:01".
            if (type == 0)
            {
                switch (formatType)
                {
                    case BaseUtils.TimeFormat.DAY:
                        {
                            format_str = string.Format("{0}{1}{2}{3}{4}{5}{6}", day_str, bracket, h_str, bracket, m_str, bracket, s_str);
                        }
                        break;
                    case BaseUtils.TimeFormat.HOUR:
                        {
                            format_str = string.Format("{0}{1}{2}{3}{4}", h_str, bracket, m_str, bracket, s_str);
                        }
                        break;
                    case BaseUtils.TimeFormat.MIN:
                        {
                            format_str = string.Format("{0}{1}{2}", m_str, bracket, s_str);
                        }
                        break;
                    case BaseUtils.TimeFormat.SEC:
                        {
                            format_str = s_str;
                        }
                        break;
                }

            }
            else if (type == 1)
            {
                switch (formatType)
                {
                    // Type 1 DAY shows only days and hours, so 90061 gives "01天01时". DAY_MIN adds
                    // minutes, and HOUR_SEC spans hours down to seconds.
                    case BaseUtils.TimeFormat.DAY:
                        {
                            format_str = string.Format("{0}{1}{2}{3}", day_str, "天", h_str, "时");
                        }
                        break;
                    case BaseUtils.TimeFormat.HOUR:
                        {
                            format_str = string.Format("{0}{1}{2}{3}", h_str, "时", m_str, "分");
                        }
                        break;

                    case BaseUtils.TimeFormat.MIN:
                        {
                            format_str = string.Format("{0}{1}{2}{3}", m_str, "分", s_str, "秒");
                        }
                        break;
                    case BaseUtils.TimeFormat.SEC:
                        {
                            format_str = string.Format("{0}{1}", s_str, "秒");
                        }
                        break;
                    case BaseUtils.TimeFormat.DAY_MIN:
                        {
                            format_str = string.Format("{0}{1}{2}{3}{4}{5}", day_str, "天", h_str, "时", m_str, "分");
                        }
                        break;
                    case BaseUtils.TimeFormat.HOUR_SEC:
                        {
                            format_str = string.Format("{0}{1}{2}{3}{4}{5}", h_str, "时", m_str, "分", s_str, "秒");
                        }
                        break;
                }
            }

            return format_str;
        }


        /// <summary>
        /// 是否已跨天
        /// </summary>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        public static bool IsCrossDay(Int64 timestamp)
        {
            // Both this value and BaseUtils.SERVER_TIME are read as DateTime ticks, in
            // 100-nanosecond units. Only the date parts are compared, so two moments on the same
            // calendar day give false.
            DateTime dt1 = new DateTime(timestamp);

            int year_A = dt1.Year;
            int month_A = dt1.Month;
            int day_A = dt1.Day;
            DateTime dt2 = new DateTime(BaseUtils.SERVER_TIME);
            int year_B = dt2.Year;
            int month_B = dt2.Month;
            int day_B = dt2.Day;
            if (year_B > year_A)
            {
                return true;
            }
            if (month_B > month_A)
            {
                return true;
            }
            if (year_B == year_A && month_B == month_A && day_B > day_A)
            {
                return true;
            }

            return false;
        }

        //战斗倒计时只显示秒
        public static string GetBattleSecondTime(long lessTime, long warnTime)
        {
            if (lessTime < 0)
            {
                lessTime = 0;
            }
            // Seconds are taken modulo 3600, not 60, so minutes are folded in: 125 shows "125" and
            // 5 shows "05".
            float s = math.floor(lessTime % 3600);
            string s_str = s < 10 ? "0" + s.ToString() : s.ToString();

            // At or below warnTime the text is wrapped in a rich-text color tag, so with warnTime
            // 10 a time of 8 becomes "<color=#f24634>08</color>". With warnTime 0, only the
            // clamped zero reading is colored.
            if (s <= warnTime)
            {
                return string.Format("<color=#f24634>{0}</color>", s_str);
            }
            return s_str;
        }
    }
}
