/*
 * Holds one snapshot of a match as read from Lua. It covers heroes on the board, the BD list,
 * gold, hp and shield, costs, grid usage, monster counts, equipment per career, mergeable heroes
 * and active skills. CreateFromLuaTable builds it field by field, the nested structs provide their
 * own Lua readers, and ValidateGameState checks the result afterwards. Scalar fields missing from
 * the Lua table become -1, so ValidateGameState rejects a snapshot that lacks gold, hp, a cost or
 * a grid count.
 */
using Game.Logic;
using LuaInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Game.Bussiness.HeroEnum;

namespace Game.Bussiness
{
    public class HeroGameState
    {

        /// <summary>
        /// 英雄数据
        /// </summary>
        public HeroStateData[] hero_data;
        public struct HeroStateData
        {
            public int hero_level;      // 等级
            public int hero_star;       // 星级
            public int hero_position;   // 位置: 0正中心; 1 - 4. "右上, 右下, 左下, 左上"
            public int hero_id;           // 类型id
            public long hero_bonus;
            public bool args_angel;      // 特殊参数: 是否根据战力飞升天使

            /// <summary>
            /// There are no defaults here except for args_angel; Convert turns a missing (null)
            /// value into 0 for the numeric fields.
            /// </summary>
            public static HeroStateData CreateFromLuaTable(LuaInterface.LuaTable luaTable)
            {
                return new HeroStateData
                {
                    hero_level = Convert.ToInt32(luaTable["hero_level"]),
                    hero_star = Convert.ToInt32(luaTable["hero_star"]),
                    hero_position = Convert.ToInt32(luaTable["hero_position"]),
                    hero_id = Convert.ToInt32(luaTable["hero_id"]),
                    hero_bonus = Convert.ToInt64(luaTable["hero_bonus"]),
                    args_angel = Convert.ToBoolean(luaTable["args_angel"] ?? false),
                };
            }
            /// <summary>
            /// 支持批量创建
            /// </summary>
            /// <param name="luaTable"></param>
            /// <returns></returns>
            public static HeroStateData[] CreateArrayFromLuaTable(LuaInterface.LuaTable luaTable)
            {
                // A missing hero_data key arrives here as null, and an empty array comes back.
                if (luaTable == null)
                {
                    return new HeroStateData[0];  // 返回空的HeroStateData数组而不是null
                }

                var ret_array = new HeroStateData[luaTable.Length];

                // 将表转换为对象数组
                object[] tableArray = luaTable.ToArray();

                for (int i = 0; i < tableArray.Length; i++)
                {
                    // Each element must itself be a Lua table, or the cast throws.
                    ret_array[i] = CreateFromLuaTable((LuaInterface.LuaTable)tableArray[i]);
                }

                return ret_array;
            }

        }

        /// <summary>
        /// BD数据
        /// </summary>
        public BDItem[] bd_list;


        /// <summary>
        /// 当前金币数量
        /// </summary>
        public int gold;

        /// <summary>
        /// 生命值
        /// </summary>
        public long hp;

        /// <summary>
        /// 最大生命值
        /// </summary>
        public long max_hp;

        /// <summary>
        /// 护盾值
        /// </summary>
        public long shield;

        /// <summary>
        /// 防御值?
        /// </summary>
        public int defend;

        /// <summary>
        /// 召唤价格
        /// </summary>
        public int hero_cost;

        /// <summary>
        /// 布阵价格
        /// </summary>
        public int bd_cost;

        /// <summary>
        /// 拥有格子数
        /// </summary>
        public int grid;

        /// <summary>
        /// 使用的格子数
        /// </summary>
        public int use_grid;

        /// <summary>
        /// 最大格子数
        /// </summary>
        public int max_grid;

        /// <summary>
        /// 当前关卡
        /// </summary>
        public int round;

        /// <summary>
        /// 怪物总数
        /// </summary>
        public int total_monsters;

        /// <summary>
        /// 每格怪物数
        /// </summary>
        public float monster_density;

        /// <summary>
        /// sdkuid,收集规则埋点用
        /// </summary>
        public int chr_id;

        /// <summary>
        /// 分服ID,收集规则埋点用
        /// </summary>
        public int server_id;

        /// <summary>
        /// 平台,收集规则埋点用
        /// </summary>
        public string platform;

        /// <summary>
        /// Counts for grids 1 to 6; each is -1 when its key is missing.
        /// </summary>
        public int grid_1_monsters; // 1~6格怪物数量
        public int grid_2_monsters;
        public int grid_3_monsters;
        public int grid_4_monsters;
        public int grid_5_monsters;
        public int grid_6_monsters;

        /// <summary>
        /// 可合成英雄数据
        /// </summary>
        public List<MergeHeroReportData> mergeable_heroes;

        /// <summary>
        /// 当前中心位置装备部位
        /// </summary>
        public float[] equipment;

        /// <summary>
        /// 主角色ID
        /// </summary>
        public int main_c_id;

        // 当前激活可以使用的技能信息
        public struct ActiveSkillData
        {
            public int skill_type;                        // 技能类型
            public int skill_id;                          // 技能ID
            public bool skill_available;                  // 是否可用
            public Dictionary<string, int> skill_args;    // 技能参数

            public static ActiveSkillData CreateFromLuaTable(LuaInterface.LuaTable luaTable)
            {
                ActiveSkillData data = new ActiveSkillData();
                // A null entry yields the default struct, with skill_type and skill_id at 0 rather
                // than -1.
                if (luaTable != null)
                {
                    data.skill_type = Convert.ToInt32(luaTable["skill_type"] ?? -1);
                    data.skill_id = Convert.ToInt32(luaTable["skill_id"] ?? -1);
                    data.skill_available = Convert.ToBoolean(luaTable["skill_available"] ?? false);

                    // skill_args stays null when the key is absent, and ToLuaTable relies on that
                    // to omit it.
                    if (luaTable["skill_args"] != null)
                    {
                        data.skill_args = new Dictionary<string, int>();
                        var argsTable = (LuaTable)luaTable["skill_args"];
                        foreach (DictionaryEntry entry in argsTable.ToDictTable())
                        {
                            // Keys are stored as strings, and missing values as 0.
                            data.skill_args[entry.Key.ToString()] = Convert.ToInt32(entry.Value ?? 0);
                        }
                    }
                }
                return data;
            }

            public static List<ActiveSkillData> CreateListFromLuaTable(LuaInterface.LuaTable luaTable)
            {
                if (luaTable == null)
                {
                    return new List<ActiveSkillData>();
                }

                var ret_list = new List<ActiveSkillData>(luaTable.Length);

                // Lua arrays start at 1, so this walks indexes 1 to Length.
                for (int i = 1; i <= luaTable.Length; i++)
                {
                    ret_list.Add(CreateFromLuaTable((LuaInterface.LuaTable)luaTable[i]));
                }

                return ret_list;
            }


            /// <summary>
            /// Builds a fresh table in the shared Lua state, the reverse of CreateFromLuaTable.
            /// </summary>
            public LuaInterface.LuaTable ToLuaTable()
            {
                LuaTable lTable = GameContext.GetInstance().LuaState.NewTable();
                // The value -1, which the reader gives for a missing key, is left out, so a round
                // trip keeps the key absent; for example, skill_type -1 writes no skill_type.
                if (skill_type > -1)
                {
                    lTable["skill_type"] = skill_type;
                }
                if (skill_id > -1)
                {
                    lTable["skill_id"] = skill_id;
                }
                if (skill_args != null)
                {
                    LuaTable atTable = GameContext.GetInstance().LuaState.NewTable();
                    foreach (var item in skill_args)
                    {
                        atTable[item.Key] = item.Value;
                    }
                    lTable["skill_args"] = atTable;
                }

                // This is written in every case, so a missing flag comes back as false.
                lTable["skill_available"] = skill_available;

                return lTable;
            }
        }


        public List<ActiveSkillData> active_skill;

        /// <summary>
        /// 验证游戏状态数据的完整性和合法性
        /// </summary>
        public bool ValidateGameState()
        {
            // 数值类型验证
            if (gold < 0) return false;
            if (hp < 0) return false;
            // CreateFromLuaTable gives at worst an empty array, so this check matters for
            // instances built another way, such as from JSON.
            if (hero_data == null) return false;
            if (hero_cost < 0) return false;
            if (bd_cost < 0) return false;
            if (grid < 0) return false;
            if (use_grid < 0) return false;
            if (max_grid < 0) return false;
            return true;
        }

        /// <summary>
        /// luaTable itself must not be null; each nested reader handles its own missing subtable.
        /// </summary>
        public static HeroGameState CreateFromLuaTable(LuaInterface.LuaTable luaTable)
        {
            var data = new HeroGameState();
            data.hero_data = HeroStateData.CreateArrayFromLuaTable((LuaTable)luaTable["hero_data"]);
            data.bd_list = BDItem.CreateArrayFromLuaTable(luaTable, "bd_list");
            // Each absent key becomes -1 through ??, which ValidateGameState treats as invalid for
            // the fields it checks.
            data.gold = Convert.ToInt32(luaTable["gold"] ?? -1);
            data.hp = Convert.ToInt64(luaTable["hp"] ?? -1);
            data.max_hp = Convert.ToInt64(luaTable["max_hp"] ?? -1);
            data.shield = Convert.ToInt64(luaTable["shield"] ?? -1);
            data.defend = Convert.ToInt32(luaTable["defend"] ?? -1);
            data.hero_cost = Convert.ToInt32(luaTable["hero_cost"] ?? -1);
            data.bd_cost = Convert.ToInt32(luaTable["bd_cost"] ?? -1);
            data.grid = Convert.ToInt32(luaTable["grid"] ?? -1);
            data.use_grid = Convert.ToInt32(luaTable["use_grid"] ?? -1);
            data.max_grid = Convert.ToInt32(luaTable["max_grid"] ?? -1);
            data.round = Convert.ToInt32(luaTable["round"] ?? -1);
            data.total_monsters = Convert.ToInt32(luaTable["total_monsters"] ?? -1);
            data.monster_density = Convert.ToSingle(luaTable["monster_density"] ?? -1);
            data.main_c_id = Convert.ToInt32(luaTable["main_c_id"] ?? -1);

            // A missing equipment table leaves all eight slots at 0.
            LuaTable equipTable = (LuaTable)luaTable["equipment"];
            // 8个部位：直接index对应枚举Career的值
            data.equipment = new float[8];
            if (equipTable != null)
            {
                foreach (DictionaryEntry entry in equipTable.ToDictTable())
                {
                    // Enum.TryParse accepts either a career name or its numeric value as the key.
                    // Keys that parse as neither are skipped, and the value goes to the slot
                    // numbered like the career.
                    if (Enum.TryParse<Career>(entry.Key.ToString(), out var career))
                    {
                        // equipment[(int)Career] = 装备值（Career枚举直接对应索引）
                        data.equipment[(int)career] = Convert.ToSingle(entry.Value ?? 0f);
                    }
                }
            }

            data.chr_id = Convert.ToInt32(luaTable["chr_id"] ?? -1);
            data.server_id = Convert.ToInt32(luaTable["server_id"] ?? -1);
            data.platform = Convert.ToString(luaTable["platform"] ?? null);

            // 解析新增字段
            data.grid_1_monsters = Convert.ToInt32(luaTable["grid_1_monsters"] ?? -1);
            data.grid_2_monsters = Convert.ToInt32(luaTable["grid_2_monsters"] ?? -1);
            data.grid_3_monsters = Convert.ToInt32(luaTable["grid_3_monsters"] ?? -1);
            data.grid_4_monsters = Convert.ToInt32(luaTable["grid_4_monsters"] ?? -1);
            data.grid_5_monsters = Convert.ToInt32(luaTable["grid_5_monsters"] ?? -1);
            data.grid_6_monsters = Convert.ToInt32(luaTable["grid_6_monsters"] ?? -1);
            data.mergeable_heroes = MergeHeroReportData.CreateListFromLuaTable((LuaInterface.LuaTable)luaTable["mergeable_heroes"]);

            // An absent active_skill key gives an empty list, not null.
            data.active_skill = ActiveSkillData.CreateListFromLuaTable((LuaInterface.LuaTable)luaTable["active_skill"]);

            return data;
        }

    }
}
