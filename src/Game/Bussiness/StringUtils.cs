/*
 * Formats numbers as short battle-text strings and does small text jobs: it recolors rich-text
 * tags, turns %s format strings into .NET placeholders and counts decimal digits. The three number
 * formatters split a value at fixed thresholds into a whole part and a single tenth digit, then
 * add a unit letter. ToNumberOfBattleFlyTextThousandEnd builds its result in one shared static
 * StringBuilder through the XcSBuilder AppendValue extensions instead of string interpolation.
 * CheckDigits decides when ToNumberOfBattleThousand drops the tenth. No formatter rounds: every
 * fractional part is floored with Mathf.FloorToInt.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Game.Bussiness
{
    public class StringUtils
    {
        /// <summary>
        /// Reused by ToNumberOfBattleFlyTextThousandEnd and cleared before each use, so the
        /// returned string is the only lasting result and two calls must not overlap on it.
        /// </summary>
        private static readonly StringBuilder _cachedSb = new StringBuilder(20);
        /// <summary>
        /// Unit characters for ToNumberOfBattleFlyTextThousandEnd: 'd' goes between the whole part
        /// and the tenth, and k, m or b follows for the 1e3, 1e6 or 1e9 divisor.
        /// </summary>
        private static readonly char charD = 'd';
        private static readonly char charK = 'k';
        private static readonly char charM = 'm';
        private static readonly char charB = 'b';

        /// <summary>
        /// Below 1000 the floored value is returned. Below 1e7 the result is whole thousands, 'd',
        /// the floored hundreds digit and 'k', so 12345 gives 12 and 345/100 = 3, which is "12d3k".
        /// Below 1e10 the same is done with millions and 'm', and anything larger uses billions and
        /// 'b'.
        /// </summary>
        public static string ToNumberOfBattleThousandEnd(float number, bool isRounding = false)
        {
            if (number < 1e3f)
            {
                return Mathf.FloorToInt(number).ToString();
            }

            if (number < 1e7f)
            {
                return $"{(Mathf.FloorToInt(number / 1e3f))}d{(Mathf.FloorToInt(number % 1e3f / 1e2f))}k";
            }

            if (number < 1e10f)
            {
                return $"{(Mathf.FloorToInt(number / 1e6f))}d{(Mathf.FloorToInt(number % 1e6f / 1e5f))}m";
            }

            return $"{(Mathf.FloorToInt(number / 1e9f))}d{(Mathf.FloorToInt(number % 1e9f / 1e8f))}b";
        }

        /// <summary>
        /// Gives the same output as ToNumberOfBattleThousandEnd, but for a long input. Values under
        /// 1000, including negatives, come back as plain ToString.
        /// </summary>
        public static string ToNumberOfBattleFlyTextThousandEnd(long number, bool isRounding = false)
        {
            if (number < 1e3)
            {
                return number.ToString();
            }
            if (number < 1e7)
            {
                var thousand = Mathf.FloorToInt(number / 1e3f);
                var hundred = Mathf.FloorToInt(number % 1e3f / 1e2f);
                _cachedSb.Clear();
                _cachedSb.AppendValue(thousand).Append(charD).AppendValue(hundred).Append(charK);
                return _cachedSb.ToString();
            }
            
            if (number < 1e10)
            {
                // The long division happens first and the quotient is then converted for
                // FloorToInt. For example, 25,600,000 gives 25 and 600,000/100,000 = 6, which is
                // "25d6m".
                var million = Mathf.FloorToInt(number / 1000000);
                var w = Mathf.FloorToInt(number % 1000000 / 100000);
                _cachedSb.Clear();
                _cachedSb.AppendValue(million).Append(charD).AppendValue(w).Append(charM);
                return _cachedSb.ToString();
            }
            
            else
            {
                // Billions branch: 3,450,000,000 gives 3 and 450,000,000/100,000,000 = 4, which is
                // "3d4b".
                var million = Mathf.FloorToInt(number / 1000000000);
                var yi = Mathf.FloorToInt(number % 1000000000 / 100000000);
                _cachedSb.Clear();
                _cachedSb.AppendValue(million).Append(charD).AppendValue(yi).Append(charB);
                return _cachedSb.ToString();
            }
        }
        
        /// <summary>
        /// Uses uppercase K, M or B with an optional one-digit tenth after a dot. The tenth appears
        /// only when it is non-zero and the whole part has at most two digits. The thresholds
        /// differ from the other two formatters: K is used below 1e8 and M below 1e11.
        /// </summary>
        public static string ToNumberOfBattleThousand(long number, bool isShowColor = false)
        {
            if (number < 1000)
            {
                var n = Mathf.FloorToInt(number);
                return n.ToString();
            }
        
            if (number < 1e8) // 1亿
            {
                var thousand = Mathf.FloorToInt(number / 1000f);
                var hundred = Mathf.FloorToInt(number % 1000 / 100f);
            
                var result = "0";
                // For example, 12,345 gives 12 and 3, which is "12.3K". 150,400 gives 150, which
                // has three digits, so the result is "150K". 12,000 has a zero tenth, so the
                // result is "12K".
                if(hundred > 0 ) {
                    // 价值20w需求
                    if (CheckDigits(thousand, 2)) {
                        result = thousand.ToString()+"K";
                    } else {
                        result = $"{thousand}.{hundred}K";
                    }
                } else {
                    result = thousand.ToString() + "K";
                }
                return result;
            }
        
            // From 1e8 up to 1e11 the value is in millions, so the whole part can reach five
            // digits, as in "99999M".
            if (number < 1e11) {
                var million =  Mathf.FloorToInt(number / 1e6f);
                var w = Mathf.FloorToInt(number % 1000000 / 1e5f);
                var result = "0";
                if(w > 0) {
                    // 价值20w需求
                    if(CheckDigits(million, 2) )
                    {
                        result = million.ToString() + "M";
                    }
                    else
                    {
                        result = $"{million}.{w}M";
                    }
                } else {
                    result = million.ToString() + "M";
                }
                return result;
            }
            // At 1e11 and above: 120,500,000,000 gives 120 with tenth 5, but 120 has three digits,
            // so the result is "120B".
            var yi = Mathf.FloorToInt(number / 1e9f);
            var qian = Mathf.FloorToInt(number % 1000000000 / 1e8f);
            var r = "0";
            if (qian > 0) {
                // 价值20w需求
                if (CheckDigits(yi, 2)) {
                    r = yi.ToString() + "B";
                } else {
                    r = $"{yi}.{qian}B";
                }
            } else {
                r = yi.ToString() + "B";
            }
        
            return r;

        }

        /// <summary>
        /// Counts decimal digits by repeated floored division by ten and returns true when there
        /// are more than n. Zero and negative numbers count as no digits and return false. For
        /// example, with 150 and n = 2, the steps 150 -&gt; 15 -&gt; 1 -&gt; 0 give three digits,
        /// and 3 &gt; 2.
        /// </summary>
        private static bool CheckDigits(int num, int n) {

            int digitCount = 0;
            while (num > 0)
            {
                num = Mathf.FloorToInt(num / 10f);
                digitCount++;
            }
            return digitCount > n;
        }

        //找出匹配的颜色
        public static string GetMonsterDetailLightDesc(string text)
        {
            // The lazy (.*?) makes each match stop at the first '>'. Every opening color tag,
            // whatever its value, becomes the fixed color, and the text and closing tags are left
            // as they are.
            return Regex.Replace(text, @"<color=(.*?)>", "<color=#c46008>");
        }
        
        //为了找到%s的地方替换成{0}{1}{2}
        public static string FormatLua(string format,params object[] args)
        {
            StringBuilder sb = new StringBuilder();
        
            int ArgCount = 0;
            // Scans one character at a time: %s becomes the next numbered placeholder, %% becomes
            // a single %, and any other %, including one at the end of the string, is copied as
            // is. For example, "Lv %s/%s 50%%" becomes "Lv {0}/{1} 50%".
            for (int i = 0; i < format.Length; i++)
            {
                if (format[i] == '%' && i+1 < format.Length)
                {
                    if (format[i + 1] == 's')
                    {
                        sb.Append('{').AppendValue(ArgCount).Append('}');
                        ArgCount++;
                        //不需要再接收%后的字符c
                        i++;
                    }
                    else if (format[i + 1] == '%')
                    {
                        //避免 %%的情况需要再接收%后的字符c
                        sb.Append('%');
                        i++;
                    }
                    else
                    {
                        sb.Append(format[i]);
                    }
                }
                else
                {
                    sb.Append(format[i]);
                }

            }
            // Braces already in format are passed on unescaped, so string.Format reads them as
            // placeholders. A placeholder numbered at or past args.Length throws FormatException.
            return string.Format(sb.ToString(), args);
        }

        /// <summary>
        /// Counts digits the same way as CheckDigits but returns the count: 4096 gives 4, and 0 or
        /// any negative gives 0.
        /// </summary>
        public static int GetNumberDigits(int num)
        {
            int digitCount = 0;
            float number = num;
            while (number > 0)
            {
                number = Mathf.FloorToInt(number / 10f);
                digitCount++;
            }
            return digitCount;
        }
    }
}
