/*
 * Static lookup tables describe passive trigger conditions, keyed by the configured condition
 * name. ConditionIndex gives the name of the condition class to build. Most of its values are
 * namespace-qualified, and a few are bare class names. ConditionEventIndex gives the battle event
 * id that the condition listens for. ConditionEventClassIndex turns that id into the
 * call-parameter type carried by the event. EventToParamName maps shared parameter labels to field
 * names. Not every condition name appears in every table: counter, range and timer conditions have
 * no event entry, and one event entry has no matching condition class. All dictionaries are filled
 * by collection initializers, so a repeated key throws while the class is first initialized.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Bussiness
{
    /// <summary>
    /// 被动定义
    /// </summary>
    public class PassiveDefine
    {
        //条件类
        public static Dictionary<string, string> ConditionIndex = new Dictionary<string, string>
        {
            { "技能准备攻击", "Game.Bussiness.EventCondition"},
            { "技能攻击", "Game.Bussiness.EventCondition"},
            { "buff攻击", "Game.Bussiness.EventCondition"},
            { "总攻击前","Game.Bussiness.EventCondition"},
            { "攻击实体攻击","Game.Bussiness.EventCondition"},
            { "攻击实体每个目标首次攻击","Game.Bussiness.EventCondition"},
            { "攻击实体首次攻击","Game.Bussiness.EventCondition"},
            { "攻击实体转向","Game.Bussiness.EventCondition"},
            { "攻击实体移动开始","Game.Bussiness.EventCondition"},
            { "攻击实体移动完成","Game.Bussiness.EventCondition"},
            { "攻击实体间隔时间","Game.Bussiness.EventCondition"},
            { "攻击实体移动开始间隔时间","Game.Bussiness.EventCondition"},
            { "攻击实体结束","Game.Bussiness.EventCondition"},
            { "攻击实体结束前","Game.Bussiness.EventCondition"},
            {"攻击实体创建次数","Game.Bussiness.SkillEntityCreateCountCond"},
            {"攻击实体统一暴击","Game.Bussiness.EventCondition" },
            {"攻击实体统一暴击计算后","Game.Bussiness.EventCondition" },
            {"攻击实体分裂","Game.Bussiness.EventCondition" },
            {"攻击实体反弹","Game.Bussiness.EventCondition" },
            { "标记攻击实体攻击","EventCondition"},
            { "行为树循环", "Game.Bussiness.EventCondition"},
            { "行为树单次循环开始", "Game.Bussiness.EventCondition"},
            { "行为树单次循环结束", "Game.Bussiness.EventCondition"},
            {"行为树循环次数","Game.Bussiness.SkillTreeLoopCountCond" },
            { "弹道抵达", "Game.Bussiness.AtkMoveCompleteCond"},
            { "弹道初始化", "Game.Bussiness.AtkMoveInitCond" },
            {"技能攻击次数","Game.Bussiness.SkillAtkNumCond" },
            { "前置准备致死", "Game.Bussiness.EventCondition"},
            {"前置致死","Game.Bussiness.EventCondition" },
            { "召唤物消失", "Game.Bussiness.EventCondition"},
            {"释放技能","Game.Bussiness.EventCondition" },
            {"触发技能","Game.Bussiness.EventCondition" },
            {"技能击杀单位","Game.Bussiness.EventCondition" },
            {"BUFF击杀单位","Game.Bussiness.EventCondition" },
            {"击杀单位","Game.Bussiness.EventCondition" },
            { "准备被阻挡", "Game.Bussiness.EventCondition"},
            { "被阻挡", "Game.Bussiness.EventCondition"},
            { "取消被阻挡", "Game.Bussiness.EventCondition"},
            { "受击", "Game.Bussiness.EventCondition"},
            { "技能受击", "Game.Bussiness.EventCondition"},
            {"技能暴击","Game.Bussiness.EventCondition" },
            {"技能暴击后","Game.Bussiness.EventCondition" },
            {"技能攻击后","Game.Bussiness.EventCondition" },
            {"技能暴击击杀","Game.Bussiness.EventCondition" },
            {"被技能暴击","Game.Bussiness.EventCondition" },
            {"移除BUFF","Game.Bussiness.EventCondition" },
            { "范围内", "Game.Bussiness.InRangeUnitCondition"},
            { "血量值高低", "Game.Bussiness.HpHeightLowValueCond"},
            { "延迟一段时间", "Game.Bussiness.DelayTimeCond"},
            { "技能释放次数", "SkillReleaseCountCond"},
            {"技能完成次数","Game.Bussiness.SkillCompleteCountCond" },
            {"技能攻击段数","Game.Bussiness.SkillAtkStepCountCond" },
            {"技能击杀次数","Game.Bussiness.SkillKillNumCond" },
            {"间隔时间","Game.Bussiness.IntervalTimeCondition" },
            { "减速时间", "Game.Bussiness.ReduceMoveSpeedTimeCondition"},
            {"移除单位","Game.Bussiness.RemoveEntityEventCond" },
            {"移动距离","Game.Bussiness.MoveDisCond" },
            {"BUFF层数","Game.Bussiness.ReachBuffOverlayCond" },
            {"助攻或击杀次数","Game.Bussiness.AssistOrSelfKillNumCond" },
            {"范围内存在单位","Game.Bussiness.InRangeExistUnitCond" },
            {"切换攻击目标","Game.Bussiness.SkillSwitchAtkTargetCond" },
            {"移动速度变化","Game.Bussiness.MoveSpeedValueCond" },
            {"释放技能的目标","Game.Bussiness.RelSkillTargetCond" },
            {"技能攻击目标数量","Game.Bussiness.SkillAtkTargetNumCond" },
            { "基地血量减少","Game.Bussiness.BaseLifeReduceCond" },
            {"存在自身召唤物","Game.Bussiness.ExistSummonCond" },
            { "二段技能","Game.Bussiness.EventCondition" },
            {"攻速","Game.Bussiness.AtkSpeedValueCond" },
            {"执行被动","Game.Bussiness.EventCondition" },
            {"被动执行次数","Game.Bussiness.PassiveExecuteCountCond" },
            

        };

        //条件类绑定事件类型
        public static Dictionary<string, int> ConditionEventIndex = new Dictionary<string, int>
        {
            { "技能准备攻击", BattleDefine.Event.skill_ready_atk},
            { "技能攻击", BattleDefine.Event.skill_atk},
            { "buff攻击", BattleDefine.Event.buff_atk},
            { "弹道抵达", BattleDefine.Event.atk_move_complete},
            { "弹道初始化", BattleDefine.Event.atk_move_init },
            {"修改击杀数量",BattleDefine.Event.change_kill_num },
            {"技能击杀单位",BattleDefine.Event.skill_kill_unit },
            {"BUFF击杀单位",BattleDefine.Event.buff_kill_unit },
            {"击杀单位",BattleDefine.Event.kill_unit },
            { "前置准备致死", BattleDefine.Event.pre_ready_die},
            {"前置致死",BattleDefine.Event.pre_die },
            { "召唤物消失", BattleDefine.Event.summon_disappear},
            {"释放技能",BattleDefine.Event.rel_skill },
            {"触发技能",BattleDefine.Event.trigger_skill },
            { "受击", BattleDefine.Event.entity_be_atk},
            { "技能受击", BattleDefine.Event.be_skill_dmg},
            {"技能暴击",BattleDefine.Event.skill_crit },
            {"技能暴击后",BattleDefine.Event.skill_crit_after },
            {"技能攻击后",BattleDefine.Event.skill_atk_after },
            {"被技能暴击",BattleDefine.Event.do_skill_dmg_crit },
            {"技能暴击击杀",BattleDefine.Event.skill_crit_kill },
            {"移除BUFF",BattleDefine.Event.remove_buff },
            {"执行被动",BattleDefine.Event.execute_passive },
            
            {"总攻击前",BattleDefine.Event.atk_all_before },
            {"攻击实体攻击",BattleDefine.Event.atk_entity_atk },
            {"攻击实体首次攻击",BattleDefine.Event.atk_entity_first_atk },
            {"攻击实体每个目标首次攻击",BattleDefine.Event.atk_entity_all_target_first_atk },
            {"攻击实体转向",BattleDefine.Event.atk_entity_turn_toward },
            {"攻击实体移动开始",BattleDefine.Event.atk_entity_move_begin },
            {"攻击实体移动完成",BattleDefine.Event.atk_entity_move_complete },
            {"攻击实体间隔时间",BattleDefine.Event.atk_entity_interval_time},
            {"攻击实体移动开始间隔时间",BattleDefine.Event.atk_entity_move_begin_interval_time },
            {"攻击实体结束",BattleDefine.Event.atk_entity_end },
            {"攻击实体结束前",BattleDefine.Event.atk_entity_end_before },
            {"攻击实体统一暴击",BattleDefine.Event.atk_entity_same_crit },
            {"攻击实体统一暴击计算后",BattleDefine.Event.atk_entity_after_same_crit },
            {"攻击实体分裂",BattleDefine.Event.atk_entity_split },
            {"攻击实体反弹",BattleDefine.Event.atk_entity_rebound },
            { "标记攻击实体攻击",BattleDefine.Event.mark_atk_entity_atk},
            //行为树
            { "行为树循环", BattleDefine.Event.skill_tree_loop},
            {"行为树单次循环开始",BattleDefine.Event.skill_tree_loop_begin },
            {"行为树单次循环结束",BattleDefine.Event.skill_tree_loop_end },
            
            
        };

        /// <summary>
        /// 共用参数名
        /// </summary>
        public static Dictionary<string, string> EventToParamName = new Dictionary<string, string>
        {
            { "单位ID", "entityId" },
            { "技能ID", "skillId" },
            { "被动ID", "passiveId" },
            { "BUFFID", "buffId" },
            { "弹道攻击", "ballistic" },
            
        };

        /// <summary>
        /// Maps each battle event id to the Type of its call-parameter object, so an event found
        /// through ConditionEventIndex can be paired with its payload class. Two events, skill_crit
        /// and skill_crit_kill, share BattleEventSkillCritCallParam. Not every id used in
        /// ConditionEventIndex has an entry here (atk_entity_rebound and mark_atk_entity_atk, for
        /// example), and reading a missing id through the indexer throws KeyNotFoundException. A
        /// new event therefore needs an entry here as well as in ConditionEventIndex. Keys are
        /// ints, so two event constants with the same value would clash when the initializer runs.
        /// </summary>
        public static Dictionary<int, Type> ConditionEventClassIndex = new Dictionary<int, Type>()
        {
            { BattleDefine.Event.skill_ready_atk, typeof(BattleEventSkillReadyAtkCallParam)},//技能
            { BattleDefine.Event.skill_atk, typeof(BattleEventSkillAtkCallParam)},//技能
            { BattleDefine.Event.buff_atk, typeof(BattleEventBuffAtkCallParam)},//buff 攻击Call
            { BattleDefine.Event.atk_move_complete, typeof(BattleEventAtkMoveCompleteCallParam)},
            { BattleDefine.Event.atk_move_init , typeof(BattleEventAtkMoveInitCallParam)},
            {BattleDefine.Event.change_kill_num,typeof(BattleEventChangeKillNumCallParam) },
            {BattleDefine.Event.skill_kill_unit,typeof(BattleEventSkillKillUnitCallParam) },
            {BattleDefine.Event.buff_kill_unit,typeof(BattleEventBuffKillUnitCallParam) },
            {BattleDefine.Event.kill_unit,typeof(BattleEventKillUnitCallParam) },
            { BattleDefine.Event.pre_ready_die, typeof(BattleEventPreReadyDieCallParam)},
            { BattleDefine.Event.pre_die, typeof(BattleEventPreDieCallParam)},
            { BattleDefine.Event.summon_disappear, typeof(BattleEventSummonNormalDisappearCallParam)},//召唤物普通消失
            {BattleDefine.Event.rel_skill,typeof(BattleEventRelSkillCallParam) },
            {BattleDefine.Event.trigger_skill,typeof(BattleEventTriggerSkillCallParam) },
            { BattleDefine.Event.entity_be_atk, typeof(BattleEventEntityBeHitCallParam)},
            { BattleDefine.Event.be_skill_dmg, typeof(BattleEventBeSkillDmgCallParam)},//技能伤害
            { BattleDefine.Event.skill_crit, typeof(BattleEventSkillCritCallParam)},
            { BattleDefine.Event.skill_crit_after, typeof(BattleEventSkillCritAfterCallParam)},
            { BattleDefine.Event.skill_atk_after, typeof(BattleEventSkillAtkAfterCallParam)},
            { BattleDefine.Event.do_skill_dmg_crit, typeof(BattleEventDoSkillDmgCritCallParam)},
            { BattleDefine.Event.skill_crit_kill, typeof(BattleEventSkillCritCallParam)},
            { BattleDefine.Event.remove_buff, typeof(BattleEventRemoveBuffCallParam)},//移除BUFF
            { BattleDefine.Event.execute_passive, typeof(BattleEventPassiveExecutCallParam)},//被动执行
           
            { BattleDefine.Event.atk_all_before, typeof(BattleEventAtkAllBeforeCallParam) },//总攻击前
            {BattleDefine.Event.atk_entity_atk,typeof(BattleEventAtkEntityAtkCallParam) },//攻击实体攻击
            {BattleDefine.Event.atk_entity_first_atk,typeof(BattleEventAtkEntityFirstAtkCallParam) },//攻击实体首次攻击
            {BattleDefine.Event.atk_entity_turn_toward,typeof(BattleEventAtkEntityTurnTowardCallParam) },//攻击实体转向
            {BattleDefine.Event.atk_entity_move_begin,typeof(BattleEventAtkEntityMoveBeginCallParam) },//攻击实体移动开始
            {BattleDefine.Event.atk_entity_move_begin_interval_time,typeof(BattleEventAtkEntityMoveBeginIntervalTimeCallParam) },//攻击实体移动开始间隔时间
            {BattleDefine.Event.atk_entity_move_complete,typeof(BattleEventAtkEntityMoveCompleteCallParam) },//攻击实体移动完成
            {BattleDefine.Event.atk_entity_interval_time,typeof(BattleEventAtkEntityIntervalTimeCallParam) },//攻击实体间隔时间
            {BattleDefine.Event.atk_entity_end,typeof(BattleEventAtkEntityEndCallParam) },//攻击实体结束时
            {BattleDefine.Event.atk_entity_end_before,typeof(BattleEventAtkEntityEndBeforeCallParam) },//攻击实体结束之前
            {BattleDefine.Event.atk_entity_same_crit,typeof(BattleEventAtkEntitySameCritCallParam) },//攻击实体统一暴击
            {BattleDefine.Event.atk_entity_after_same_crit,typeof(BattleEventAtkEntityAfterSameCritCallParam) },//攻击实体统一暴击计算后
            { BattleDefine.Event.skill_tree_loop, typeof(BattleEventSkillTreeLoopCallParam)},//行为树循环
            {BattleDefine.Event.skill_tree_loop_begin,typeof(BattleEventSkillTreeBeginLoopCallParam) },//行为树单次循环开始
            {BattleDefine.Event.skill_tree_loop_end,typeof(BattleEventSkillTreeEndLoopCallParam) },//行为树单次循环结束

            {BattleDefine.Event.atk_entity_all_target_first_atk,typeof(BattleEventAtkEntityAllTargetFirstAtkCallParam) },//攻击实体每个目标第一次被攻击
            {BattleDefine.Event.atk_entity_split,typeof(BattleEventAtkEntitySplitCallParam) },//攻击实体分裂
           
        };
    }
}
