/*
 * Declares the arena table shapes filled by Newtonsoft.Json. ArenaData reads its constants through
 * ConstStringKeyConverter and two list fields through the list converters; those read a JSON
 * object and keep only its values, in document order. The other classes are plain field holders
 * that store multi-dimensional data as jagged Int32 arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;
namespace Game.BussinessData
{
	public class ArenaData : ITableData
	{
		[JsonConverter(typeof(ConstStringKeyConverter))]
		public Dictionary<System.String, DynamicValueInfo> data_const;
		/// <summary>
		/// Uses the same element type and converter as the matching field of ArenaCrossData.
		/// </summary>
		[JsonConverter(typeof(ArenaHpInfoListConverter))]
		public List<ArenaHpInfo> data_get_hp_constant;
		[JsonConverter(typeof(ArenaHpFixInfoListConverter))]
		public List<ArenaHpFixInfo> data_get_open_day_k;
		
	}
	public class ArenaEloLevInfo
	{
		public Int32 lev_id;
		public Int32 lev_score;
		public Int32 unit_lev_show;
		public Int32 unit_hp_rate;
		public Int32[][] elite_weight_list;
		/// <summary>
		/// Three levels deep, one level more than elite_weight_list.
		/// </summary>
		public Int32[][][] boss_weight_list;
		public Int32[] rand_barrier_id;
		public Int32[] buff_event;
		public Int32 scene_resource_id;

	}
	/// <summary>
	/// lev_name is the only String field here; every other field is an Int32 or an Int32 array.
	/// </summary>
	public class ArenaEloRewardInfo
	{
		public Int32 lev_id;
		public String lev_name;
		public Int32 lev_score_down;
		public Int32 big_seg;
		public Int32 small_seg;
		public Int32[][] first_season_free_reward;
		public Int32[][] other_season_free_reward;
		public Int32[][] win_extra_item;
		public Int32[][] loose_extra_item;
		public Int32[][] afk_item;
		public Int32[] unlock_card;
		public Int32 boss_id;
		public Int32[] scene_id;

	}
	public class ArenaEloSeasonRewardInfo
	{
		public Int32 lev_score;
		public Int32[][] first_season_reward;
		public Int32[][] other_season_reward;
		public String dan_name;

	}
	public class ArenaEloBossInfo
	{
		public Int32 id;
		public Int32 unit_id;
		public Int32[][] score_range;
		public Int32 lock_score;

	}
	public class ArenaSeasonRewardInfo
	{
		public Int32 lev;
		public Int32 score;
		public Int32[][] free_reward;
		public Int32[][] pay_reward;
		public Int32 reward_big_node;
		public Int32 is_manual;
		public Int32[][] pay_reward2;
		public Int32 is_manual2;

	}
	public class ArenaGetSelectHeroInfo
	{
		public Int32 id;
		public Int32[][] item;
		public String desc;
		public String condition_desc;

	}
							


}
