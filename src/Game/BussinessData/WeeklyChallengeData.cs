/*
 * Declares the weekly challenge tables for Json.NET: a converter-read constant table and fixed
 * drops listed as int arrays.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Game.BussinessData
{
	public class WeeklyChallengeData : ITableData
	{
		[JsonConverter(typeof(ConstStringKeyConverter))] // 周挑战副本常量表
		public Dictionary<string, DynamicValueInfo> data_get_const;
		// 周挑战副本固定掉落
		public Dictionary<int, List<int[]>> data_get_level_fire_drop;
	}
}
