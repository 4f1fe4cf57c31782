/*
 * Holds the tower mode's configuration tables as Json.NET targets. Public fields are filled from
 * matching JSON keys, and integer-keyed dictionaries parse their keys from JSON property names, so
 * a non-numeric key cannot be converted. The nested classes are plain field containers with no
 * logic.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Game.BussinessData
{
	/// <summary>
	/// data_get_difficulty_monster_attr_length is deserialized on its own. Nothing in this class
	/// derives it from the dictionary's Count.
	/// </summary>
	public class TowerData : ITableData
	{
		/// <summary>
		/// Json.NET reads this member through ConstStringKeyConverter instead of its default
		/// dictionary handling.
		/// </summary>
		[JsonConverter(typeof(ConstStringKeyConverter))] // 随机获得每回合生命系数增幅，配置为15表示增幅为当前的1.15。
		public Dictionary<string, DynamicValueInfo> data_get_const;
		// 第N层怪物生命值增幅系数
		public Dictionary<int, TowerLayerMonsterAttrInfo> data_get_layer_monster_attr;
		// 连胜奖励
		public Dictionary<int, TowerContinueNumInfo> data_get_continue_num_data;
		// 相对层怪物血量增幅，最底层1，往上多1层。
		public Dictionary<int, TowerRelativeLayerInfo> data_get_relative_layer_data;
		// 配置塔第N层攻略属性参数
		public Dictionary<int, TowerDifficultyMonsterAttrInfo> data_get_difficulty_monster_attr;
		// 配置塔第N层攻略属性参数(长度)
		public int data_get_difficulty_monster_attr_length;
		/// <summary>
		/// event_list here is a List&lt;int&gt;, unlike the int[] field of the same name in
		/// TowerLayerMonsterAttrInfo. Both deserialize from a JSON array.
		/// </summary>
		public class TowerRelativeLayerInfo
		{
			// 最底层为1，往上递增。
			public int relative_layer;
			// 生命增幅系数
			public int hp_ratio;
			// 获取魔力数量
			public int get_sp;
			// 献祭获得魔力上限数量
			public int gate_sp;
			// 每一层可遇到的事件
			public List<int> event_list;
		}
		public class TowerContinueNumInfo
		{
			// 连胜次数
			public int num;
			// 生命增幅系数
			public int hp_ratio;
			// 获取魔力数量
			public int get_sp;
			// 献祭获得魔力上限数量
			public int gate_sp;
		}
		/// <summary>
		/// Keyed by layer in data_get_layer_monster_attr. The layer field is read separately, and
		/// nothing here checks that it matches the key.
		/// </summary>
		public class TowerLayerMonsterAttrInfo
		{
			// 塔的层数（废弃字段）
			public int layer;
			// 生命增幅系数
			public int hp_ratio;
			// 攻击力增幅系数(废弃)
			public int attack_ratio;
			// 每个怪物体内打包的事件的id列表(废弃)
			public int[] event_list;
		}
		/// <summary>
		/// monster_hp_fix and new_monster_hp_fix are separate fields, so a row can carry both. The
		/// 28 difficulty_param fields, numbered 1 to 28, are each a list of lists of long.
		/// </summary>
		public class TowerDifficultyMonsterAttrInfo
		{
			// 塔内编号，对应难度字段
			public int mission_level;
			// 该层可以遇到的事件列表（废弃，由server_conf.lua中data_tower_event_list统一管理）
			public List<int> event_list;
			// 怪物生命值较基础值的缩放系数，万分比。
			public int monster_hp_fix;
			// 怪物生命值较基础值的缩放系数，万分比。（服务器数据重构新增字段，替换原方案字段monster_hp_fix）
			public int new_monster_hp_fix;
			// 第1波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_1;
			// 第2波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_2;
			// 第3波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_3;
			// 第4波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_4;
			// 第5波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_5;
			// 第6波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_6;
			// 第7波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_7;
			// 第8波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_8;
			// 第9波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_9;
			// 第10波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_10;
			// 第11波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_11;
			// 第12波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_12;
			// 第13波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_13;
			// 第14波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_14;
			// 第15波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_15;
			// 第16波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_16;
			// 第17波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_17;
			// 第18波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_18;
			// 第19波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_19;
			// 第20波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_20;
			// 第21波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_21;
			// 第22波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_22;
			// 第23波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_23;
			// 第24波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_24;
			// 第25波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_25;
			// 第26波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_26;
			// 第27波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_27;
			// 第28波灵兽属性系数（废弃）
			public List<List<long>> difficulty_param_28;
		}
	}
}
