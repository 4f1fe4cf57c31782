/*
 * Static holder for the player guide's shared names and state. The nested Event class keeps string
 * constants that identify guide events. BattleGuideTaskType numbers the kinds of battle guide
 * task. One static field holds a GameObject that any code can read or replace. Code that raises or
 * listens for an event should use these constants rather than repeat the literal strings.
 */
using UnityEngine;

namespace Game.Bussiness{
	public static class PlayerGuideDefine{
		/// <summary>
		/// Because these are const, their values are copied into each caller when it compiles, so a
		/// changed value reaches a caller only after that caller is rebuilt. No two constants share
		/// a value. Names only roughly match values: mainui_enter maps to MainUIEnter while
		/// main_ui_check_guide_trooper_end maps to MainUiCheckGuideTrooperEnd, so compare events by
		/// value, not by a string rebuilt from the name.
		/// </summary>
		public class Event{
			public const string mainui_enter = "MainUIEnter";
			public const string mainui_enter_first = "MainUIEnterFirst";
			public const string main_ui_check_guide_trooper_end = "MainUiCheckGuideTrooperEnd";
			public const string main_ui_check_guide_trooper_merge_end = "MainUiCheckGuideTrooperMergeEnd";
			public const string battle_dialogue = "BattleDialogue";
			public const string battle_enter = "BattleEnter";
			public const string battle_drag = "BattleDrag";
			public const string battle_place_hero = "BattlePlaceHero";
			public const string battle_kill_done = "BattleKillDone";
			public const string battle_buy_rogue_done = "BattleBuyRogueDone";
			public const string battle_merge_tutorial = "BattleMergeTutorial";
			public const string battle_box_reward_closed = "BattleBoxRewardClosed";
			public const string battle_check_guide_merge_grid = "BattleCheckGuideMergeGrid";
			public const string battle_end_guide_merge_grid = "BattleEndGuideMergeGrid";
			public const string battle_end_guide_exchange_hero = "BattleEndGuideExchangeHero";
			public const string battle_start_use_card = "BattleStartUseCard";
			public const string battle_end_use_card = "BattleEndUseCard";
			public const string battle_end_fight = "BattleEndFight";
			public const string battle_enter_result_window = "BattleEnterResultWindow";
			public const string battle_close_result_window = "BattleCloseResultWindow";
			public const string battle_check_fight_result = "BattleCheckFightResult";
			public const string battle_sp_changed = "BattleSpChanged";
			public const string battle_time_changed = "BattleTimeChanged";
			public const string battle_enemy_life_change = "BattleEnemyLifeChange";
			public const string battle_reach_round = "BattleReachRound";
			public const string battle_reach_gate = "BattleReachGate";
			public const string battle_reach_time = "BattleReachTime";
			public const string battle_box_create = "BattleBoxCreate";
			public const string battle_show_first_hero_card = "BattleShowFirstHeroCard";
			public const string battle_get_first_hero_card = "BattleGetFirstHeroCard";
			public const string battle_hammer_energy_full = "BattleHammerEnergyFull";
			public const string open_ui = "OpenUI";
			public const string window_closed = "WindowClosed";
			public const string view_closed = "ViewClosed";
			public const string trigger_guide = "TriggerGuide";
			public const string modify_role_name = "ModifyRoleName";
			public const string box_open_over = "BoxOpenOver";
			public const string monster_level_enough = "MonsterLevelEnough";
			public const string new_hero_close = "NewHeroClose";
			public const string new_hero_can_close = "NewHeroCanClose";
			public const string talent_all_load = "TalentAllLoad";
			public const string common_reward_close = "CommonRewardClose";
			public const string produce_level_up_close = "ProduceLevelUpClose";
			public const string hero_upgrade_done = "HeroUpgradeDone";
			public const string dress_equip_done = "DressEquipDone";
			public const string recruit_hero_result_close = "RecruitHeroResultClose";
		}

		/// <summary>
		/// Members are numbered implicitly from None at 0 to SimpleEffect at 7, so
		/// default(BattleGuideTaskType) is None. Inserting a member in the middle shifts every
		/// later number, which changes the meaning of any value stored or compared as an int.
		/// </summary>
		public enum BattleGuideTaskType{
			None,
			SimpleText,
			SmallMonster,
			EliteMonster,
			BossMonster,
			HeroCount,
			ExchangeGrid,
			SimpleEffect
		}

		/// <summary>
		/// Static and mutable, so every user shares one reference, which stays null until assigned.
		/// Because Unity overloads ==, a destroyed GameObject here also compares equal to null.
		/// </summary>
		public static GameObject playerGuideCanvasObj;
	}
}
