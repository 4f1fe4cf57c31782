/*
 * Declares the unit configuration tables as Json.NET targets: unit rows, level templates and hero
 * summon settings keyed by integer id, plus a constant table. Only UnitLevTemplateInfo has
 * behaviour, offering field reads by string key. The rest are plain field containers, with some
 * members routed through custom converters.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Game.BussinessData
{
	/// <summary>
	/// Each int-keyed dictionary parses its keys from JSON property names, so a non-numeric key
	/// cannot be converted.
	/// </summary>
	public class UnitData : ITableData
	{
		/// <summary>
		/// Uses ConstStringKeyConverter for this dictionary instead of Json.NET's default handling.
		/// </summary>
		[JsonConverter(typeof(ConstStringKeyConverter))] // 单位常量表
		public Dictionary<string, DynamicValueInfo> data_const;
		// 单位资源表
		public Dictionary<int, UnitInfo> data_unit_data;
		// 随关卡进度变化的怪物属性模板
		public Dictionary<int, UnitLevTemplateInfo> data_unit_lev_template_data;
		// 英雄召唤属性配置
		public Dictionary<int, UnitHeroSummonInfo> data_unit_hero_summon_data;
	}
	/// <summary>
	/// skill_list and rampart_skill_list are jagged int[][] arrays, so each inner array can have
	/// its own length.
	/// </summary>
	public class UnitInfo
	{
		// 基础表名
		public int base_id;
		// 基础类型 1英雄，2召唤生物，3建筑，4防御英雄，5建造者，6召唤师，7邪神，8建造机器人，9儿童玩具机器人，10魉，11dvl，12战士，13弓箭手，14召唤师
		public int unit_category_type;
		// 生物职业，0没有，1战士，2弓箭手,3召唤,4建筑(大本营)，5建造者，6召唤师，7邪神，777npc
		public int unit_character;
		// 单位名称
		public string unit_name;
		// 单位模板(与城堡等级相同的模板属性表)
		public int template_id;
		// 单位基础价格
		public int draw_coin;
		// 移速系数（0-1）
		public float move_factor;
		// 血量基础系数（模板属性*系数=实际属性）
		public long hp_factor;
		/// <summary>
		/// Values go through SafeIntValueDictionaryConverter rather than the default int
		/// conversion.
		/// </summary>
		[JsonConverter(typeof(SafeIntValueDictionaryConverter))] // 魔神物种专属属性加成 Dictionary<string,int>
		public Dictionary<string, int> monster_traits;
		// 护城河初始装备
		public int[][] rampart_skill_list;
		// 初始装备
		public int[][] skill_list;
		// 初始buff
		public int[] buff_list;
		// 攻速 千分比
		public int atk_speed;
		// 攻击力 基础类型和‘概述-战斗’中1保持一致
		public int phy_atk;
		// 基础移速固定值
		public int move_base_value;
		//结构类型  1地面 2空中 3无敌单位
		public int walk_type;
		// 头像图标icon
		public int icon;
		// 模型id
		public int model_id;
		// 冰冻模型id
		public int ice_model_id;
		// 动作id
		public int anim_id;
		// 皮肤id
		public int skin_id;
		// 缩放比例
		public int scale;
		// 旋转速度
		public int rotate_speed;
		// 生命值偏移
		public int hp_offset;
		// 显示高度偏移
		public int render_height_offset;
		// 攻击动画时间（动画时间/动画速度=实际动画时间）毫秒
		public int atk_anim_time;
		// 攻击伤害触发时间百分比（千分比）
		public int atk_anim_dmg_time;
		// 死亡动画时间（动画时间/动画速度=实际动画时间）毫秒
		public int die_anim_time;
		// 显示死亡消失的effect特效(0:不显示 1:显示) 英雄死亡需要站着不倒，所以要关闭布娃娃动画
		public int show_die_effect;
		// 描述
		public string unit_desc;
		// 描述对应tag_tip配置
		public string tag_desc;
		// 天梯领取卡牌需求的拉取卡牌数量
		public int pvp_draw_coin;
	}
	public class UnitLevTemplateInfo
	{
		// 模板ID，与unit_data单位的模板配置对应
		public int template_id;
		// 单位名
		public string unit_name;
		// 怪物级别
		public int lev;
		// 移动速度
		public int move_speed;
		// 生命值
		public int max_hp;
		/// <summary>
		/// Keys are compared with ordinal, case-sensitive equality. GetIntValue("max_hp") returns
		/// max_hp, while "Max_HP", "unit_name" or any unknown key returns 0, so a result of 0
		/// cannot distinguish a missing key from a stored zero.
		/// </summary>
		public int GetIntValue(string key)
		{
			if (key == "template_id") return template_id;
			if (key == "lev") return lev;
			else if (key == "move_speed") return move_speed;
			else if (key == "max_hp") return max_hp;
			return 0;
		}
		/// <summary>
		/// Only "unit_name" is recognised. Every other key, including the integer field names,
		/// yields null.
		/// </summary>
		public string GetStringValue(string key)
		{
			if (key == "unit_name") return unit_name;
			return null;
		}
	}
	public class UnitHeroSummonInfo
	{
		// 基础id
		public int base_id;
		// 名字
		public string unit_name;
		// 召唤等级 单局召唤等级已删除 因此step多余
		public int step;
		// 血量基础值
		public int hp_base_value;
		// 生命值系数万分比
		public int hp_ratio;
		// 攻击力基础值
		public int atk_base_value;
		// 攻击力系数万分比
		public int atk_ratio;
		// 存在时间（毫秒）
		public int life_time;
		// 技能主动技能
		public int main_skill_id;
		// 初始buff
		public int[] init_buff;
		// 初始装备
		public int[] init_passives;
		// 缩放比
		public int change_scale;
		/// <summary>
		/// This and the other eight RangeInfo fields below are read through RangeInfoConverter
		/// rather than default object mapping.
		/// </summary>
		[JsonConverter(typeof(RangeInfoConverter))] // 碰撞体积范围
		public RangeInfo be_hit_volume;
		[JsonConverter(typeof(RangeInfoConverter))] // 召唤位置随机区域
		public RangeInfo summon_geometry_range;
		[JsonConverter(typeof(RangeInfoConverter))] // 搜索寻区域配置(含跳战场)
		public RangeInfo search_geometry_range;
		[JsonConverter(typeof(RangeInfoConverter))] // 副本召唤位置随机区域
		public RangeInfo cop_summon_geometry_range;
		[JsonConverter(typeof(RangeInfoConverter))] // 副本搜索寻区域配置(含跳战场)
		public RangeInfo cop_search_geometry_range;
		[JsonConverter(typeof(RangeInfoConverter))] // pvp召唤位置随机区域
		public RangeInfo pvp_summon_geometry_range;
		[JsonConverter(typeof(RangeInfoConverter))] // pvp搜索寻区域配置(含跳战场)
		public RangeInfo pvp_search_geometry_range;
		[JsonConverter(typeof(RangeInfoConverter))] // 公会战召唤位置随机区域（服务器数据重构删除字段，如必须使用请提需求进行讨论）
		public RangeInfo guild_summon_geometry_range;
		[JsonConverter(typeof(RangeInfoConverter))] // 公会战搜索寻区域配置(含跳战场)（服务器数据重构删除字段，如必须使用请提需求进行讨论）
		public RangeInfo guild_search_geometry_range;
	}
}
