/*
 * Declares the camp PVE table shape: Int32-keyed constants read through ConstIntKeyConverter and
 * per-level boss damage rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;
namespace Game.BussinessData
{
	public class CampPveData : ITableData
	{
		[JsonConverter(typeof(ConstIntKeyConverter))]
		public Dictionary<Int32, DynamicValueInfo> data_const;
		public Dictionary<System.Int32, CampPveBossLevDmgInfo> data_get_boss_lev_dmg;
		
	}
	public class CampPveBossLevDmgInfo
	{
		public Int32 lev;
		/// <summary>
		/// dmg_min and dmg_max are Int64, so they hold values beyond the Int32 range of the other
		/// fields.
		/// </summary>
		public Int64 dmg_min;
		public Int64 dmg_max;
		public Int32 points;
		public Int32 hp_num;

	}
							


}
