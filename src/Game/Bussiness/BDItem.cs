/*
 * Converts Lua tables into BDItem records, each holding a hero id and a BD id. It can read one
 * record, or an array read from a list subtable. Missing keys become -1, and a missing list
 * becomes an empty array.
 */
namespace Game.Bussiness
{
    using System;
    using LuaInterface;

    public class BDItem
    {
        public int bd_hero;            // BD英雄的id
        public int bd_id;             // BD技能的id

        // 验证BD列表的合法性
        public static bool ValidateBdList(BDItem[] bds, out string error)
        {
            if (bds == null)
            {
                error = "错误: BD列表必须是表类型";
                return false;
            }

            error = "正确Bd列表";
            return true;
        }


        public static BDItem CreateFromLuaTable(LuaInterface.LuaTable luaTable)
        {
            // A key absent from the table reads as null, so the ?? turns it into -1 before
            // conversion.
            return new BDItem
            {
                bd_hero = Convert.ToInt32(luaTable["bd_hero"] ?? -1),
                bd_id = Convert.ToInt32(luaTable["bd_id"] ?? -1),
            };
        }


        public static BDItem[] CreateArrayFromLuaTable(LuaInterface.LuaTable luaTable, string name)
        {
        	// Looks up the named subtable, such as "bd_list", and hands it to the overload below,
        	// which also covers the case where that key is absent.
        	return CreateArrayFromLuaTable((LuaInterface.LuaTable)luaTable[name]);
        }

        /// <summary>
        /// 支持批量创建
        /// </summary>
        /// <param name="stTable"></param>
        /// <returns></returns>
        public static BDItem[] CreateArrayFromLuaTable(LuaInterface.LuaTable stTable)
        {
            if (stTable == null)
            {
                return new BDItem[0];  // 返回空的BDItem数组而不是null
            }

            var ret_array = new BDItem[stTable.Length];

            // 将表转换为对象数组
            object[] tableArray = stTable.ToArray();

            for (int i = 0; i < tableArray.Length; i++)
            {
                ret_array[i] = CreateFromLuaTable((LuaInterface.LuaTable)tableArray[i]);
            }

            return ret_array;
        }
    }
}
