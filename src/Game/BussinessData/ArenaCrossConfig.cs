/*
 * Declares ArenaCrossData, whose four lists are each read from a JSON object by a list converter,
 * and the three element types those lists hold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;

namespace Game.BussinessData
{
	public class ArenaCrossData : ITableData
	{
		[JsonConverter(typeof(ArenaHpInfoListConverter))]
		public List<ArenaHpInfo> data_get_hp_constant;
		[JsonConverter(typeof(ArenaHpFixInfoListConverter))]
		public List<ArenaHpFixInfo> data_get_open_day_k;
		[JsonConverter(typeof(ArenaHpFixInfoListConverter))]
		public List<ArenaHpFixInfo> data_get_rage_ping_pong_fix_hp;
		[JsonConverter(typeof(ArenaMainLevelInfoListConverter))]
		public List<ArenaMainLevelInfo> data_get_main_level;
		
	}
	
	public class ArenaHpInfo
	{
		public Int32 min_chapter_id;
		public Int32 max_chapter_id;
		/// <summary>
		/// The only float field in these classes; the chapter bounds around it are Int32.
		/// </summary>
		public float defense_dmg_ratio;

	}
	public class ArenaHpFixInfo
	{
		public Int32 open_day_min;
		public Int32 open_day_max;
		/// <summary>
		/// Nested float lists rather than a jagged array, unlike the Int32 reward fields in the
		/// other configs.
		/// </summary>
		public List<List<float>> fix_hp;

	}
	public class ArenaMainLevelInfo
	{
		public Int32 times_min;
		public Int32 times_max;
		/// <summary>
		/// A List&lt;Int32&gt; rather than an Int32 array.
		/// </summary>
		public List<Int32> monster_id;

	}
						


}
