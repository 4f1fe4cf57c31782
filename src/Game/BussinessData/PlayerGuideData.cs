using System.Collections.Generic;
using Game.Bussiness;
using Newtonsoft.Json;

namespace Game.BussinessData
{
	/// <summary>
	/// Tutorial tables. New and normal guides share PlayerGuideInfo but live in separate maps.
	/// </summary>
	public class PlayerGuideData : ITableData
	{
		/// <summary>
		/// Constants keyed by int, with values of varying type.
		/// </summary>
		[JsonConverter(typeof(ConstIntKeyConverter))]
		public Dictionary<int, DynamicValueInfo> data_get_const;
		public Dictionary<int, PlayerGuideInfo> data_get_new_guide;
		public Dictionary<int, PlayerGuideGuideGroupInfo> data_get_guide_group;
		public Dictionary<int, PlayerGuideDialogueInfo > data_get_dialogue;
		public Dictionary<int, PlayerGuideInfo> data_get_normal_guide;
	}

	public class PlayerGuideInfo
	{
		/// <summary>
		/// 玩家引导ID.
		/// </summary>
		public int id;
		/// <summary>
		/// 分组ID.
		/// </summary>
		public int group;
		/// <summary>
		/// 备注.
		/// </summary>
		public string desc;
		/// <summary>
		/// 触发条件.
		/// </summary>
		[JsonConverter(typeof(ParamsConverter))]
		public Dictionary<string, DynamicValueInfo> trigger_cond;
		/// <summary>
		/// 引导目标.
		/// </summary>
		public PlayerGuideTargetPosInfo target_pos;
		/// <summary>
		/// 是否可以强制跳过 0不可以 1可以.
		/// </summary>
		public int can_pass;
		/// <summary>
		/// 是否可以加锁 0不可以 1可以.
		/// </summary>
		public int is_lock;
		/// <summary>
		/// 是否存档 0不存 1存.
		/// </summary>
		public int save_id;
		/// <summary>
		/// 涉及功能开放 0或空 无功能对应.
		/// </summary>
		public int[] next_id;
		/// <summary>
		/// 服务器通知的行为ID.
		/// </summary>
		public int act_id;
	}

	/// <summary>
	/// Locates the UI element the guide points at, by type, name and path.
	/// </summary>
	public class PlayerGuideTargetPosInfo
	{
		public string type;
		public string name;
		public string path;
	}

	public class PlayerGuideGuideGroupInfo
	{
		/// <summary>
		/// 玩家引导分组ID.
		/// </summary>
		public int group;
		/// <summary>
		/// pvp开始引导ID.
		/// </summary>
		public int pvp_id;
		/// <summary>
		/// 引导优先级 优先级高的引导会强制打断细线优先级引导.
		/// </summary>
		public int priority;
		/// <summary>
		/// 失败引导.
		/// </summary>
		public int guide_id;
		/// <summary>
		/// 备用失败引导.
		/// </summary>
		public int fail_guide_id;
		/// <summary>
		/// 是否必胜(血量优势）（0否、1是玩家胜利失败处理）.
		/// </summary>
		public int must_win;
	}

	public class PlayerGuideDialogueInfo
	{
		/// <summary>
		/// 新手引导对话ID.
		/// </summary>
		public int dialogue_id;
		/// <summary>
		/// 对话内容.
		/// </summary>
		public string text;
		/// <summary>
		/// 下一个对话.
		/// </summary>
		public int next_dialogue;
		/// <summary>
		/// 填1为左侧 2右侧 3下侧.
		/// </summary>
		public int position;
		/// <summary>
		/// 对话框图片ID.
		/// </summary>
		public int dialogue_icon;
		/// <summary>
		/// 头像边框类型.
		/// </summary>
		public int side_type;
	}

}
