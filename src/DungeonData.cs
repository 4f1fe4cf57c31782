/*
 * Defines plain data classes for dungeon table rows. DungeonData holds lookup dictionaries keyed
 * by integer, and each row class is a set of public fields. Newtonsoft.Json maps the JSON key
 * "event" onto battle_event because event is a C# keyword.
 */
using Game.BussinessData;
using System.Collections.Generic;
using Newtonsoft.Json;

public class DungeonData : ITableData
{
    public Dictionary<int, int> data_get_cooperate_level; 
    public Dictionary<int, DungeonCooperateAttrFactorInfo> data_get_cooperate_attr_factor;
    
    public Dictionary<int, DungeonCoinDungeonInfo> data_coin_dungeon_by_level;

}
public class DungeonCooperateWeekRewardsInfo
{
    public int id;
    public int kill_num;
    public int next_kill_num;
    public int ku_id;
    public int[] unlock_hero;
    
}

public class DungeonCooperateAttrFactorInfo
{
    public int lev;
    public int extra_hp_permillage;
    public int extra_Shield_permillage;
    public int extra_immune_dmg_permillage;
    public int hp_factor;
    public int shield_factor;
    public int immune_dmg_factor;
}

public class DungeonCoinDungeonInfo
{
    public int id;
    public int level_id;
    /// <summary>
    /// Reward fields are nested int lists, with one inner list for each reward entry, so callers
    /// index them twice.
    /// </summary>
    public List<List<int>> first_reward;
    public List<List<int>> reward;
    public List<List<int>> rank_first_rewards;
    public string desc;
    public int unlock;
    public int combat_power;
    [JsonProperty("event")]
    public int[] battle_event;
    public List<List<int>> monster_list;
    public float mon_hp_fix;
    public float new_mon_hp_fix;
    public float new_mon_hp_fix2;
    public string buff_desc;
    public float mon_atk_fix;
}
