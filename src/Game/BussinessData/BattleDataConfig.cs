/*
 * Declares the battle table shapes filled by Newtonsoft.Json. BattleData holds two Int32-keyed
 * constant maps, read through ConstIntKeyConverter and BattleDataConverter respectively. It also
 * holds summon, lottery and small-lottery tables keyed by Int32.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;
namespace Game.BussinessData
{
	public class BattleData : ITableData
	{
		[JsonConverter(typeof(ConstIntKeyConverter))]
		public Dictionary<Int32, DynamicValueInfo> data_const;
		[JsonConverter(typeof(BattleDataConverter))]
		public Dictionary<Int32, DynamicValueInfo> data_chess_const;
		public Dictionary<System.Int32, BattleSummonInfo> data_get_summon;
		public Dictionary<System.Int32, BattleLotteryInfo> data_lottery;
		/// <summary>
		/// Uses the same BattleLotteryInfo row type as data_lottery.
		/// </summary>
		public Dictionary<System.Int32, BattleLotteryInfo> data_small_lottery;
		
	}
	public class BattleSummonInfo
	{
		/// <summary>
		/// Stays 1 when a JSON entry omits lev, because absent members are not overwritten.
		/// </summary>
		public Int32 lev = 1;
		public Int32 base_id;
		public Int32 pvp_factor;
		public Int32 pvp_fix_value;
		public Int32 pvp_atk_factor;
		public Int32 pvp_atk_fix_value;
		public Int32 pvp_sp_drop_rate;
		public Int32 move_speed_factor;
		public Int32 pve_factor;
		public Int32 pve_fix_value;
		public Int32 pve_atk_factor;
		public Int32 pve_atk_fix_value;
		public Int32 pve_sp_drop_rate;

	}
	public class BattleLotteryInfo
	{
		public Int32 id;
		public Int32 lottery_type;
		public Int32 weight;
		public Int32 hero_rogue_sum1;
		public Int32 hero_rogue_sum2;
		public Int32 coin_count;
		public Int32 lottery_reward_type;
		public String coin_title;

	}
							


}
