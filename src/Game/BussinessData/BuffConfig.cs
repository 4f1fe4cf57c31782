/*
 * Declares the buff table shape. BuffData maps an Int32 id to a BuffInfo, whose condition,
 * parameter, range and layer fields are read through dedicated converters. BuffRemoveCondInfo and
 * AbsorbLimitInfo are plain holders whose non-ASCII member names must match the JSON keys.
 * ToString walks every buff and prints its priority, condition count and attack type, then each
 * condition pair and each param pair.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;
using System.Text;

namespace Game.BussinessData
{
	public class BuffData : ITableData
	{
		public Int32 data_buff_length;
		public Int32 data_const_length;
		public Dictionary<Int32, BuffInfo> data_buff;
		/// <summary>
		/// Every BuffInfo needs non-null valid_cond and param, or the loops throw. Param pairs are
		/// written with no line break between them.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			foreach( var item in data_buff){
				builder.AppendFormat("key:{0},priority:{1},valid_cond count:{2}, atkType:{3}\n", item.Key,item.Value.priority, item.Value.valid_cond.Count,item.Value.atk_type);
				builder.Append("valid_cond=====>\n");
				// The three nesting levels of valid_cond are flattened, so every key and value
				// prints on its own tab-indented line.
				foreach(var _valid_list in item.Value.valid_cond)
				{
					foreach(var _valid in _valid_list)
					{
						foreach(var kv in _valid)
						{
							builder.AppendFormat("\tk:{0},v:{1}\n", kv.Key, kv.Value);
						}
					}
				}
				builder.Append("param=====>\n");
				foreach( var kv in item.Value.param ){
					builder.AppendFormat("k:{0},v:{1}",kv.Key,kv.Value);
				}
			}
			return builder.ToString();
		}
		
	}
	
	public class BuffInfo
	{
		public Int32 id;
		public Int32 atk_type;
		public Int32 is_boom;
		public Int32 is_ballistic;
		public Int32 dmg_type;
		public Int32 is_control;
		public Int32 is_warrior;
		public Int32 buff_type;
		public Int32 result_type;
		public String classify;
		public Int32 priority;
		public Int32 spec_type;
		public Int32 effect_id;
		/// <summary>
		/// layer_effects is read through SafeIntIntDictionaryConverter rather than the default
		/// dictionary handling.
		/// </summary>
		[JsonConverter(typeof(SafeIntIntDictionaryConverter))]
		public Dictionary<int, Int32> layer_effects;
		public Int32 is_reset_reshow_effect;
		public Int32 last_time;
		public Int32[] exec_interval_time;
		public Int32 max_num;
		/// <summary>
		/// remove_cond uses the default array handling, with each JSON element becoming a
		/// BuffRemoveCondInfo.
		/// </summary>
		public BuffRemoveCondInfo[] remove_cond;
		public Int32 overlay_type;
		public Int32 max_overlay_num;
		public Int32 mutex_type;
		public Int32 is_dispel;
		/// <summary>
		/// A list of lists of condition maps, built by Condition2DArrayConverter.
		/// </summary>
		[JsonConverter(typeof(Condition2DArrayConverter))]
		public List<List<Dictionary<String, DynamicValueInfo>>> valid_cond;
		[JsonConverter(typeof(BuffParamsConverter))]
		public Dictionary<String, DynamicValueInfo> param;
		/// <summary>
		/// geometry_range is a single RangeInfo read through RangeInfoConverter.
		/// </summary>
		[JsonConverter(typeof(RangeInfoConverter))]
		public RangeInfo geometry_range;
		public Int32[] append_buffs;
		public Int32[] create_buffs_by_remove;
		public Int32 defense_id;

	}
	
	public class BuffRemoveCondInfo
	{
		public String 条件;
		public String 判断;
		public Int32 数量;
		public Int32[] buffId;
		public Int32 被动ID;
		public Int32 数值;

	}
	
	public class AbsorbLimitInfo
	{
		public String 数值对象;
		public String 数值属性;
		public String 方式;
		public Int32 数值;

	}
							


}
