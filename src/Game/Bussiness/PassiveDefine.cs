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
            { "技能准备攻击", (int)BattleEventType.SkillReadyAtk},
            { "技能攻击", SkillDefine.SkillAtk},
            { "buff攻击", BuffEventType.AtkCall},
            { "弹道抵达", (int)BattleEventType.AtkMoveCompleteCall},
            { "弹道初始化", (int)BattleEventType.AtkMoveInitCall },
            {"修改击杀数量",(int)BattleEventType.ChangeKillNum },
            {"技能击杀单位",(int)BattleEventType.SkillKillUnit },
            {"BUFF击杀单位",(int)BattleEventType.BuffKillUnit },
            {"击杀单位",(int)BattleEventType.KillUnit },
            { "前置准备致死", (int)BattleEventType.PreReadyDie},
            {"前置致死",(int)BattleEventType.PreDie },
            { "召唤物消失", (int)BattleEventType.SummonNormalDisappear},
            {"释放技能",(int)BattleEventType.ReleaseSkill },
            {"触发技能",(int)BattleEventType.TriggerSkill },
            { "受击", (int)BattleEventType.BeHit},
            { "技能受击", (int)BattleEventType.BeSkillDmg},
            {"技能暴击",(int)BattleEventType.SkillCrit },
            {"技能暴击后",(int)BattleEventType.SkillCritAfter },
            {"技能攻击后",(int)BattleEventType.SkillAtkAfter },
            {"被技能暴击",(int)BattleEventType.BeCrit },
            {"技能暴击击杀",(int)BattleEventType.SkillCritKill },
            {"移除BUFF",(int)BattleEventType.RemoveBuff },
            {"执行被动",(int)BattleEventType.ExecutePassive },
            
            {"总攻击前",(int)BattleEventType.AtkAllBefore },
            {"攻击实体攻击",(int)BattleEventType.AtkEntityAtk },
            {"攻击实体首次攻击",(int)BattleEventType.AtkEntityFirstAtk },
            {"攻击实体每个目标首次攻击",(int)BattleEventType.AtkEntityAllTargetFirstAtk },
            {"攻击实体转向",(int)BattleEventType.AtkEntityTurnToward },
            {"攻击实体移动开始",(int)BattleEventType.AtkEntityMoveBegin },
            {"攻击实体移动完成",(int)BattleEventType.AtkEntityMoveComplete },
            {"攻击实体间隔时间",(int)BattleEventType.AtkEntityIntervalTime},
            {"攻击实体移动开始间隔时间",(int)BattleEventType.AtkEntityMoveBeginIntervalTime },
            {"攻击实体结束",(int)BattleEventType.AtkEntityEnd },
            {"攻击实体结束前",(int)BattleEventType.AtkEntityEndBefore },
            {"攻击实体统一暴击",(int)BattleEventType.AtkEntitySameCrit },
            {"攻击实体统一暴击计算后",(int)BattleEventType.AtkEntityAfterSameCrit },
            {"攻击实体分裂",(int)BattleEventType.AtkEntitySplit },
            {"攻击实体反弹",(int)BattleEventType.AtkEntityRebound },
            { "标记攻击实体攻击",(int)SkillDefine.MarkAtkEntityAtkCall},
            //行为树
            { "行为树循环", (int)BattleEventType.SkillTreeLoopCall},
            {"行为树单次循环开始",(int)BattleEventType.SkillTreeBeginLoopCall },
            {"行为树单次循环结束",(int)BattleEventType.SkillTreeEndLoopCall },
            
            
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
        /// Maps a battle event code to the parameter class that event carries, so a handler knows
        /// the type to expect for a code from ConditionEventIndex. A code that is in
        /// ConditionEventIndex but missing here has no parameter type to look up; ChangeKillNum is
        /// listed in ConditionEventIndex but has no name in ConditionIndex. Keys must be unique
        /// across the three sources (BattleEventType casts, SkillDefine.SkillAtk and
        /// BuffEventType.AtkCall): the collection initializer calls Add, so two sources yielding
        /// the same int throw when the class is first used. SkillCrit and SkillCritKill share one
        /// parameter type, and BeCrit uses the DoSkillDmgCrit type rather than one named after
        /// BeCrit. As shown, AtkEntityRebound from ConditionEventIndex has no entry here.
        /// </summary>
        public static Dictionary<int, Type> ConditionEventClassIndex = new Dictionary<int, Type>()
        {
            { (int)BattleEventType.SkillReadyAtk, typeof(BattleEventSkillReadyAtkCallParam)},//技能
            { SkillDefine.SkillAtk, typeof(BattleEventSkillAtkCallParam)},//技能
            { BuffEventType.AtkCall, typeof(BattleEventBuffAtkCallParam)},//buff 攻击Call
            { (int)BattleEventType.AtkMoveCompleteCall, typeof(BattleEventAtkMoveCompleteCallParam)},
            { (int)BattleEventType.AtkMoveInitCall , typeof(BattleEventAtkMoveInitCallParam)},
            {(int)BattleEventType.ChangeKillNum,typeof(BattleEventChangeKillNumCallParam) },
            {(int)BattleEventType.SkillKillUnit,typeof(BattleEventSkillKillUnitCallParam) },
            {(int)BattleEventType.BuffKillUnit,typeof(BattleEventBuffKillUnitCallParam) },
            {(int)BattleEventType.KillUnit,typeof(BattleEventKillUnitCallParam) },
            { (int)BattleEventType.PreReadyDie, typeof(BattleEventPreReadyDieCallParam)},
            { (int)BattleEventType.PreDie, typeof(BattleEventPreDieCallParam)},
            { (int)BattleEventType.SummonNormalDisappear, typeof(BattleEventSummonNormalDisappearCallParam)},//召唤物普通消失
            {(int)BattleEventType.ReleaseSkill,typeof(BattleEventRelSkillCallParam) },
            {(int)BattleEventType.TriggerSkill,typeof(BattleEventTriggerSkillCallParam) },
            { (int)BattleEventType.BeHit, typeof(BattleEventEntityBeHitCallParam)},
            { (int)BattleEventType.BeSkillDmg, typeof(BattleEventBeSkillDmgCallParam)},//技能伤害
            { (int)BattleEventType.SkillCrit, typeof(BattleEventSkillCritCallParam)},
            { (int)BattleEventType.SkillCritAfter, typeof(BattleEventSkillCritAfterCallParam)},
            { (int)BattleEventType.SkillAtkAfter, typeof(BattleEventSkillAtkAfterCallParam)},
            { (int)BattleEventType.BeCrit, typeof(BattleEventDoSkillDmgCritCallParam)},
            { (int)BattleEventType.SkillCritKill, typeof(BattleEventSkillCritCallParam)},
            { (int)BattleEventType.RemoveBuff, typeof(BattleEventRemoveBuffCallParam)},//移除BUFF
            { (int)BattleEventType.ExecutePassive, typeof(BattleEventPassiveExecutCallParam)},//被动执行
           
            { (int)BattleEventType.AtkAllBefore, typeof(BattleEventAtkAllBeforeCallParam) },//总攻击前
            {(int)BattleEventType.AtkEntityAtk,typeof(BattleEventAtkEntityAtkCallParam) },//攻击实体攻击
            {(int)BattleEventType.AtkEntityFirstAtk,typeof(BattleEventAtkEntityFirstAtkCallParam) },//攻击实体首次攻击
            {(int)BattleEventType.AtkEntityTurnToward,typeof(BattleEventAtkEntityTurnTowardCallParam) },//攻击实体转向
            {(int)BattleEventType.AtkEntityMoveBegin,typeof(BattleEventAtkEntityMoveBeginCallParam) },//攻击实体移动开始
            {(int)BattleEventType.AtkEntityMoveBeginIntervalTime,typeof(BattleEventAtkEntityMoveBeginIntervalTimeCallParam) },//攻击实体移动开始间隔时间
            {(int)BattleEventType.AtkEntityMoveComplete,typeof(BattleEventAtkEntityMoveCompleteCallParam) },//攻击实体移动完成
            {(int)BattleEventType.AtkEntityIntervalTime,typeof(BattleEventAtkEntityIntervalTimeCallParam) },//攻击实体间隔时间
            {(int)BattleEventType.AtkEntityEnd,typeof(BattleEventAtkEntityEndCallParam) },//攻击实体结束时
            {(int)BattleEventType.AtkEntityEndBefore,typeof(BattleEventAtkEntityEndBeforeCallParam) },//攻击实体结束之前
            {(int)BattleEventType.AtkEntitySameCrit,typeof(BattleEventAtkEntitySameCritCallParam) },//攻击实体统一暴击
            {(int)BattleEventType.AtkEntityAfterSameCrit,typeof(BattleEventAtkEntityAfterSameCritCallParam) },//攻击实体统一暴击计算后
            { (int)BattleEventType.SkillTreeLoopCall, typeof(BattleEventSkillTreeLoopCallParam)},//行为树循环
            {(int)BattleEventType.SkillTreeBeginLoopCall,typeof(BattleEventSkillTreeBeginLoopCallParam) },//行为树单次循环开始
            {(int)BattleEventType.SkillTreeEndLoopCall,typeof(BattleEventSkillTreeEndLoopCallParam) },//行为树单次循环结束

            {(int)BattleEventType.AtkEntityAllTargetFirstAtk,typeof(BattleEventAtkEntityAllTargetFirstAtkCallParam) },//攻击实体每个目标第一次被攻击
            {(int)BattleEventType.AtkEntitySplit,typeof(BattleEventAtkEntitySplitCallParam) },//攻击实体分裂
           
        };
    }
}
