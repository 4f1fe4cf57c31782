/*
 * Holds the game's color tables and turns them into rich-text color tags. Lookups by id give hex
 * strings, color_item_name and Fill wrap text in <color='…'> tags, and ChangeTxtColor and
 * ChangeQualityColor switch opening tags already in a string between an entry's light-background
 * and dark-background hex. The tables are static, shared fields that every method reads at call
 * time, so editing an entry changes the output of all later calls. HexToColor turns a bare hex
 * string from these tables into a Unity Color.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Game.Bussiness
{
    public class ColorHelper
    {
        /// <summary>
        /// Hex strings here carry the leading '#', unlike the ColorHelperBGElement tables and
        /// QualityColor, which store bare six-digit hex.
        /// </summary>
        public static Dictionary<int, string> color = new Dictionary<int, string>
        {
            //原来颜色
            {0,"#ffffff"},  //白色
            {1,"#3eff1e"},  //绿色
            {2,"#225199"},  //蓝色
            {3,"#b031d5"},  //紫色
            {4,"#ff6d2d"},  //橙色
            {5,"#fff000"},  //黄色
            {6,"#df3435"},  //红色
            {7,"#808080"},   //灰色
            {8,"#fe2a00"}, //，经验buff系统信息
            {9,"#60ff4b"},  //经验历练颜色
            {10,"#31f2f9"},   //，小龙娘
            {11,"#ff9e68"}, //橙黄色
        };

        /// <summary>
        /// Uses the same ids as color; only entries 1, 3, 4 and 5 hold different hex values.
        /// </summary>
        public static Dictionary<int, string> colorScene = new Dictionary<int, string>
        {
            {0,"#ffffff"},  //白色
            {1,"#2fc823"},  //绿色
            {2,"#225199"},  //蓝色
            {3,"#ff00ff"},  //紫色
            {4,"#ffa500"},  //橙色
            {5,"#ffff00"},  //黄色
            {6,"#df3435"},  //红色
            {7,"#808080"},  //灰色
            {8,"#fe2a00"}, //，经验buff系统信息
            {9,"#60ff4b"},  //经验历练颜色
            {10,"#31f2f9"},  //，小龙娘
            {11,"#ff9e68"}, //橙黄色
        };


        /// <summary>
        /// 浅色/深色背景
        /// 数据源为client_csv/src/ColorHelper.lua
        /// </summary>
        public static Dictionary<int, ColorHelperBGElement> dataItemQualityColor = new() 
        {
            {0,new ColorHelperBGElement(){ dark_color ="a3a8ca", light_color = "686d7b" }},
            {1,new ColorHelperBGElement(){ dark_color ="6bd465", light_color = "129266" }},
            {2,new ColorHelperBGElement(){ dark_color ="6fd3fe", light_color = "008fae" }},
            {3,new ColorHelperBGElement(){ dark_color ="c06ffe", light_color = "8a30c7" }},
            {4,new ColorHelperBGElement(){ dark_color ="fecc6f", light_color = "c68200" }},
            {5,new ColorHelperBGElement(){ dark_color ="fe6f76", light_color = "be2c0a" }},
            {6,new ColorHelperBGElement(){ dark_color ="000000", light_color = "000000" }}
        };

        /// <summary>
        /// Keys run 1 to 8. ChangeTxtColor swaps entries 1 to 7 between light_color and dark_color,
        /// and GetColor returns the light_color of any key present.
        /// </summary>
        public static Dictionary<int, ColorHelperBGElement> dataGameColor = new Dictionary<int, ColorHelperBGElement>
        {
            {1, new ColorHelperBGElement(){ light_color = "157e22", dark_color = "6bd465"}},
            {2, new ColorHelperBGElement(){ light_color = "556fa3", dark_color = "70b0f7"}},
            {3, new ColorHelperBGElement(){ light_color = "89479b", dark_color = "da6dff"}},
            {4, new ColorHelperBGElement(){ light_color = "b55617", dark_color = "ea7f48"}},
            {5, new ColorHelperBGElement(){ light_color = "ae7004", dark_color = "f8d447"}},
            {6, new ColorHelperBGElement(){ light_color = "ac3838", dark_color = "ea5348"}},
            {7, new ColorHelperBGElement(){ light_color = "ecb051", dark_color = "157e21"}},
            {8, new ColorHelperBGElement(){ light_color = "f7e7d7", dark_color = "nil"}}
        };


        /// <summary>
        /// Colors an item name with the light-background hex of its quality from
        /// dataItemQualityColor.
        /// </summary>
        public static string color_item_name(int quality, string name)
        {
            string text = name;
            // Qualities 0 to 6 pick the matching entry, e.g. quality 2 gives
            // <color='#008fae'>name</color>; any other quality, negatives included, returns the
            // bare name.
            if (quality == 0)
                text = string.Format("<color='#{0}'>{1}</color>", dataItemQualityColor[0].light_color, name);
            else if (quality == 1)
                text = string.Format("<color='#{0}'>{1}</color>", dataItemQualityColor[1].light_color, name);
            else if (quality == 2)
                text = string.Format("<color='#{0}'>{1}</color>", dataItemQualityColor[2].light_color, name);
            else if (quality == 3)
                text = string.Format("<color='#{0}'>{1}</color>", dataItemQualityColor[3].light_color, name);
            else if (quality == 4)
                text = string.Format("<color='#{0}'>{1}</color>", dataItemQualityColor[4].light_color, name);
            else if (quality == 5)
                text = string.Format("<color='#{0}'>{1}</color>", dataItemQualityColor[5].light_color, name);
            else if (quality == 6)
                text = string.Format("<color='#{0}'>{1}</color>", dataItemQualityColor[6].light_color, name);
            return text;
        }

        /// <summary>
        /// 获取颜色hex
        /// </summary>
        /// <param name="color">颜色id</param>
        /// <returns></returns>
        public static string GetColor(int color)
        {
            ColorHelperBGElement cbe;
            // A known id gives '#' plus its light_color, e.g. 1 gives "#157e22". An unknown id is
            // written as its decimal digits after '#', e.g. 9 gives "#9".
            if (dataGameColor.TryGetValue(color, out cbe))
                return string.Format("#{0}", cbe.light_color);
            else
                return string.Format("#{0}", color);
        }

        /// <summary>
        /// 填充
        /// </summary>
        /// <param name="colorStr">color_bo里的颜色字串</param>
        /// <param name="str">文本</param>
        /// <returns></returns>
        public static string Fill(string colorStr, string str)
        {
            // colorStr goes inside the quotes verbatim, so it must already include any '#' prefix.
            return string.Format("<color='{0}'>{1}</color>", colorStr, str);
        }

        /// <summary>
        /// Matching is exact and case-sensitive on the form &lt;color='#hex'&gt;, so tags with
        /// other quoting or uppercase hex are left alone. Closing tags and entry 8 are never
        /// touched.
        /// </summary>
        public static string ChangeTxtColor(string str, bool is_dark_bg)
        {
            var format = "<color='#{0}'>";
            string dstStr = str;
            string src = null;
            string dst = null;
            // On a dark background each entry's light tag is replaced by its dark tag, and on a
            // light background the reverse. Replacements run in key order over the running string,
            // e.g. <color='#157e22'> becomes <color='#6bd465'> when is_dark_bg is true.
            if (is_dark_bg)
            {
                for (int i = 1; i <= 6; i++)
                {
                    src = string.Format(format, dataGameColor[i].light_color);
                    dst = string.Format(format, dataGameColor[i].dark_color);
                    dstStr = dstStr.Replace(src, dst);
                }
                // Entry 7 is swapped after the loop, so the loop and this step together cover keys
                // 1 to 7.
                src = string.Format(format, dataGameColor[7].light_color);
                dst = string.Format(format, dataGameColor[7].dark_color);
                dstStr = dstStr.Replace(src, dst);
            }
            else
            {
                for (int i = 1; i <= 6; i++)
                {
                    src = string.Format(format, dataGameColor[i].dark_color);
                    dst = string.Format(format, dataGameColor[i].light_color);
                    dstStr = dstStr.Replace(src, dst);
                }
                src = string.Format(format, dataGameColor[7].dark_color);
                dst = string.Format(format, dataGameColor[7].light_color);
                dstStr = dstStr.Replace(src, dst);
            }
            return dstStr;
        }

        /// <summary>
        /// Does the same tag swap as ChangeTxtColor, but over dataItemQualityColor keys 0 to 6. The
        /// default isDarkBg of false turns dark-background tags into light-background ones. Entry 6
        /// has identical light and dark hex, so its replacement leaves the string unchanged.
        /// </summary>
        public static string ChangeQualityColor(string str, bool isDarkBg = false)
        {
            var format = "<color='#{0}'>";
            string dstStr = str;
            if (isDarkBg)
            {

                for (int i = 0; i < 7; i++)
                {
                    var src = string.Format(format, dataItemQualityColor[i].light_color);
                    var dst = string.Format(format, dataItemQualityColor[i].dark_color);
                    dstStr = dstStr.Replace(src, dst);
                }
            }
            else
            {
                for (int i = 0; i < 7; i++)
                {
                    var src = string.Format(format, dataItemQualityColor[i].dark_color);
                    var dst = string.Format(format, dataItemQualityColor[i].light_color);
                    dstStr = dstStr.Replace(src, dst);
                }
            }
            return dstStr;
        }

        /// <summary>
        /// Bare hex without '#', equal to the dark_color of dataItemQualityColor keys 0 to 5, so
        /// these values can go straight into HexToColor.
        /// </summary>
        public static Dictionary<int, string> QualityColor = new()
        {
            {0, "a3a8ca"},
            {1, "6bd465"},
            {2, "6fd3fe"},
            {3, "c06ffe"},
            {4, "fecc6f"},
            {5, "fe6f76"},
        };

        /// <summary>
        /// Every entry starts as opaque black, because Unity's three-argument Color constructor
        /// sets alpha to 1.
        /// </summary>
        public static Dictionary<int, Color> QualityColorVal = new()
        {
            {0, new Color(0,0,0)},
            {1, new Color(0,0,0)},
            {2, new Color(0,0,0)},
            {3, new Color(0,0,0)},
            {4, new Color(0,0,0)},
            {5, new Color(0,0,0)},
        };

        /// <summary>
        /// Has the same keys and the same opaque black starting values as QualityColorVal, but is a
        /// separate dictionary instance.
        /// </summary>
        public static Dictionary<int, Color> QualityColorVal1 = new()
        {
            {0, new Color(0,0,0)},
            {1, new Color(0,0,0)},
            {2, new Color(0,0,0)},
            {3, new Color(0,0,0)},
            {4, new Color(0,0,0)},
            {5, new Color(0,0,0)},
        };

        /// <summary>
        /// Expects bare hex with no '#': six digits for RGB or eight for RGBA. Each pair is parsed
        /// as hex and divided by 255, e.g. "6bd465" gives r=107/255≈0.42, g=212/255≈0.83,
        /// b=101/255≈0.40 and a=1. Fewer than six characters makes Substring throw, and a non-hex
        /// pair such as "#6" makes int.Parse throw FormatException. With seven characters the last
        /// one is ignored.
        /// </summary>
        public static Color HexToColor(string hex)
        {
            var r = int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber) / 255.0f;
            var g = int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber) / 255.0f;
            var b = int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber) / 255.0f;
            var a = 1f;
            if (hex.Length >= 8)
            {
                a = int.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) / 255.0f;
            }

            return new Color(r, g, b, a);
        }
        
        /// <summary>
        /// Numbering starts at 1, so default(MsgType), which is 0, matches no named member.
        /// </summary>
        public enum MsgType
        {
            Role = 1, // 人物信息
            Guild = 2, // 公会神兽
            Item = 3, // 道具
            Map = 4, // 地图
            System = 5, // 系统
            Pet = 6, // 神兽
            Wing = 7, // 翅膀
            Unit = 8, // 坐骑
            Guard = 9, // 守护
            Honor = 10, // 荣誉
            Achievement = 11, // 成就
            Rec = 12, // 胸章
            Ride = 13, // 骑宠
        }
    }
}
