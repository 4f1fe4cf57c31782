/*
 * Reads and writes typed values in string-keyed parameter dictionaries, and Key packs an id and a
 * level into one int. The overloads in the old region take Dictionary<string, object> and cast or
 * convert the stored object. The later ones take Dictionary<string, DynamicValueInfo> and hand off
 * to that type's typed getters and setters. Getters return a fallback (0, false, null or a passed
 * default) for a missing key. In the object-based getters a stored value of the wrong type usually
 * throws instead of falling back; TryGetParamInt instead logs the value and returns its default.
 */
namespace Game.Bussiness
{
    using System.Collections.Generic;
    using System;
    using UnityEngine;
    using Game.Logic;
    using Game.BussinessData;

    public static class ConfigUtils
    {
        /// <summary>
        /// Shifts id left by as many decimal digits as lev has, then appends lev. For id 12 and lev
        /// 35 the loop runs twice (35→3→0), giving 12*100+35 = 1235. With lev 0 or negative the
        /// loop never runs and the result is id + lev, so id 12 with lev 0 gives 12. id times the
        /// power of ten, plus lev, must fit in an int.
        /// </summary>
        public static int Key(int id, int lev, bool isSkill = false)
        {
            int tempLev = lev;
            int upTimes = 0;
            while (tempLev > 0)
            {
                // tempLev / 10 is integer division, so each pass removes one decimal digit and
                // upTimes ends as the digit count.
                tempLev = (int)Math.Floor((double)(tempLev / 10));
                ++upTimes;
            }
            return (int)Math.Floor(id * Math.Pow(10, upTimes)) + lev;
        }

#region old
        // 是否存在该标识
        public static bool ExistsParam(Dictionary<string, object> param, string key)
        {
            return param.ContainsKey(key);
        }

        /// <summary>
        /// Tolerates non-integer types. Boxed integral types go through Convert.ToInt32, and
        /// anything else is parsed from its ToString text. Text that is not an integer is logged
        /// with the key, type and value before defaultValue is returned. E.g. the string "42" gives
        /// 42, while a boxed 3.5f fails to parse and returns defaultValue. An integral value
        /// outside int range, such as a large long, still makes Convert.ToInt32 throw
        /// OverflowException.
        /// </summary>
        public static int TryGetParamInt(Dictionary<string, object> param, string key, int defaultValue = 0)
        {
            if (param.TryGetValue(key, out var obj))
            {
                if (obj is int || obj is long || obj is short || obj is byte || obj is sbyte || obj is ushort || obj is uint || obj is ulong)
                {
                    return Convert.ToInt32(obj);
                }
                else if (int.TryParse(obj.ToString(), out var num))
                {
                    return num;
                }
                else
                {
                    PrintUtils.LogErrorFormat("key[{0}]对应的值的实际类型[{1}]，实际值[{2}]并非整型", key, obj.GetType(), obj.ToString());
                }
            }
            return defaultValue;
        }

        // [已废弃]获得该标识的整数值
        public static int GetParamInt(Dictionary<int, int> param, int key, int defaultValue = 0)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value;
            }
            return defaultValue;
        }

        // [已废弃]获得该标识的整数值
        public static int GetParamInt(Dictionary<int, DynamicValueInfo> param, int key, int defaultValue = 0)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetInt();
            }
            return defaultValue;
        }

        /// <summary>
        /// Converts with Convert.ToInt32, so a double is rounded to the nearest integer with ties
        /// to even (2.5 gives 2, 3.5 gives 4), a string is parsed, and a stored null gives 0. A
        /// type with no conversion throws InvalidCastException instead of returning defaultValue.
        /// </summary>
        public static int GetParamInt(this Dictionary<string, object> param, string key, int defaultValue = 0)
        {
            if (param.TryGetValue(key, out var value))
            {
                return Convert.ToInt32(value);
            }
            return defaultValue;
        }

        // [已废弃]获得该标识的整数值
        public static long GetParamLong(Dictionary<int, long> param, int key, long defaultValue = 0)
        {
            if (param.TryGetValue(key, out var value))
            {
                return Convert.ToInt64(value);
            }
            return defaultValue;
        }

        /// <summary>
        /// Convert.ToInt64 widens any stored integral type and rounds a double in the same way as
        /// GetParamInt; a stored null gives 0.
        /// </summary>
        public static long GetParamLong(Dictionary<string, object> param, string key, long defaultValue = 0)
        {
            if (param.TryGetValue(key, out var value))
            {
                return Convert.ToInt64(value);
            }
            return defaultValue;
        }

        /// <summary>
        /// (float)value is an unboxing cast, so it works only when a float was stored; a boxed int
        /// or double throws InvalidCastException.
        /// </summary>
        public static float GetParamFloat(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return (float)value;
            }
            return 0;
        }

        /// <summary>
        /// A missing key gives null, while a stored null gives an empty string from
        /// Convert.ToString.
        /// </summary>
        public static string GetParamString(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return Convert.ToString(value);
            }
            return null;
        }

        public static string GetParamString(Dictionary<string, object> param, string key, string defaultValue)
        {
            if (param.TryGetValue(key, out var value))
            {
                return Convert.ToString(value);
            }
            return defaultValue;
        }

        /// <summary>
        /// Uses the stored object's own ToString, e.g. a boxed 7 gives "7"; a missing key gives
        /// null.
        /// </summary>
        public static string TryGetParamString(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.ToString();
            }
            return null;
        }

        /// <summary>
        /// Requires a boxed bool, because any other stored type makes the unboxing cast throw
        /// InvalidCastException. A missing key or a stored false gives false.
        /// </summary>
        public static bool GetParamBool(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value) && (bool)value == true)
                return true;
            return false;
        }

        /// <summary>
        /// Here and in the other object-casting getters below, a stored null is returned as null
        /// and a value of another type throws InvalidCastException.
        /// </summary>
        public static List<int> GetParamIntList(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return (List<int>)value;
            }
            return null;
        }

        public static int[] GetParamIntArray(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                // When DebugUtils.IS_DEBUG is set, a failed cast first logs the stored type and
                // then the exception is rethrown. Otherwise the InvalidCastException propagates
                // without that log.
                if (DebugUtils.IS_DEBUG)
                {
                    try
                    {
                        return (int[])value;
                    }
                    catch (Exception ex)
                    {
                        PrintUtils.LogErrorFormat("转换类型失败，实际类型[{0}]", value.GetType());
                        throw ex;
                    }
                }
                else
                {
                    return (int[])value;
                }
            }
            return null;
        }

        public static int[][] GetParamIntArrayArray(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return (int[][])value;
            }
            return null;
        }

        public static RangeInfo GetParamRangeInfo(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return (RangeInfo)value;
            }
            return null;
        }

        public static BattleBaseEntity GetParamEntity(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return (BattleBaseEntity)value;
            }
            return null;
        }

        public static BattleBaseAtkEntity GetParamAtkEntity(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return (BattleBaseAtkEntity)value;
            }
            return null;
        }

        public static Dictionary<string, object> GetParamDictionary(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return (Dictionary<string, object>)value;
            }
            return null;
        }

        public static IntMixArray GetParamIntMixArray(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return (IntMixArray)value;
            }
            return null;
        }
        public static List<Dictionary<string, object>> GetParamListDictionary(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return (List<Dictionary<string, object>>)value;
            }
            return null;
        }

        public static List<IntMixArray> GetParamListIntMixArray(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return (List<IntMixArray>)value;
            }
            return null;
        }


        public static VInt3 GetParamVInt3(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return (VInt3)value;
            }
            return null;
        }

        /// <summary>
        /// Returns the stored object uncast, so unlike the typed getters it cannot fail on the
        /// value's type.
        /// </summary>
        public static object GetParamObject(this Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        public static GameObject GetParamGameObject(Dictionary<string, object> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return (GameObject)value;
            }
            return null;
        }
#endregion

        // 是否存在该标识
        public static bool ExistsParam(Dictionary<string, DynamicValueInfo> param, string key)
        {
            return param.ContainsKey(key);
        }

        /// <summary>
        /// Returns the string only when the entry's type is DynamicValueType.String; any other
        /// type, or a missing key, gives null. GetParamString, by contrast, calls GetString
        /// whatever the type.
        /// </summary>
        public static string TryGetString(Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value) && value.type == DynamicValueType.String)
            {
                return value.GetString();
            }
            return null;
        }

        // [已废弃]获得该标识的整数值
        public static int GetParamInt(this Dictionary<string, DynamicValueInfo> param, string key, int defaultValue = 0)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetInt();
            }
            return defaultValue;
        }

        // [已废弃]获得该标识的浮点数值
        public static float GetParamFloat(Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetFloat();
            }
            return 0;
        }

        // [已废弃]获得该标识的字符串值
        public static string GetParamString(this Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetString();
            }
            return null;
        }

        // [已废弃]获得该标识的字符串值
        public static string GetParamString(this Dictionary<string, DynamicValueInfo> param, string key, string defaultValue)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetString();
            }
            else
            {
                return defaultValue;
            }
        }

        // 获得该标识的布尔值
        public static bool GetParamBool(Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetBool();
            }
            return false;
        }

        /// <summary>
        /// Builds a fresh RangeInfo from the entry's dictionary form by reading its "type" and
        /// "radius" fields; each absent field falls back to 0.
        /// </summary>
        public static RangeInfo GetParamRangeInfo(Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                var valueDict = value.GetDictionary();
                var rangeInfo = new RangeInfo();
                // These are unboxing casts, so a "radius" stored as anything but a boxed int, such
                // as a long or a string, throws InvalidCastException. "type" likewise must hold a
                // value the enum can unbox from.
                rangeInfo.type = valueDict.TryGetValue("type", out var typeValue) ? (RangeDefine.RangeType)typeValue : 0;
                rangeInfo.radius = valueDict.TryGetValue("radius", out var strValue) ? (int)strValue : 0;
                return rangeInfo;
            }
            return null;
        }

        public static IntMixArray GetParamIntMixArray(Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetIntMixArray();
            }
            return null;
        }

        public static List<IntMixArray> GetParamListIntMixArray(Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetListIntMixArray();
            }
            return null;
        }

        public static SpecIntMixArray GetParamSpecIntMixArray(Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetSpecIntMixArray();
            }
            return null;
        }

        public static List<SpecIntMixArray> GetParamListSpecIntMixArray(Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetListSpecIntMixArray();
            }
            return null;
        }

        /// <summary>
        /// This overload returns List&lt;int&gt; from GetArrayInt, while the object-based
        /// GetParamIntArray returns int[]. Being an extension, dict.GetParamIntArray(key) on this
        /// dictionary type lands here.
        /// </summary>
        public static List<int> GetParamIntArray(this Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetArrayInt();
            }
            return null;
        }

        public static List<List<int>> GetParamIntArrayArray(Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetArrayArrayInt();
            }
            return null;
        }

        public static List<List<List<int>>> GetParamIntArrayArrayArray(Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetArrayArrayArrayInt();
            }
            return null;
        }

        public static Dictionary<string, object> GetParamDictionary(Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetDictionary();
            }
            return null;
        }

        public static Dictionary<string, DynamicValueInfo> GetParamNativeDictionary(
            Dictionary<string, DynamicValueInfo> param,
            string key)
        {
            param.TryGetValue(key, out var value);
            return null;
        }

        /// <summary>
        /// Gives false when the key is missing; otherwise the answer comes from the stored
        /// DynamicValueInfo. IsParamArray and IsMixListListDictionary below follow the same
        /// pattern.
        /// </summary>
        public static bool IsParamInt(Dictionary<string, DynamicValueInfo> param, string key)
        {
            return param.TryGetValue(key, out var value) && value.IsInt();
        }

        public static bool IsParamArray(Dictionary<string, DynamicValueInfo> param, string key)
        {
            return param.TryGetValue(key, out var value) && value.IsArray();
        }

        public static bool IsMixListListDictionary(Dictionary<string, DynamicValueInfo> param, string key)
        {
            return param.TryGetValue(key, out var value) && value.IsMixListListDictionary();
        }

        // 设置一个整型类型的标识
        public static void SetParamInt(Dictionary<string, DynamicValueInfo> param, string key, int value)
        {
            // An existing entry is updated through SetInt rather than replaced in the dictionary,
            // and only a missing key gets a new DynamicValueInfo. SetParamFloat, SetParamString
            // and SetParamBool work the same way with their own setter and constructor.
            if (param.TryGetValue(key, out var tmp))
            {
                tmp.SetInt(value);
            }
            else
            {
                var dynamicValue = new DynamicValueInfo(value);
                param[key] = dynamicValue;
            }
        }

        // 设置一个浮点型类型的标识
        public static void SetParamFloat(Dictionary<string, DynamicValueInfo> param, string key, float value)
        {
            if (param.TryGetValue(key, out var tmp))
            {
                tmp.SetFloat(value);
            }
            else
            {
                var dynamicValue = new DynamicValueInfo(value);
                param[key] = dynamicValue;
            }
        }

        // 设置一个字符串类型的标识
        public static void SetParamString(Dictionary<string, DynamicValueInfo> param, string key, string value)
        {
            if (param.TryGetValue(key, out var tmp))
            {
                tmp.SetString(value);
            }
            else
            {
                var dynamicValue = new DynamicValueInfo(value);
                param[key] = dynamicValue;
            }
        }

        // 设置一个布尔类型的标识
        public static void SetParamBool(Dictionary<string, DynamicValueInfo> param, string key, bool value)
        {
            if (param.TryGetValue(key, out var tmp))
            {
                tmp.SetBool(value);
            }
            else
            {
                var dynamicValue = new DynamicValueInfo(value);
                param[key] = dynamicValue;
            }
        }

        public static List<string> GetParamStringArray(this Dictionary<string, DynamicValueInfo> param, string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetArrayString();
            }
            return null;
        }

        public static List<List<Dictionary<string, DynamicValueInfo>>> GetParamListListDictionary(
            Dictionary<string, DynamicValueInfo> param,
            string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetListListDictionary();
            }
            return null;
        }

        public static Dictionary<string, object> GetParamMixListListDictionary(
            Dictionary<string, DynamicValueInfo> param,
            string key)
        {
            if (param.TryGetValue(key, out var value))
            {
                return value.GetMixListListDictionary();
            }
            return null;
        }

    }
}
