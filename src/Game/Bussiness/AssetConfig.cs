/*
 * Shared constants and lookup data: icon and UI effect path templates, screen metrics and feature
 * switches, module and event name strings, attribute id and name maps, quality background sprite
 * names, Unity layer indices, and ids for currencies, ads and items. Nearly all of it is const or
 * static and read directly. The computed parts are Define.ConfigKey, which packs an id and a level
 * into one int, the OptResult and bool converters, ModuleDefine.Dict, filled by a static
 * constructor, and KvData's screen size and layer fields, read from Unity when their class's
 * statics initialize.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Bussiness {
	/// <summary>
	/// Path templates with placeholders for string.Format; the private constructor stops anyone
	/// creating an instance. For example string.Format(itemiconSingle, 1001) yields
	/// "Textures/Icon/Single/ItemIcon/1001.png".
	/// </summary>
	public class AssetConfig {
		private AssetConfig() {}
		
		/// <summary>
		/// Takes two arguments, a leading folder and then a file name, and ends in .prefab rather
		/// than .png: string.Format(ui_effect, "Effects", "glow") yields "Effects/UI/glow.prefab".
		/// </summary>
		public const string ui_effect = "{0}/UI/{1}.prefab";
		
		/// <summary>
		/// The three item templates differ only in folder, so one item id resolves to parallel
		/// files under ItemIcon, ItemSmallIcon and ItemBigIcon.
		/// </summary>
		public const string itemiconSingle = "Textures/Icon/Single/ItemIcon/{0}.png";

		public const string itemsmalliconSingle = "Textures/Icon/Single/ItemSmallIcon/{0}.png";

		public const string itembigiconSingle = "Textures/Icon/Single/ItemBigIcon/{0}.png";
		
		public const string heroiconSingle = "Textures/Icon/Single/HeroIcon/{0}.png";

		public const string hero_item_icon = "Textures/Icon/Single/hero_item_icon/{0}.png";
		
		public const string hero_half_draw = "Textures/Icon/Single/hero_half_draw/{0}.png";
		
		public const string unit_icon = "Textures/Icon/Single/unit_icon/{0}.png";

		public const string unit_draw = "Textures/Icon/Single/unit_draw/{0}.png";

		public const string mixed = "Textures/Icon/Single/mixed/{0}.png";
		
		public const string battle_prop_icon = "Textures/Icon/Single/battle_prop_icon/{0}.png";
		
		public const string battle_rogue_icon = "Textures/Icon/Single/battle_rogue_icon/{0}.png";
		
		public const string coop_buff_icon = "Textures/Icon/Single/coop_buff_icon/{0}.png";
		
		public const string hero_skill_icon = "Textures/Icon/Single/hero_skill_icon/{0}.png";

		public const string battle_mount_icon = "Textures/Icon/Single/battle_mount_icon/{0}.png";

		public const string msg_frame = "Textures/Icon/Single/msg_frame/{0}.png";

		public const string defense_icon = "Textures/Icon/Single/defense_icon/{0}.png";
	}

	/// <summary>
	/// Global switches and screen metrics kept as mutable public statics rather than constants, so
	/// any code can change them at runtime and every later reader sees the new value.
	/// </summary>
	public static class Define {
		public static bool   IS_ICEWORLD    = false;
		/// <summary>
		/// Design size of 720 by 1280, taller than wide; ADAPTER_HEIGHT is 100 units more than
		/// HEIGHT.
		/// </summary>
		public static float  WIDTH          = 720;
		public static float  HEIGHT         = 1280;
		public static float  ADAPTER_HEIGHT = 1380;
		/// <summary>
		/// Both start at 0 and stay 0 until some code assigns the real screen size, so reading them
		/// earlier gives 0.
		/// </summary>
		public static float  SCREEN_WIDTH   = 0f;
		public static float  SCREEN_HEIGHT  = 0f;
		public static bool   USE_WEB_AUDIO  = false; //使用webaudio播放音频
		public static bool   USE_WEB_BGM    = false; //使用是否使用webaudio播放bgm
		public static bool   USE_GPU_ANIM   = true;
		public static bool   USE_SINGLE_SPINE_ANIM              = true;
		public static bool   USE_NOFLIPNPC   = false;  //怪物hp不翻转
		public static bool   USE_BATTLESPINE_POOL               = true;
		public static bool   USE_RUNTIME_LEVELGATE  = false;//是否使用runtime生成门水晶热值

		/// <summary>
		/// Packs id and lev into one decimal key by placing lev's digits after id's: the result is
		/// id times 10 to the number of digits in lev, plus lev. For example ConfigKey(12, 125) is
		/// 12 * 1000 + 125 = 12125, and ConfigKey(3, 7) is 37.
		/// </summary>
		public static int    ConfigKey(int id, int lev) { //编辑器中直接用这个算法获取key
			var a = lev;
			var b = 0;
			// A zero lev still counts as one digit, so ConfigKey(7, 0) is 70, not 7.
			if (a == 0) {
				b = 1;
			}
			// Counts lev's decimal digits by repeated division by 10: for lev 125, a goes 12, 1, 0
			// and b ends at 3. A negative lev skips the loop and leaves b at 0, so the key is just
			// id + lev.
			while (a > 0) {
				a = (int)System.Math.Floor(a * 1f / 10);
				b = b + 1;
			}
			// Different pairs can pack to the same key, e.g. ConfigKey(1, 23) and ConfigKey(12, 3)
			// both give 123, and id * 10^b must stay within int range for the cast to yield the
			// intended value.
			return (int)System.Math.Floor(id * System.Math.Pow(10, b)) + lev;
		}

		/// <summary>Which row of a hero's skin a skin config key (ConfigKey(skin, type)) names.</summary>
		public enum HeroSkinType {
			/// <summary>
			/// The only member, with the default value 0.
			/// </summary>
			Res,
		}

		/// <summary>
		/// LUA_NIL and FALSE share 0, so a 0 stored through these constants cannot be told apart;
		/// TRUE is 1.
		/// </summary>
		public const int LUA_NIL = 0;
		public const int FALSE = 0;
		public const int TRUE = 1;
		
		#region 布尔值C#和Lua的转换
		/// <summary>
		/// Only OptResult.True yields true; every other OptResult value, including any not named
		/// True or False, yields false.
		/// </summary>
		public static bool OptResult2Boolean(OptResult result){
			return result == OptResult.True?true:false;
		}
		
		/// <summary>
		/// Inverse of OptResult2Boolean: true gives OptResult.True and false gives OptResult.False,
		/// so a bool passed through both methods comes back unchanged.
		/// </summary>
		public static OptResult Boolean2OptResult(bool flag){
			return flag == true?OptResult.True:OptResult.False;
		}
		#endregion
	}
	
	/// <summary>
	/// Module name constants; each of the ten values is the same text as its field name, e.g. Arena
	/// is "Arena".
	/// </summary>
	public static class ModuleDefine
	{
		public const string Empty = "Empty";
		public const string Arena = "Arena";
		public const string Backpack = "Backpack";
		public const string Battle = "Battle";
		public const string Common = "Common";
		public const string Hero = "Hero";
		public const string Login = "Login";
		public const string MainUI = "MainUI";
		public const string PlayerGuide = "PlayerGuide";
		public const string Setting = "Setting";

		/// <summary>
		/// Filled by the static constructor below, which runs once, before the first access to
		/// Dict. Reading a constant such as ModuleDefine.Arena does not trigger it, because const
		/// values are compiled into the caller.
		/// </summary>
		public static Dictionary<string, string> Dict;
		static ModuleDefine()
		{
			// If this call throws, ModuleDefine fails to initialize and every later access to Dict
			// throws TypeInitializationException.
			Dict = Game.Logic.ClassUtils.GetAllConstString(typeof(ModuleDefine));
		}
		
	}

	/// <summary>
	/// Event name strings; the private constructor stops instances, and each value is the same text
	/// as its field name except role_logined.
	/// </summary>
	public class EventName {
		private EventName() {}
		
		public const string socket_connect               = "socket_connect";               // 连接socket
		
		public const string socket_disconnect            = "socket_disconnect";            // 断开socket
		
		public const string socket_connect_failure       = "socket_connect_failure";       // 连接失败
		
		public const string socket_cancel                = "socket_cancel";                // 取消连接
		
		public const string socket_reconnect             = "socket_reconnect";             // 重连
		
		public const string preload_completed            = "preload_completed";            // 预加载数据完成
		
		public const string mainui_loaded                = "mainui_loaded";                // 场景资源加载完毕
		
		public const string main_td_ui_loaded            = "main_td_ui_loaded";            // 场景资源加载完毕
		
		public const string mainui_btn_init              = "mainui_btn_init";              // 主ui按钮UI初始了
		
		/// <summary>
		/// The value is "logined", shorter than the field name, so code that compares raw strings
		/// must use "logined".
		/// </summary>
		public const string role_logined                 = "logined";                 // 角色登陆成功
		
		public const string role_attr_change             = "role_attr_change";             // 角色属性改变
		
		public const string role_asset_change            = "role_asset_change";            // 角色资产改变
		
		public const string role_exp_change              = "role_exp_change";              // 角色经验改变
		
		public const string role_level_change            = "role_level_change";            // 角色等级改变
		
		public const string setting_change               = "setting_change";               // 设置改变

		public const string application_orientation_changed = "application_orientation_changed"; // 屏幕旋转改变
		
		public const string on_permission_granted		= "on_permission_granted"; 		// 授权功能回调
		
		public const string on_permission_failed		= "on_permission_failed";		// 授权功能回调
		
		public const string input_dialog_callback 		= "input_dialog_callback";		// 弹出输入框回调
		
		public const string backpack_item_change		= "backpack_item_change";		// 背包道具发生变化
		
		public const string login_window_show			= "login_window_show";			// 登录UI显示了
		
		public const string common_reward_panel_closed = "common_reward_panel_closed";  // 奖励展示面板关闭
		
		public const string common_rank_title_closed = "common_rank_title_closed";  // 头衔面板关闭
		
		public const string common_item_tips_show	= "common_item_tips_show";		// 道具TIP显示
		
		public const string common_item_tips_closed	= "common_item_tips_closed";	// 道具TIP关闭
		
		public const string update_hero 			= "update_hero"; 				// 更新加载一个新的hero
		
		public const string battle_enter_complete 	= "battle_enter_complete"; 		// 战斗进入完成
		public const string battle_pre_enter 		= "battle_pre_enter";  			// 战斗预加载完成
		public const string battle_begin 			= "battle_begin"; 				// 战斗开始逻辑
		public const string battle_begin_operate 	= "battle_begin_operate"; 		// 战斗开始操作
		public const string battle_over 			= "battle_over"; 				// 战斗结束
		
		public const string player_guide_finish 	= "player_guide_finish"; 		// 召唤师引导完成
	}

	/// <summary>
	/// Every data member is static or const, so the empty constructor has nothing to set; the
	/// nested types group further id constants and enums.
	/// </summary>
	public class KvData
    {
		/// <summary>
		/// No initializers: platform starts at RuntimePlatform's value 0 and frameCount at 0 until
		/// some code assigns them.
		/// </summary>
		public static RuntimePlatform platform;
		public static int frameCount;

		/// <summary>
		/// Namespace prefixes ending in a dot, so appending a short class name forms a qualified
		/// name: bussinessNameSpace + "ArenaCtrl" is "Game.Bussiness.ArenaCtrl".
		/// </summary>
		public const string bussinessNameSpace = "Game.Bussiness.";
		public const string bussinessDataNameSpace = "Game.BussinessData.";
		
		public KvData()
		{
			
		}
		
		/// <summary>
		/// Attribute id to snake_case name. Keys are sparse (6 and 20 are missing, and the ids jump
		/// from 27 to 509 and from 514 to 1000), so the indexer throws KeyNotFoundException on an
		/// unlisted id; use TryGetValue where the id may be absent. The initializer calls Add for
		/// each pair, so a repeated key throws while KvData's statics initialize and leaves the
		/// whole type unusable.
		/// </summary>
		public static Dictionary<int, string> AttrIdToName = new Dictionary<int, string>()
		{
			{1, "max_hp"},
			{2, "move_speed"},
			{3, "fix_dmg"},
			{4, "fix_boss_dmg"},
			{5, "fix_boss_phy"},
			{7, "atk_speed"},
			{8, "crit_mul"},
			{9, "crit"},
			{10, "crit_dmg"},
			{11, "hit"},
			{12, "evasion"},
			{13, "obstruct"},
			{14, "dmg_increase"},
			{15, "dmg_reduce"},
			{16, "crit_resist"},
			{17, "crit_dmg_resist"},
			{18, "reduce_move_speed_resist"},
			{19, "phy_atk"},
			{21, "ice_dmg"},
			{22, "poison_dmg"},
			{23, "phy_dmg"},
			{24, "king_atk"},
			{25, "rampart_fix_dmg_reduce"},
			{26, "rampart_beat_back"},
			{27, "summon_dmg_reduce"},
			{509, "ten_thousandth_crit"},
			{514, "ten_thousandth_dmg_increase"},

			{1000, "all_atk"},
			{1054, "cop_dmg_increase"},
			{1055, "cop_small_dmg_increase"},
			{1056, "cop_boss_dmg_increase"},
			{1057, "small_dmg_increase"},
			{1058, "elite_dmg_increase"},
			{1059, "boss_dmg_increase"},
			{1060, "coin_high_hp_dmg_increase"},
			{1061, "coin_high_speed_dmg_increase"},
			{1062, "battle_type_dmg_increase"},
			{1063, "career_dmg_increase"},
			{1064, "two_grid_dmg_increase"},
			{1065, "four_grid_dmg_increase"},
			{1066, "half_hp_dmg_increase"},
			{1067, "not_restrain_dmg_increase"},
			{1068, "four_grid_dmg_battle_increase"},
			{1069, "miss_prob"},
			{1070, "poison_extra_dmg_increase"},
			{1071, "sneer_or_frozen_extra_dmg_increase"},
			{1072, "atk_full_hp_crit"},
			{1073, "dungeon_dmg_increase"},
			{1074, "dungeon_dmg_reduce"},
			{1075, "thirty_hp_dmg_increase"},
			{1076, "crit_dmg_ratio"},
			{1077, "total_dmg_amplify"},
			{1078, "mission_total_dmg_amplify"},
			{1079, "gold_dungeon_total_dmg_amplify"},
			{1081, "cross_pve_dmg_increase"},
			{1082, "cross_pve_total_dmg_increase"},
			{1083, "hero_extra_dmg_factor"},
			{1084, "bnormal_hero_extra_dmg_factor"},

			{2001, "total_dmg_increase"},
			{2002, "total_dmg_reduce"},
			{2007, "total_small_dmg_increase"},
			{2008, "total_elite_dmg_increase"},
			{2009, "total_boss_dmg_increase"},
			
			{3000, "hit_ignore_all_resist"},
			{3001, "hit_archer_dmg_increase"},
			{3002, "hit_mage_dmg_increase"},
			{3003, "hit_controller_dmg_increase"},
			{3004, "hit_warrior_dmg_increase"},
			{3005, "hit_support_dmg_increase"},
			{3024, "hit_summon_dmg_increase"},
			{3025, "hit_warlock_dmg_increase"},
			{3006, "fire_resist"},
			{3007, "ice_resist"},
			{3008, "poison_resist"},
			{3009, "thunder_resist"},
			{3010, "phy_resist"},
			{3011, "immune_knockup"},
			{3012, "immune_freeze"},
			{3013, "immune_burn"},
			{3014, "immune_paralyze"},
			{3015, "immune_poison"},
			{3016, "immune_archer_dmg"},
			{3017, "immune_mage_dmg"},
			{3018, "immune_controller_dmg"},
			{3019, "immune_warrior_dmg"},
			{3020, "immune_support_dmg"},
			{3026, "immune_summon_dmg"},
			{3027, "immune_warlock_dmg"},
			{3021, "projectile_resist"},
			{3022, "immune_knockback"},
			{3023, "immune_ground_atk"},
			{3028, "change_control_time"},
			{3029, "immune_dizziness"},
			{3030, "immune_ballistic_dmg"},
			{3031, "immune_thunder_dmg"},
			{3032, "immune_ice_dmg"},
			{3033, "immune_fire_dmg"},
			{3034, "immune_poison_dmg"},
			{3035, "immune_phy_dmg"},

			{3100, "all_resist"},
			{3101, "dizziness_resist"},
			{3102, "frozen_resist"},
			{3103, "paralysis_resist"},
			{3104, "repel_resist"},
			{3105, "levitate_resist"},
			{3106, "slow_resist"},
			{3107, "follow_move_resist"},
			{3108, "transmit_resist"},
			{3109, "sneer_resist"},
			{3110, "charm_resist"},
			{3111, "variant_resist"},

			{3200, "real_all_resist"},
			{3201, "real_dizziness_resist"},
			{3202, "real_frozen_resist"},
			{3203, "real_paralysis_resist"},
			{3204, "real_repel_resist"},
			{3205, "real_levitate_resist"},
			{3206, "real_slow_resist"},
			{3207, "real_follow_move_resist"},
			{3208, "real_transmit_resist"},
			{3209, "real_sneer_resist"},
			{3210, "real_charm_resist"},
			{3211, "real_variant_resist"},

			{4008, "archer_dmg_increase"},
			{4009, "warrior_dmg_increase"},
			{4010, "summon_dmg_increase"},
			{4011, "controller_dmg_increase"},
			{4012, "support_dmg_increase"},
			{4014, "mage_dmg_increase"},
			{4015, "warlock_dmg_increase"},
			{4024, "melee_dmg_reduce"},
			{4025, "remote_dmg_reduce"},
			{4134, "melee_dmg_reduce_permil"},
			{4135, "remote_dmg_reduce_permil"},
			{4137, "fly_dmg_reduce_permil"},
			{4138, "meat_shield_dmg_reduce_permil"},
			{4139, "high_speed_dmg_reduce_permil"},
			{4149, "rampart_dmg_reduce_permil"},
			{4153, "rampart_prob_immune_atk"},
			{4154, "rampart_prob_invincible"},
		};

		/// <summary>
		/// Display text for a narrower id set in three parallel bands: a base id, base + 30 for the
		/// percentage variant and base + 60 for the additive variant, so 19 pairs with 49 and 79.
		/// Base id 14 has no +30 or +60 entries, and ids such as 2 or 8 that AttrIdToName knows
		/// have no text here.
		/// </summary>
		public static Dictionary<int, string> AttrIdToDesc = new Dictionary<int, string>()
		{
			{1, "生命"},
			{7, "攻速"},
			{9, "暴击率"},
			{10, "暴伤"},
			{11, "命中"},
			{12, "闪避"},
			{13, "阻挡"},
			{14, "永久伤害加成"},
			{19, "攻击力"},
	
			{31, "生命百分比"},
			{37, "攻速百分比"},
			{39, "暴击率百分比"},
			{40, "暴伤百分比"},
			{41, "命中百分比"},
			{42, "闪避百分比"},
			{43, "阻挡百分比"},
			{49, "攻击力百分比"},

			{61, "生命附加"},
			{67, "攻速附加"},
			{69, "暴击率附加"},
			{70, "暴伤附加"},
			{71, "命中附加"},
			{72, "闪避附加"},
			{73, "阻挡附加"},
			{79, "攻击力附加"},
		};
		
		/// <summary>
		/// Quality level 1 to 8 to a background sprite name; an unlisted quality such as 0 or 9
		/// throws on the indexer.
		/// </summary>
		public static Dictionary<int, string> HeroQualityItemBg = new Dictionary<int, string>()
		{
			{1, "base_28"},
			{2, "base_58"},
			{3, "base_59"},
			{4, "base_29"},
			{5, "base_30"},
			{6, "base_31"},
			{7, "base_32"},
			{8, "base_33"},
		};

		/// <summary>
		/// Covers only qualities 3, 4 and 5, so lookups for other qualities need TryGetValue or a
		/// fallback table.
		/// </summary>
		public static Dictionary<int, string> HeroQualityBattleItemBg = new Dictionary<int, string>()
		{
			{3, "battle_shop_quality_3"},
			{4, "battle_shop_quality_4"},
			{5, "battle_shop_quality_5"},
		};

		/// <summary>
		/// Same eight pairs as HeroQualityItemBg, but a separate dictionary, so editing one leaves
		/// the other unchanged.
		/// </summary>
		public static Dictionary<int, string> ItemQualityBg = new Dictionary<int, string>()
		{
			{1, "base_28"},
			{2, "base_58"},
			{3, "base_59"},
			{4, "base_29"},
			{5, "base_30"},
			{6, "base_31"},
			{7, "base_32"},
			{8, "base_33"},
		};

		/// <summary>
		/// Qualities 2, 3 and 4 share base_7, so those three show the same big background.
		/// </summary>
		public static Dictionary<int, string> HeroBigItemBg = new Dictionary<int, string>()
		{
			{1, "base_6"},
			{2, "base_7"},
			{3, "base_7"},
			{4, "base_7"},
			{5, "base_8"},
			{6, "base_9"},
			{7, "base_10"},
			{8, "base_11"},
		};

		/// <summary>
		/// Holds one id, 40072, the same value as commonItemIds.activityFire.
		/// </summary>
		public static int[] ActivityItemIdList = new int[]{40072};

		/// <summary>
		/// Keys 1, 2, 3 and 5; there is no entry for 4.
		/// </summary>
		public static Dictionary<int, string> UnitCharacterTagImageName = new Dictionary<int, string>(){
			{1, "monster_tag_1"},
			{2, "monster_tag_2"},
			{3, "monster_tag_3"},
			{5, "monster_tag_5"},
		};

		/// <summary>
		/// Each value is monster_tag_ followed by 100 + key, so key 3 gives monster_tag_103.
		/// </summary>
		public static Dictionary<int, string> dicCareerKillUnitTagImageName = new Dictionary<int, string>(){
			{1, "monster_tag_101"},
			{2, "monster_tag_102"},
			{3, "monster_tag_103"},
			{4, "monster_tag_104"},
			{5, "monster_tag_105"},
			{6, "monster_tag_106"},
			{7, "monster_tag_107"},
		};

		/// <summary>
		/// Values 1 to 8 in order, so element i holds i + 1.
		/// </summary>
		public static int[] MaskTextureIndex = new int[]{1, 2, 3, 4, 5, 6, 7, 8};

		public static bool WebIos = false;
		public static bool canShowBattleGm = false;
		/// <summary>
		/// Read from Screen once, when KvData's static fields initialize; they keep that size after
		/// resizes or orientation changes unless some code writes them again.
		/// </summary>
		public static int screenWidth = Screen.width;
		public static int screenHeight = Screen.height;
		public static bool IsUserSpineLogin = false;
		public static bool isEmulator = false;
		public static bool supportNotch = false;
		public static int notchHeight = 60;
		public static bool isSixFour = false;
		public static bool checkConnectInOpView = false;
		public static int DefaultWeaponId = 810001;
		public static int DefaultBattleWeaponId = 950002;
		public static int DefaultDefenseIconId = 19103;

		/// <summary>
		/// Const aliases of RuntimePlatform values, usable as case labels when switching on
		/// KvData.platform.
		/// </summary>
		public class PlatformType {
			public const RuntimePlatform OSXEditor = RuntimePlatform.OSXEditor;
			public const RuntimePlatform OSXPlayer = RuntimePlatform.OSXPlayer;
			public const RuntimePlatform WindowsPlayer = RuntimePlatform.WindowsPlayer;
			public const RuntimePlatform WindowsEditor = RuntimePlatform.WindowsEditor;
			public const RuntimePlatform IPhonePlayer = RuntimePlatform.IPhonePlayer;
			public const RuntimePlatform Android = RuntimePlatform.Android;
			public const RuntimePlatform WebGLPlayer = RuntimePlatform.WebGLPlayer;
		}
		
		/// <summary>
		/// Each field resolves a named Unity layer once, when Layer's statics first initialize;
		/// LayerMask.NameToLayer returns -1 for a name not defined in the project's layer settings,
		/// so check for -1 before using one as a layer index.
		/// </summary>
		public class Layer {
			public Layer() { }
			public static int customLayer1  = LayerMask.NameToLayer("CustomLayer1");
			public static int customLayer2  = LayerMask.NameToLayer("CustomLayer2");
			public static int customLayer3  = LayerMask.NameToLayer("CustomLayer3");
			public static int customLayer4  = LayerMask.NameToLayer("CustomLayer4");
			public static int customLayer5  = LayerMask.NameToLayer("CustomLayer5");
			public static int customLayer6  = LayerMask.NameToLayer("CustomLayer6");
			public static int customLayer7  = LayerMask.NameToLayer("CustomLayer7");
			public static int customLayer8  = LayerMask.NameToLayer("CustomLayer8");
			public static int customLayer9  = LayerMask.NameToLayer("CustomLayer9");
			public static int customLayer10 = LayerMask.NameToLayer("CustomLayer10");
			public static int customLayer11 = LayerMask.NameToLayer("CustomLayer11");
			public static int customLayer12 = LayerMask.NameToLayer("CustomLayer12");
			public static int customLayer13 = LayerMask.NameToLayer("CustomLayer13");
			public static int customLayer14 = LayerMask.NameToLayer("CustomLayer14");
			public static int customLayer15 = LayerMask.NameToLayer("CustomLayer15");
			public static int customLayer16 = LayerMask.NameToLayer("CustomLayer16");
			public static int customLayer17 = LayerMask.NameToLayer("CustomLayer17");
			public static int customLayer18 = LayerMask.NameToLayer("CustomLayer18");
			public static int customLayer19 = LayerMask.NameToLayer("CustomLayer19");
			public static int customLayer20 = LayerMask.NameToLayer("CustomLayer20");
			public static int ui            = LayerMask.NameToLayer("UI");
		}
		
		/// <summary>
		/// Min shares 1 with Attack and Max shares 4 with Support, so a loop from Min to Max covers
		/// all four jobs; ToString and Enum.GetName on 1 or 4 may return either name.
		/// </summary>
		public enum Job {
			Min      = 1,    //最小
			Attack   = 1, //攻击
			Summon   = 2,   //召唤
			Disturb  = 3, //干扰
			Support  = 4,  //辅助
			Max      = 4,    //最大
		}
		
		/// <summary>
		/// Casting a member to int gives the key used by AttrIdToName, e.g. (int)crit is 9, which
		/// maps to "crit". The two do not match entry for entry: 25 is rampart_fix_dmg here but
		/// rampart_fix_dmg_reduce there, ids 101 to 119 and others such as 1034, 4001 and 9000 have
		/// no name entry, and 3, 4, 5, 1000, 1056, 3024 to 3027 and 4154 exist only in the
		/// dictionary.
		/// </summary>
		public enum AttrNameToId{
			max_hp = 1,
			move_speed = 2,
			atk_speed = 7,
			crit_mul = 8,
			crit = 9,
			crit_dmg = 10,
			hit = 11,
			evasion = 12,
			obstruct = 13,
			dmg_increase = 14,
			dmg_reduce = 15,
			crit_resist = 16,
			crit_dmg_resist = 17,
			reduce_move_speed_resist = 18,
			phy_atk = 19,
			ice_dmg = 21,
			poison_dmg = 22,
			phy_dmg = 23,
			king_atk = 24,
			rampart_fix_dmg = 25,
			rampart_beat_back = 26,
			summon_dmg_reduce = 27,
			major_role_crit = 101,
			major_role_crit_dmg = 102,
			major_role_atk_speed = 103,
			major_role_penetrate = 105,
			major_role_bullet = 106,
			major_role_dizzy_per = 107,
			major_role_boom_per = 108,
			major_role_energy_cost_reduce = 109,
			major_role_energy_restore_increase = 110,
			major_role_update_bd = 111,
			major_role_one_point_five = 112,
			major_role_atk_speed_per = 113,
			major_role_combo_num = 114,
			major_role_fly_scale = 115,
			major_role_dmg = 116,
			major_role_active = 117,
			major_role_add_passive = 118,
			major_role_cd_increase = 119,
			ten_thousandth_crit = 509,
			ten_thousandth_dmg_increase = 514,
			cop_dmg_increase = 1054,
			cop_small_dmg_increase = 1055,
			small_dmg_increase = 1057,
			elite_dmg_increase = 1058,
			boss_dmg_increase = 1059,
			coin_high_hp_dmg_increase = 1060,
			coin_high_speed_dmg_increase = 1061,
			battle_type_dmg_increase = 1062,
			career_dmg_increase = 1063,
			two_grid_dmg_increase = 1064,
			four_grid_dmg_increase = 1065,
			half_hp_dmg_increase = 1066,
			not_restrain_dmg_increase = 1067,
			four_grid_dmg_battle_increase = 1068,
			miss_prob = 1069,
			poison_extra_dmg_increase = 1070,
			sneer_or_frozen_extra_dmg_increase = 1071,
			atk_full_hp_crit = 1072,
			dungeon_dmg_increase = 1073,
			dungeon_dmg_reduce = 1074,
			thirty_hp_dmg_increase = 1075,
			crit_dmg_ratio = 1076,
			total_dmg_amplify = 1077,
			mission_total_dmg_amplify = 1078,
			gold_dungeon_total_dmg_amplify = 1079,
			cross_pve_dmg_increase = 1081,
			cross_pve_total_dmg_increase = 1082,
			hero_extra_dmg_factor = 1083,
			bnormal_hero_extra_dmg_factor = 1084,
			total_dmg_increase = 2001,
			total_dmg_reduce = 2002,
			total_small_dmg_increase = 2007,
			total_elite_dmg_increase = 2008,
			total_boss_dmg_increase = 2009,
			hit_ignore_all_resist = 3000,
			hit_archer_dmg_increase = 3001,
			hit_mage_dmg_increase = 3002,
			hit_controller_dmg_increase = 3003,
			hit_warrior_dmg_increase = 3004,
			hit_support_dmg_increase = 3005,
			fire_resist = 3006,
			ice_resist = 3007,
			poison_resist = 3008,
			thunder_resist = 3009,
			phy_resist = 3010,
			immune_knockup = 3011,
			immune_freeze = 3012,
			immune_burn = 3013,
			immune_paralyze = 3014,
			immune_poison = 3015,
			immune_archer_dmg = 3016,
			immune_mage_dmg = 3017,
			immune_controller_dmg = 3018,
			immune_warrior_dmg = 3019,
			immune_support_dmg = 3020,
			projectile_resist = 3021,
			immune_knockback = 3022,
			immune_ground_atk = 3023,
			change_control_time = 3028,
			immune_dizziness = 3029,
			immune_ballistic_dmg = 3030,
			immune_thunder_dmg = 3031,
			immune_ice_dmg = 3032,
			immune_fire_dmg = 3033,
			immune_poison_dmg = 3034,
			immune_phy_dmg = 3035,
			all_resist = 3100,
			dizziness_resist = 3101,
			frozen_resist = 3102,
			paralysis_resist = 3103,
			repel_resist = 3104,
			levitate_resist = 3105,
			slow_resist = 3106,
			follow_move_resist = 3107,
			transmit_resist = 3108,
			sneer_resist = 3109,
			charm_resist = 3110,
			variant_resist = 3111,
			real_all_resist = 3200,
			real_dizziness_resist = 3201,
			real_frozen_resist = 3202,
			real_paralysis_resist = 3203,
			real_repel_resist = 3204,
			real_levitate_resist = 3205,
			real_slow_resist = 3206,
			real_follow_move_resist = 3207,
			real_transmit_resist = 3208,
			real_sneer_resist = 3209,
			real_charm_resist = 3210,
			real_variant_resist = 3211,
			archer_dmg_increase = 4008,
			warrior_dmg_increase = 4009,
			summon_dmg_increase = 4010,
			controller_dmg_increase = 4011,
			support_dmg_increase = 4012,
			mage_dmg_increase = 4014,
			warlock_dmg_increase = 4015,
			melee_dmg_reduce = 4024,
			remote_dmg_reduce = 4025,
			melee_dmg_reduce_permil = 4134,
			remote_dmg_reduce_permil = 4135,
			fly_dmg_reduce_permil = 4137,
			meat_shield_dmg_reduce_permil = 4138,
			high_speed_dmg_reduce_permil = 4139,
			rampart_dmg_reduce_permil = 4149,
			rampart_prob_immune_atk = 4153,
			wall_damage_immunity = 1034,
			wall_shield = 4001,
			wall_damage_reduce = 4022,
			critical_hit_bonus = 4028,
			dodge_damage_bonus = 4029,
			tank_damage_increase = 4031,
			flying_unit_damage_increase = 4032,
			ranged_unit_damage_increase = 4033,
			high_speed_unit_damage_increase = 4034,
			three_gate_dmg_increase = 4037,
			hp_high_70_dmg_increase = 4038,
			elite_boss_damage_increase = 4039,
			debuffed_enemy_damage_increase = 4040,
			debuff_duration_extension = 4041,
			skill_penetrate_prob = 4042,
			aoe_skill_range_increase = 4043,
			knockback_effect_enhancement = 4044,
			effect_duration_increase = 4045,
			instant_battle_decisions = 4046,
			silver_coin_efficiency = 4047,
			two_star_summon_chance = 4048,
			rampart_invincible = 4054,
			no_skill_cd_count = 4060,
			ignore_skill_cd = 4061,
			ignore_ice_resist = 4062,
			ignore_fire_resist = 4063,
			ignore_poison_resist = 4064,
			ignore_thunder_resist = 4065,
			ignore_phy_resist = 4066,
			ignore_all_resist = 4067,
			damage_bonus = 4068,
			instant_battle_decisions_prob = 4074,
			box_extra_coin = 4084,
			poison_extended = 4086,
			ignore_warrior_resist = 4129,
			ignore_mage_resist = 4130,
			ignore_archer_resist = 4131,
			ignore_summon_resist = 4132,
			ignore_warlock_resist = 4133,
			control_debuffed_damage_increase = 4142,
			one_gate_dmg_increase = 4148,
			be_role_frozen_damage_increase = 4151,
			be_role_frozen_archer_repel = 4152,
			tower_cd_permil = 4161,
			power_grid_cd_permil = 4162,
			posion_new_star_cd_permil = 4163,
			total_final_dmg_increase = 9000,
		}

		/// <summary>
		/// No member has value 0, so default(DeviceLevel) or an unset field holds 0, which is none
		/// of low, middle or high.
		/// </summary>
		public enum DeviceLevel
		{
			low = 1,
			middle = 2,
			high = 3,
		}

		
		/// <summary>
		/// Currency ids from 90000 to 90010 with no 90009; diamond and coin equal
		/// AssetsIcons.diamond and AssetsIcons.coin.
		/// </summary>
		public class assets{
			public const int diamond  = 90000;          //钻石
			public const int coin     = 90001;          //金币
			public const int exp      = 90002;          //经验
			public const int cop_score   =     90003;
			public const int pvp_score   =     90004;
			public const int offer_score =     90005;
			public const int lucky_draw_coin = 90006;
			public const int awake_coin = 90007;		//觉睡币
			public const int rmb = 90008;
			public const int secret_score = 90010;  //scrtScore	int	神秘积分	1-1-9999
		}

		/// <summary>
		/// man is 0, so default(Sex) and an unset Sex field read as man.
		/// </summary>
		public enum Sex
		{
			woman = 1,
			man = 0,
		}
		
		public enum DicTowerInheritDataIndex
		{
			hp = 100001,
			shield = 100002,
			damageImmunity = 100003,
			bulletBoard20 = 100004,
			greenHair = 100005,
		}

		/// <summary>
		/// draw_collection equals arena_win (15006) and draw_super_collection equals arena_lose
		/// (15007), so a switch over these constants cannot list both names of a pair as cases, and
		/// the id alone cannot tell them apart.
		/// </summary>
		public class AdvertiseId{
			public const int mission_reward = 15001;
			public const int rogue_refresh = 15002;
			public const int shop_buy = 15003;
			public const int arena_win = 15006;
			public const int arena_lose = 15007;
			public const int recover_energy = 15004;
			public const int mop_up_mission = 15005;
			public const int rd_event_1 = 15008;
			public const int rd_event_2 = 15009;
			public const int rd_event_3 = 15010;
			public const int explosive = 15011;
			public const int doubleArenaWar = 15012;
			public const int recruit_refresh = 15013;
			public const int get_back_recover_energy = 15014;	//找回活动体力
			public const int draw_hero = 15015;	//抽卡
			public const int draw_collection = 15006;	//珍藏卡池
			public const int draw_super_collection = 15007;	//夙愿卡池
			/// <summary>
			/// The one value outside the 15001 to 15017 range.
			/// </summary>
			public const int special_free_gift = 13265;	//特惠礼包
			public const int daily_free_gift = 15016;	//超值礼包
			public const int guild_donate = 15017;	//宝物置顶
		}

		/// <summary>
		/// diamond and coin reuse the currency ids in assets; the other entries sit just below
		/// them, between 89981 and 89999.
		/// </summary>
		public class AssetsIcons{
			public const int diamond  = 90000;      //钻石
			public const int littleDiamond = 89994; 
			public const int mediumDiamond = 89995;
			public const int largeDiamond = 89996;
			public const int bigItemSlotDiamond = 89991;
			public const int silverCoin = 89999;    //银币
			public const int coin     = 90001;      //金币
			public const int littleCoin = 89982;
			public const int mediumCoin = 89983;
			public const int largeCoin = 89984;
			public const int bigItemSlotCoin = 89981;
		}

		/// <summary>
		/// Item ids, mostly in the 40000 range; pvp_score, pvp_extra_score, randomEquip, cloakStone
		/// and battleTowerRefreshRogue fall outside it.
		/// </summary>
		public class commonItemIds {
			public const int produceMaterial = 40000;
			public const int drawTicket = 40003;
			public const int timeTicket = 40004;
			public const int produceTimeTicket = 40006;
			public const int drawUpTicket = 40007;
			public const int energy = 40008;		//体力
			public const int talentPoint = 40011;	//天赋攻略
			public const int talentStone = 40015;
			public const int special_talentStone = 40016;	//逸散灵魄
			public const int drawLoopTicket = 40017;	//常驻抽券
			public const int drawGemTicket = 40018;	//灵息抽券
			public const int barDrawTicket = 40099;
			public const int cooperateTicket = 40019;	//协同抽券
			public const int collectionUnlcok = 40029;	//解锁藏宝图次数
			/// <summary>
			/// Not the same id as assets.pvp_score (90004) despite the shared name.
			/// </summary>
			public const int pvp_score = 14000;
			public const int pvp_extra_score = 14004;	//pvp额外积分
			public const int randomEquip = 30100;
			public const int pvpTicket = 40025;	//人族战败符
			public const int collectionTicket = 40027;	//藏宝图抽卡卷
			public const int superCollectionTicket = 40028;	//宿命抽卡卷
			public const int collectionEnhance = 40031;	//藏宝图天赋材料
			public const int recruitScore = 40032;	//招募积分
			public const int cloakStone = 30106;	//斗篷石头
			public const int explosive = 40033;	//炸药
			public const int pickaxe = 40034;	//镐头
			public const int arenaWarDraw = 40035;	//战场积分
			public const int oneDayMonthCard = 40038;	//大月卡
			public const int randomExp = 40046;
			public const int drawCoin = 40051;	//抽奖币
			public const int goldPickaxe = 40052;	//金镐头
			public const int selectCareer = 40053;	//进阶石
			public const int allCareerExp = 40054;	//职业万能经验
			public const int eqmRefineStone = 40057;	//装备打造材料
			public const int effectStone = 40058;	//装备效果重塑材料
			public const int normalMineEmployToken = 40059;	//普通矿场雇佣劵
			public const int highMineEmployToken = 40060;	//高级矿场雇佣劵
			public const int mineSelfFood = 40061;	//矿场自用食物
			public const int mineFriendFood = 40062;	//矿场友军食物
			public const int maxMineEmployToken = 40063;	//至尊矿场雇佣劵
			public const int selectTrialHero = 40064;	//选择试炼英雄劵
			/// <summary>
			/// Equals the single entry of KvData.ActivityItemIdList.
			/// </summary>
			public const int activityFire = 40072;	//活动火把
			public const int guildChallengeTicket = 40082;	//大世界挑战劵
			public const int recruitHighRefreshTicket = 40090;	//高级刷新券
			public const int battleTowerRefreshRogue = 61031;	//肉鸽祭坛刷新卷
		}
    }
}
