/*
 * Copies C# collections into new Lua tables created on the shared LuaState from GameContext,
 * shifting 0-based lists to Lua's 1-based array indices. It also writes 64-bit integers into
 * tables with a width that depends on the platform.
 */
namespace Game.Bussiness
{
    using System;
    using System.Collections.Generic;
    using Game.Logic;
    using LuaInterface;
    using UnityEngine;
    public static class LuaTableUtils
    {
        /// <summary>
        /// Entries keep their string keys, so the result is a hash-style table rather than an
        /// array.
        /// </summary>
        public static LuaTable StringInt2ArrayTable(Dictionary<string, int> dic)
        {
            var tableObj = GameContext.GetInstance().LuaState.NewTable();
            foreach (var item in dic)
            {
                tableObj[item.Key] = item.Value;
            }
            return tableObj;
        }

        /// <summary>
        /// Reads keys 1 to Count in order, so the dictionary must hold exactly those keys: for keys
        /// {1, 3}, Count is 2 and dic[2] throws KeyNotFoundException.
        /// </summary>
        public static LuaTable IntInt2ArrayTable(Dictionary<int, int> dic)
        {
            var tableObj = GameContext.GetInstance().LuaState.NewTable();
            for (int i = 1; i <= dic.Count; i++)
            {
                tableObj[i] = dic[i];
            }
            return tableObj;
        }

        /// <summary>
        /// Follows the same key rule as IntInt2ArrayTable; each value is cast to int, which in an
        /// unchecked context keeps only the low 32 bits of a value beyond int range.
        /// </summary>
        public static LuaTable IntLong2ArrayTable(Dictionary<int, long> dic)
        {
            var tableObj = GameContext.GetInstance().LuaState.NewTable();

            for (int i = 1; i <= dic.Count; i++)
            {
                tableObj[i] = (int)dic[i];
            }
            return tableObj;
        }

        public static LuaTable IntList2ArrayTable(List<int> list)
        {
            var tableObj = GameContext.GetInstance().LuaState.NewTable();

            for (int i = 1; i <= list.Count; i++)
            {
                tableObj[i] = list[i - 1];
            }
            return tableObj;
        }
        
        /// <summary>
        /// Each inner list becomes its own new table stored at its 1-based index; an empty inner
        /// list gives an empty table.
        /// </summary>
        public static LuaTable Int2dList2ArrayTable(List<List<int>> list)
        {
            var tableObj = GameContext.GetInstance().LuaState.NewTable();

            for (int i = 1; i <= list.Count; i++)
            {
                var table = GameContext.GetInstance().LuaState.NewTable();
                tableObj[i] = table;
                var iList = list[i - 1];
                for (int j = 1; j <= iList.Count; j++)
                {
                    table[j] = iList[j-1];
                }
            }
            return tableObj;
        }

        /// <summary>
        /// The list is indexed directly from 1 to Count, with no shift.
        /// </summary>
        public static LuaTable IntList2ArrayTable(OneBasedList<int> list)
        {
            var tableObj = GameContext.GetInstance().LuaState.NewTable();
            for (int i = 1; i <= list.Count; i++)
            {
                tableObj[i] = list[i];
            }
            return tableObj;
        }

        /// <summary>
        /// On PC the value is narrowed to int before it is stored; elsewhere the full 64-bit value
        /// is stored. The two overloads below follow the same rule.
        /// </summary>
        public static void SetLuaTableInt(LuaTable table, string key, UInt64 value)
        {
            if (BaseUtils.IsPc())
            {
                table[key] = (int)value;
            }
            else
            {
                table[key] = value;
            }
        }

        public static void SetLuaTableInt(LuaTable table, string key, long value)
        {
            if (BaseUtils.IsPc())
            {
                table[key] = (int)value;
            }
            else
            {
                table[key] = value;
            }
        }

        public static void SetLuaTableInt(LuaTable table, int key, long value)
        {
            if (BaseUtils.IsPc())
            {
                table[key] = (int)value;
            }
            else
            {
                table[key] = value;
            }
        }
    }
}
