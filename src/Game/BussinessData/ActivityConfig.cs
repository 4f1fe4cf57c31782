/*
 * Declares the activity table shapes that Newtonsoft.Json fills from config JSON: constants read
 * through ConstStringKeyConverter, first-charge rewards grouped per key, month cards and arena
 * charge rewards. ActivityData.ToString writes out only the first-charge rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;
namespace Game.BussinessData
{
	public class ActivityData : ITableData
	{
		[JsonConverter(typeof(ConstStringKeyConverter))]
		public Dictionary<System.String, DynamicValueInfo> data_const;
		public Int32 data_const_length;
		public Dictionary<System.Int32, List<FirstChargeRewardInfo>> data_first_charge_reward;
		public Dictionary<System.Int32, MonthCardInfo> data_month_card;
		public Dictionary<System.Int32, ArenaChargeRewardInfo> data_arena_charge_reward;
		/// <summary>
		/// Writes a "key:" line per entry, then "day:" and every reward pair for each info. Both
		/// dictionaries must be non-null, and each reward row needs at least two ints. For example,
		/// day 1 with [[1001,50]] gives "day:1,reward[1001,50],".
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			foreach( var item1 in data_const){
			}
			foreach( var item1 in data_first_charge_reward){
				builder.AppendFormat( "key:{0},", item1.Key );
				builder.AppendLine();
				foreach( var item2 in item1.Value){
					builder.AppendFormat( "day:{0},", item2.day );
					
					foreach( var item3 in item2.reward){
						builder.AppendFormat( "reward[{0},{1}],", item3[0],item3[1] );
						
					}
					builder.AppendLine();
				}
				
			}
			return builder.ToString();
		}
	}
	public class FirstChargeRewardInfo
	{
		public Int32 day;
		/// <summary>
		/// Jagged array: each inner array is one reward row, which ToString reads as [0] and [1].
		/// </summary>
		public Int32[][] reward;

	}
	public class MonthCardInfo
	{
		public Int32 card_type;
		public Int32 open_day;
		public Int32[][] reward;
		public Int32 num_client;

	}
	public class ArenaChargeRewardInfo
	{
		/// <summary>
		/// Stays 1 when the JSON object has no id, because Newtonsoft.Json only overwrites members
		/// present in the input.
		/// </summary>
		public Int32 id = 1;
		public Int32 score;
		public Int32[][] reward;

	}
							


}
