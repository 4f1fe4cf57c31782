/*
 * Applies hero special attributes to live battle objects by editing a skill, passive or buff in
 * place. An ScSpecAttr record names a handler through its way field. DoSpecialAttributeAction or
 * DoFinalSpecialAttributeAction looks that id up in tables that OnInitComplete fills, then calls
 * the handler with the creator object, an int value and the target id list. The three ordinary
 * tables differ only in the extra argument they forward: none, the int args list, or the
 * dictionary args. The two final tables key on raw config ids. Each handler casts the creator to
 * the type it edits and does nothing on a mismatch, and most ordinary handlers are gated by
 * CheckTarget. OnInitialize must fetch the proxies, and OnInitComplete must fill the tables,
 * before records are dispatched.
 */
#region using

using Game.BussinessData;
using System;
using System.Collections.Generic;
using UnityEngine;
using Math = System.Math;

#endregion

namespace Game.Bussiness
{
	#region enum

	/// <summary>
	/// Controller that owns the dispatch tables. Its only state is the two proxies and those
	/// tables, so every effect lands on the creator object passed in.
	/// </summary>
	public class BattleHeroSpecialAttributeCtrl : Controller
	{
		/// <summary>
		/// Ids for the ordinary handler tables. An ScSpecAttr's way is compared with these as ints,
		/// and a member has an effect only once OnInitComplete registers a method under it.
		/// </summary>
		public enum HandlesEnum
		{
			/// <summary>
			/// Not registered in any table, so a record with way -1 reaches no handler.
			/// </summary>
			none                                   = -1,
			specialRealize                         = 0,  //英雄特殊属性的实现GM几何特效专用
			changeSkillDmgFactor                   = 1,  //修改技能伤害系数
			changeSkillCoolingTime                 = 2,  //修改技能冷却时间
			changePassivePreConditionProbability   = 3,  //修改被动前置条件概率
			changeBuffLastingTime                  = 4,  //修改buff持续时间
			changeBuffParamValue                   = 5,  //修改buff参数数值
			changeBuffParamProb                    = 6,  //修改buff参数概率
			changeSummonHeroUnitHpFactor           = 7,  //修改召唤物血量倍率
			changeSummonHeroUnitHpFixed            = 8,  //修改召唤物血量固定值
			changeBuffParamValueWithStep           = 9,  //随星级修改buff参数数值
			changeSummonHeroUnitHpFactorWithStep   = 10, //随星级修改召唤物血量倍率
			changeBuffLastingTimeWithStep          = 11, //随星级修改buff持续时间
			changePveDamage                        = 12, //修改PVE模式伤害千分比
			changeFinalDamage                      = 13, //修改最终伤害千分比
			changeBuffParamAddBuffId               = 14, //buff参数增加buffID
			addBuffByMerge                         = 15, //任意合成添加buff
			addBuffBySameMerge                     = 16, //同英雄合成添加buff
			addPassiveActionsAddBuff               = 17, //被动效果增加添加buff
			changeBuffParamValuePercent            = 18, //修改buff参数数值百分比
			addBuffByPlace                         = 19, //上场添加buff
			addSummonHeroUnitBuff                  = 20, //召唤物添加buff
			changeBuffLastingTimePercent           = 21, //修改buff持续时间百分比
			changeBuffNeedIntervalTime             = 22, //修改buff生效间隔时间
			changeBuffNeedIntervalTimePercent      = 23, //修改buff生效间隔时间百分比
			changeMergeSkillTargetNumProbability   = 24, //概率修改合成技目标数量
			changeBuffNeedIntervalTimeWithStep     = 25, //随星级修改buff生效间隔时间
			addPassiveActionsMultiple              = 26, //被动效果多次执行
			changeBuffMaxOverlayNum                = 27, //修改buff最大叠加次数
			changeSkillCoolingTimePercent          = 28, //修改技能冷却时间百分比
			changeSummonHeroUnitHpFixedWithStep    = 29, //随星级修改召唤物血量固定值
			changeSkillAppendCrit                  = 30, //修改技能附加暴击率
			changeSummonHeroUnitMoveSpeedFactor    = 31, //修改召唤物移速倍率
			addPassiveActionsRemoveBuff            = 32, //被动效果增加移除buff
			addSkillLastingPassive                 = 33, //增加技能持续被动
			setBuffGeometryRange                   = 34, //设置buff几何范围
			changePassiveActionAddBuffId           = 35, //修改被动效果添加buffID
			changePassiveActionTriggerSkillId      = 36, //修改被动效果触发技能ID
			probChangeBuffParamValue               = 37, //概率修改buff参数数值
			setHeroEvent                           = 38, //设置英雄事件
			changeBuffParamAbsorbDamageValue       = 39, //修改buff参数吸收伤害数值
			setPassiveConditionNum                 = 40, //设置被动触发条件次数
			setPassiveRepeatProp                   = 41, //设置被动连发概率
			setHeroMergeNature                     = 42, //设置英雄合成特性
			changeSkillTargetNun                   = 43, //修改技能目标数量
			addBuffAppendBuffs                     = 44, //增加buff附加Buff
			changeHeroTotalDamage                  = 45, //修改英雄最终伤害
			changeSkillTotalDamage                 = 46, //修改技能最终伤害
			changeBuffTotalDamage                  = 47, //修改buff最终伤害
			changeSkillPreConditionProbability     = 48, //修改技能前置条件概率
			mergeSkillAppendSkill                  = 49, //合成技附加技能
			changePassiveConditionNum              = 50, //修改被动触发条件次数
			addSkillTriggerPassive                 = 51, //增加技能触发被动
			changePassiveExecuteNum                = 52, //修改被动执行次数
			changeHeroDamage                       = 53, //修改英雄伤害
			changePassiveActionTriggerSkillLevel   = 54, //修改被动效果触发技能等级
			setPassiveRepeatNum                    = 55, //设置被动连发次数
			setBuffNeedIntervalTime                = 56, //设置buff生效间隔时间
			addCreateBuffsByRemove                 = 57, //增加buff移除时添加Buff
			replaceSkill                           = 58, //替换技能
			addHeroEvent                           = 59, //增加英雄事件
			setBuffEffectId                        = 60, //设置buff特效ID
			changeSkillDmgFactorPermillage         = 61, //修改技能伤害系数千分比
			changePassiveConditionTime             = 62, //修改被动触发条件时间
			setSkillCertainCrit                    = 63, //技能必暴击
			changeSkillCDPercentNoCond             = 64, //无条件修改技能冷却时间百分比
			changeHeroDmgFactorPermillage          = 65, //修改英雄伤害系数千分比
			initialGetRogue                        = 66, //初始获得肉鸽
			setBuffParamEffectID                   = 67, //设置buff参数特效ID
			setBuffParamSoundID                    = 68, //设置buff参数音效ID
			changePassiveGridRange                 = 69, //修改被动几何格子范围
			addPassiveActionsAddTriggerSkill       = 70, //被动效果增加触发技能
			changeBuffExecuteNum                   = 71, //修改buff执行次数
			changePassiveActionTriggerSkillProb    = 72, //修改被动效果触发技能概率
			changeBuffParamCountValue              = 73, //修改buff参数次数
			addSummonHeroUnitPassive               = 74, //召唤物添加被动
			addPoisonBuffIncrease                  = 75, //增加毒系buff增伤
			probChangeCycleRadius                  = 76, //概率修改几何圆半径
			changeSkillCoolingTimePerMil           = 77, //修改技能冷却时间千分比
			changeSkillCritDmgPermillage           = 78, //修改技能爆伤千分比
			changePassiveConditionTriggerNum       = 79, //修改被动触发条件触发次数
			setBuffParam                           = 80, //设置buff参数
			changeSkillCDPermillageNoCond          = 81, //无条件修改技能冷却时间千分比
			skinChangeSummonHeroUnitHpFactor       = 82, //皮肤修改召唤物血量倍率
			changeBuffParamExtraValue              = 83, //修改buff参数两层额外数值
			changePassiveActionVenomDevour         = 84, //修改被动效果毒液吞噬
			changeSkillTotalDmgFactorPermillage    = 87, //修改技能最终伤害系数千分比
			/// <summary>
			/// These members have no initializer, so C# numbers them on from 87 as 88 through 92.
			/// None of them is registered in a handler table.
			/// </summary>
			changeHeroCarMaxSteerRate, ChangeAngelValue, change_boss_angel_extra_value, Passive, fixAdd, // These values are placeholders; they must be matched to the config tables' ids.
		}

		#endregion

		/// <summary>
		/// Maps the Chinese display names of attributes to handler ids. The last entry maps to
		/// 4019, which is a key of finalHandles1 rather than a HandlesEnum value, so that name only
		/// resolves through DoFinalSpecialAttributeAction. The dictionary is public, static and
		/// mutable, so all instances share it.
		/// </summary>
		public static Dictionary<string, int> NameToId = new Dictionary<string, int>
		{
			["修改技能伤害系数"]            = (int)HandlesEnum.changeSkillDmgFactor,
			["修改技能冷却时间"]            = (int)HandlesEnum.changeSkillCoolingTime,
			["修改被动前置条件概率"]        = (int)HandlesEnum.changePassivePreConditionProbability,
			["修改buff持续时间"]            = (int)HandlesEnum.changeBuffLastingTime,
			["修改buff参数数值"]            = (int)HandlesEnum.changeBuffParamValue,
			["修改buff参数概率"]            = (int)HandlesEnum.changeBuffParamProb,
			["修改召唤物血量倍率"]          = (int)HandlesEnum.changeSummonHeroUnitHpFactor,
			["修改召唤物血量固定值"]        = (int)HandlesEnum.changeSummonHeroUnitHpFixed,
			["随星级修改buff参数数值"]      = (int)HandlesEnum.changeBuffParamValueWithStep,
			["随星级修改召唤物血量倍率"]    = (int)HandlesEnum.changeSummonHeroUnitHpFactorWithStep,
			["随星级修改buff持续时间"]      = (int)HandlesEnum.changeBuffLastingTimeWithStep,
			["修改PVE模式伤害千分比"]       = (int)HandlesEnum.changePveDamage,
			["修改最终伤害千分比"]          = (int)HandlesEnum.changeFinalDamage,
			["buff参数增加buffID"]         = (int)HandlesEnum.changeBuffParamAddBuffId,
			["任意合成添加buff"]           = (int)HandlesEnum.addBuffByMerge,
			["同英雄合成添加buff"]         = (int)HandlesEnum.addBuffBySameMerge,
			["被动效果增加添加buff"]       = (int)HandlesEnum.addPassiveActionsAddBuff,
			["修改buff参数数值百分比"]     = (int)HandlesEnum.changeBuffParamValuePercent,
			["上场添加buff"]              = (int)HandlesEnum.addBuffByPlace,
			["召唤物添加buff"]            = (int)HandlesEnum.addSummonHeroUnitBuff,
			["修改buff持续时间百分比"]     = (int)HandlesEnum.changeBuffLastingTimePercent,
			["修改buff生效间隔时间"]       = (int)HandlesEnum.changeBuffNeedIntervalTime,
			["修改buff生效间隔时间百分比"] = (int)HandlesEnum.changeBuffNeedIntervalTimePercent,
			["概率修改合成技目标数量"]      = (int)HandlesEnum.changeMergeSkillTargetNumProbability,
			["随星级修改buff生效间隔时间"] = (int)HandlesEnum.changeBuffNeedIntervalTimeWithStep,
			["被动效果多次执行"]           = (int)HandlesEnum.addPassiveActionsMultiple,
			["修改buff最大叠加次数"]       = (int)HandlesEnum.changeBuffMaxOverlayNum,
			["修改技能冷却时间百分比"]     = (int)HandlesEnum.changeSkillCoolingTimePercent,
			["随星级修改召唤物血量固定值"] = (int)HandlesEnum.changeSummonHeroUnitHpFixedWithStep,
			["修改技能附加暴击率"]         = (int)HandlesEnum.changeSkillAppendCrit,
			["修改召唤物移速倍率"]         = (int)HandlesEnum.changeSummonHeroUnitMoveSpeedFactor,
			["被动效果增加移除buff"]       = (int)HandlesEnum.addPassiveActionsRemoveBuff,
			["增加技能持续被动"]           = (int)HandlesEnum.addSkillLastingPassive,
			["设置buff几何范围"]           = (int)HandlesEnum.setBuffGeometryRange,
			["修改被动效果添加buffID"]     = (int)HandlesEnum.changePassiveActionAddBuffId,
			["修改被动效果触发技能ID"]     = (int)HandlesEnum.changePassiveActionTriggerSkillId,
			["概率修改buff参数数值"]       = (int)HandlesEnum.probChangeBuffParamValue,
			["设置英雄事件"]               = (int)HandlesEnum.setHeroEvent,
			["修改buff参数吸收伤害数值"]    = (int)HandlesEnum.changeBuffParamAbsorbDamageValue,
			["设置被动触发条件次数"]        = (int)HandlesEnum.setPassiveConditionNum,
			["设置被动连发概率"]            = (int)HandlesEnum.setPassiveRepeatProp,
			["设置英雄合成特性"]            = (int)HandlesEnum.setHeroMergeNature,
			["修改技能目标数量"]            = (int)HandlesEnum.changeSkillTargetNun,
			["增加buff附加Buff"]           = (int)HandlesEnum.addBuffAppendBuffs,
			["修改英雄最终伤害"]            = (int)HandlesEnum.changeHeroTotalDamage,
			["修改技能最终伤害"]            = (int)HandlesEnum.changeSkillTotalDamage,
			["修改buff最终伤害"]            = (int)HandlesEnum.changeBuffTotalDamage,
			["修改技能前置条件概率"]        = (int)HandlesEnum.changeSkillPreConditionProbability,
			["合成技附加技能"]             = (int)HandlesEnum.mergeSkillAppendSkill,
			["修改被动触发条件次数"]        = (int)HandlesEnum.changePassiveConditionNum,
			["增加技能触发被动"]           = (int)HandlesEnum.addSkillTriggerPassive,
			["修改被动执行次数"]           = (int)HandlesEnum.changePassiveExecuteNum,
			["修改英雄伤害"]               = (int)HandlesEnum.changeHeroDamage,
			["修改被动效果触发技能等级"]   = (int)HandlesEnum.changePassiveActionTriggerSkillLevel,
			["设置被动连发次数"]           = (int)HandlesEnum.setPassiveRepeatNum,
			["设置buff生效间隔时间"]       = (int)HandlesEnum.setBuffNeedIntervalTime,
			["增加buff移除时添加Buff"]     = (int)HandlesEnum.addCreateBuffsByRemove,
			["替换技能"]                   = (int)HandlesEnum.replaceSkill,
			["增加英雄事件"]               = (int)HandlesEnum.addHeroEvent,
			["设置buff特效ID"]             = (int)HandlesEnum.setBuffEffectId,
			["修改技能伤害系数千分比"]     = (int)HandlesEnum.changeSkillDmgFactorPermillage,
			["修改被动触发条件时间"]       = (int)HandlesEnum.changePassiveConditionTime,
			["技能必暴击"]                 = (int)HandlesEnum.setSkillCertainCrit,
			["无条件修改技能冷却时间百分比"] = (int)HandlesEnum.changeSkillCDPercentNoCond,
			["修改英雄伤害系数千分比"]     = (int)HandlesEnum.changeHeroDmgFactorPermillage,
			["初始获得肉鸽"]               = (int)HandlesEnum.initialGetRogue,
			["设置buff参数特效ID"]          = (int)HandlesEnum.setBuffParamEffectID,
			["设置buff参数音效ID"]          = (int)HandlesEnum.setBuffParamSoundID,
			["修改被动几何格子范围"]        = (int)HandlesEnum.changePassiveGridRange,
			["被动效果增加触发技能"]        = (int)HandlesEnum.addPassiveActionsAddTriggerSkill,
			["修改buff执行次数"]            = (int)HandlesEnum.changeBuffExecuteNum,
			["修改被动效果触发技能概率"]    = (int)HandlesEnum.changePassiveActionTriggerSkillProb,
			["修改buff参数次数"]            = (int)HandlesEnum.changeBuffParamCountValue,
			["召唤物添加被动"]              = (int)HandlesEnum.addSummonHeroUnitPassive,
			["增加毒系buff增伤"]            = (int)HandlesEnum.addPoisonBuffIncrease,
			["概率修改几何圆半径"]          = (int)HandlesEnum.probChangeCycleRadius,
			["修改技能冷却时间千分比"]      = (int)HandlesEnum.changeSkillCoolingTimePerMil,
			["修改技能爆伤千分比"]          = (int)HandlesEnum.changeSkillCritDmgPermillage,
			["修改被动触发条件触发次数"]    = (int)HandlesEnum.changePassiveConditionTriggerNum,
			["设置buff参数"]                = (int)HandlesEnum.setBuffParam,
			["无条件修改技能冷却时间千分比"] = (int)HandlesEnum.changeSkillCDPermillageNoCond,
			["皮肤修改召唤物血量倍率"]       = (int)HandlesEnum.skinChangeSummonHeroUnitHpFactor,
			["修改buff参数两层额外数值"]    = (int)HandlesEnum.changeBuffParamExtraValue,
			["修改被动效果毒液吞噬"]        = (int)HandlesEnum.changePassiveActionVenomDevour,
			["修改技能最终伤害系数千分比"]  = (int)HandlesEnum.changeSkillTotalDmgFactorPermillage,
			["掌控者控制时间增加"]          = 4019,
		};

		/// <summary>
		/// Resolves caster entities by id and lists heroes per group. It is assigned in
		/// OnLuaReload, so handlers that read it need OnInitialize to have run.
		/// </summary>
		private BattleEntityProxy battleEntityProxy;
		/// <summary>
		/// Receives the cooperative venom maximum written by ChangePassiveActionVenomDevour.
		/// </summary>
		private BattleDataProxy   battleDataProxy;

		/// <summary>
		/// Handlers that take only value and target ids. DoSpecialAttributeAction consults this
		/// table first, so a way registered here shadows the same key in handles2 or handles3.
		/// </summary>
		private Dictionary<int, Action<object, int, int[]>>                             handles1      = new Dictionary<int, Action<object, int, int[]>>();
		/// <summary>
		/// Handlers that also receive data.args, the int list used for star-step tables and
		/// probability rolls.
		/// </summary>
		private Dictionary<int, Action<object, int, int[], List<int>>>                  handles2      = new Dictionary<int, Action<object, int, int[], List<int>>>();
		/// <summary>
		/// Handlers that also receive data.dicArgs, keyed options such as "目标类型" that widen or
		/// narrow which buffs qualify.
		/// </summary>
		private Dictionary<int, Action<object, int, int[], Dictionary<string, object>>> handles3      = new Dictionary<int, Action<object, int, int[], Dictionary<string, object>>>();
		/// <summary>
		/// Final-stage handlers keyed by raw config ids that take only creator and value. This
		/// table is checked before finalHandles2.
		/// </summary>
		private Dictionary<int, Action<object, int>>                                    finalHandles1 = new Dictionary<int, Action<object, int>>();
		/// <summary>
		/// Final-stage handlers that also receive the target ids.
		/// </summary>
		private Dictionary<int, Action<object, int, int[]>>                             finalHandles2 = new Dictionary<int, Action<object, int, int[]>>();

		public BattleHeroSpecialAttributeCtrl(Facade facade) : base(facade) //构造函数
		{
		}

		/// <summary>
		/// Fetches both proxies from the Facade again. OnInitialize calls it, and a script reload
		/// calls it too, so the cached references follow the current proxy instances.
		/// </summary>
		public override void OnLuaReload() //生命周期事件
		{
			battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
			battleDataProxy   = Facade.GetProxy<BattleDataProxy>();
		}

		/// <summary>
		/// Only fetches the proxies; the handler tables are filled later, in OnInitComplete.
		/// </summary>
		public override void OnInitialize() //初始化自定义属性（常量，资源，事件，数组，字典等）
		{
			OnLuaReload();
		}

		/// <summary>
		/// Fills all five dispatch tables. Until this runs the tables are empty, and both Do
		/// methods silently do nothing. Several HandlesEnum ids listed in NameToId get no entry
		/// here, so DoSpecialAttributeAction ignores records that use them.
		/// </summary>
		public override void OnInitComplete() //完成初始化
		{
			// specialRealize maps to a handler with an empty body, so the id is accepted without
			// changing any object.
			handles1[(int)HandlesEnum.specialRealize]                       = EmptyFunc;                                  //英雄特殊属性的实现GM几何特效专用
			handles1[(int)HandlesEnum.changeSkillDmgFactor]                 = ChangeSkillDmgFactor;                       //修改技能伤害   系数
			handles1[(int)HandlesEnum.changeSkillCoolingTime]               = ChangeSkillCoolingTime;                     //修改技能冷却时间
			handles3[(int)HandlesEnum.changePassivePreConditionProbability] = ChangePassivePreConditionProbability;       //修改被动前置条件概率
			handles3[(int)HandlesEnum.changeBuffLastingTime]                = ChangeBuffLastingTime;                      //修改buff持续时间
			handles1[(int)HandlesEnum.changeBuffParamValue]                 = ChangeBuffParamValue;                       //修改buff参数数值
			handles1[(int)HandlesEnum.changeBuffParamProb]                  = ChangeBuffParamProb;                        //修改buff参数概率
			handles2[(int)HandlesEnum.changeBuffParamValueWithStep]         = ChangeBuffParamValueWithStep;               //随星级修改buff参数数值
			handles2[(int)HandlesEnum.changeBuffLastingTimeWithStep]        = ChangeBuffLastingTimeWithStep;              //随星级修改buff持续时间
			handles1[(int)HandlesEnum.changeBuffParamAddBuffId]             = ChangeBuffParamAddBuffId;                   //buff参数增加buffID
			handles1[(int)HandlesEnum.addPassiveActionsAddBuff]             = AddPassiveActionsAddBuff;                   //被动效果增加添加buff
			handles3[(int)HandlesEnum.changeBuffParamValuePercent]          = ChangeBuffParamValuePercent;                //修改buff参数数值百分比
			handles3[(int)HandlesEnum.changeBuffLastingTimePercent]         = ChangeBuffLastingTimePercent;               //修改buff持续时间百分比
			handles1[(int)HandlesEnum.changeBuffNeedIntervalTime]           = ChangeBuffNeedIntervalTime;                 //修改buff生效间隔时间
			handles1[(int)HandlesEnum.changeBuffNeedIntervalTimePercent]    = ChangeBuffNeedIntervalTimePercent;          //修改buff生效间隔时间百分比
			handles2[(int)HandlesEnum.changeBuffNeedIntervalTimeWithStep]   = ChangeBuffNeedIntervalTimeWithStep;         //随星级修改buff生效间隔时间
			handles1[(int)HandlesEnum.addPassiveActionsMultiple]            = AddPassiveActionsMultiple;                  //被动效果多次执行
			handles3[(int)HandlesEnum.changeBuffMaxOverlayNum]              = ChangeBuffMaxOverlayNum;                    //修改buff最大叠加次数
			handles1[(int)HandlesEnum.changeSkillCoolingTimePercent]        = ChangeSkillCoolingTimePercent;              //修改技能冷却时间百分比
			handles1[(int)HandlesEnum.addPassiveActionsRemoveBuff]          = AddPassiveActionsRemoveBuff;                //被动效果增加移除buff
			handles1[(int)HandlesEnum.addSkillLastingPassive]               = AddSkillLastingPassive;                     //增加技能持续被动
			handles1[(int)HandlesEnum.setBuffGeometryRange]                 = SetBuffGeometryRange;                       //设置buff几何范围
			handles1[(int)HandlesEnum.changePassiveActionAddBuffId]         = ChangePassiveActionAddBuffId;               //修改被动效果添加buffID
			handles1[(int)HandlesEnum.changePassiveActionTriggerSkillId]    = ChangePassiveActionTriggerSkillId;          //修改被动效果触发技能ID
			handles2[(int)HandlesEnum.probChangeBuffParamValue]             = ProbChangeBuffParamValue;                   //概率修改buff参数数值
			handles1[(int)HandlesEnum.changeBuffParamAbsorbDamageValue]     = ChangeBuffParamAbsorbDamageValue;           //修改buff参数吸收伤害数值
			handles1[(int)HandlesEnum.setPassiveConditionNum]               = SetPassiveConditionNum;                     //设置被动触发条件次数
			handles1[(int)HandlesEnum.setPassiveRepeatProp]                 = SetPassiveRepeatProp;                       //设置被动连发概率
			handles1[(int)HandlesEnum.changeSkillTargetNun]                 = ChangeSkillTargetNun;                       //修改技能目标数量
			handles3[(int)HandlesEnum.addBuffAppendBuffs]                   = AddBuffAppendBuffs;                         //增加buff附加Buff
			handles1[(int)HandlesEnum.changeSkillPreConditionProbability]   = ChangeSkillPreConditionProbability;         //修改技能前置条件概率
			handles1[(int)HandlesEnum.changePassiveConditionNum]            = ChangePassiveConditionNum;                  //修改被动触发条件次数
			handles1[(int)HandlesEnum.addSkillTriggerPassive]               = AddSkillTriggerPassive;                     //增加技能触发被动
			handles1[(int)HandlesEnum.changePassiveExecuteNum]              = ChangePassiveExecuteNum;                    //修改被动执行次数
			handles1[(int)HandlesEnum.changePassiveActionTriggerSkillLevel] = ChangePassiveActionTriggerSkillLevel;       //修改被动效果触发技能等级
			handles1[(int)HandlesEnum.setPassiveRepeatNum]                  = SetPassiveRepeatNum;                        //设置被动连发次数
			handles1[(int)HandlesEnum.setBuffNeedIntervalTime]              = SetBuffNeedIntervalTime;                    //设置buff生效间隔时间
			handles1[(int)HandlesEnum.addCreateBuffsByRemove]               = AddCreateBuffsByRemove;                     //增加buff移除时添加Buff
			handles1[(int)HandlesEnum.setBuffEffectId]                      = SetBuffEffectId;                            //设置buff特效ID
			handles1[(int)HandlesEnum.changeSkillDmgFactorPermillage]       = ChangeSkillDmgFactorPermillage;             //修改技能伤害系数千分比
			handles1[(int)HandlesEnum.changePassiveConditionTime]           = ChangePassiveConditionTime;                 //修改被动触发条件时间
			handles1[(int)HandlesEnum.setSkillCertainCrit]                  = SetSkillCertainCrit;                        //技能必暴击
			handles1[(int)HandlesEnum.changeSkillCDPercentNoCond]           = ChangeSkillCDPercentNoCond;                 //技能无条件冷却时间百分比
			handles1[(int)HandlesEnum.setBuffParamEffectID]                 = SetBuffParamEffectID;                       // 设置buff参数特效ID
			handles1[(int)HandlesEnum.setBuffParamSoundID]                  = SetBuffParamSoundID;                        // 设置buff参数音效ID
			handles2[(int)HandlesEnum.changePassiveGridRange]               = ChangePassiveGridRange;                     // 修改被动几何格子范围
			handles1[(int)HandlesEnum.addPassiveActionsAddTriggerSkill]     = AddPassiveActionsAddTriggerSkill;           // 被动效果增加触发技能
			handles2[(int)HandlesEnum.changeBuffExecuteNum]                 = ChangeBuffExecuteNum;                       // 修改buff执行次数
			handles1[(int)HandlesEnum.changePassiveActionTriggerSkillProb]  = ChangePassiveActionTriggerSkillProb;        // 修改被动效果触发技能概率
			handles3[(int)HandlesEnum.changeBuffParamCountValue]            = ChangeBuffParamCountValue;                  // 修改buff参数次数
			handles3[(int)HandlesEnum.addPoisonBuffIncrease]                = AddPoisonBuffIncrease;                      // 增加毒系buff增伤
			handles3[(int)HandlesEnum.probChangeCycleRadius]                = ProbChangeCycleRadius;                      // 概率修改几何圆半径
			handles1[(int)HandlesEnum.changeSkillCoolingTimePerMil]         = ChangeSkillCoolingTimePerMil;               // 修改技能冷却时间千分比
			handles1[(int)HandlesEnum.changeSkillCritDmgPermillage]         = ChangeSkillCritDmgPermillage;               // 修改技能爆伤千分比
			handles1[(int)HandlesEnum.changePassiveConditionTriggerNum]     = ChangePassiveConditionTriggerNum;           // 修改被动触发条件触发次数
			handles3[(int)HandlesEnum.setBuffParam]                         = SetBuffParam;                               // 设置buff参数
			handles1[(int)HandlesEnum.changeSkillCDPermillageNoCond]        = ChangeSkillCDPermillageNoCond;              // 技能无条件冷却时间千分比
			handles1[(int)HandlesEnum.changeBuffParamExtraValue]            = ChangeBuffParamExtraValue;                  // 修改buff参数两层额外数值
			handles3[(int)HandlesEnum.changePassiveActionVenomDevour]       = ChangePassiveActionVenomDevour;             //修改被动效果毒液吞噬
			handles1[(int)HandlesEnum.changeSkillTotalDmgFactorPermillage]  = ChangeSkillTotalDmgFactorPermillage;        //修改技能最终伤害系数千分比
			//最终伤害修改
			finalHandles1[4017] = ChangeFinalWarriorRepelEffect;
			// Final keys are raw config ids, and some share a handler: 4017 and 4044 both use
			// ChangeFinalWarriorRepelEffect, and 4020, 4059 and 4080 all use ChangeFinalSkillCD.
			// Because finalHandles1 is tried first, a key also placed in finalHandles2 would never
			// reach that entry.
			finalHandles1[4018] = ChangeFinalMageDmgRange;
			finalHandles1[4019] = ChangeFinalControlEffect;
			finalHandles1[4020] = ChangeFinalSkillCD;
			finalHandles1[4021] = ChangeFinalPerMilSkillCD;
			finalHandles1[4043] = ChangeFinalDmgRange;
			finalHandles1[4044] = ChangeFinalWarriorRepelEffect;
			finalHandles2[4055] = ChangeSkillDmgFactorNoCond;
			finalHandles2[4056] = ChangeDotDmg;
			finalHandles1[4059] = ChangeFinalSkillCD;
			finalHandles1[4080] = ChangeFinalSkillCD;
			finalHandles1[4081] = ChangeFinalPosionNeedIntervalTimePercent;
			finalHandles2[4085] = ChangePosionDmg;
			finalHandles2[4099] = ChangePosionFixDmg;
			finalHandles2[4090] = ChangeBoomDmgFactorNoCond;

			// Registered in finalHandles2 so it receives the target ids, although the handler only
			// reads the creator and value.
			finalHandles2[4101] = SupportAddBuffAppendBuffs;
		}

		public void SpecialRealize(object creator, int value, int[] targetIds, List<int> args)
		{
		}

		/// <summary>
		/// Dispatches one record to an ordinary handler. The tables are tried in the order
		/// handles1, handles2, handles3, and only the first hit runs. A way found in none of them
		/// has no effect and raises no error.
		/// </summary>
		public void DoSpecialAttributeAction(object creator, ScSpecAttr data)
		{
			if (handles1.TryGetValue(data.way, out var fun1))
			{
				// value goes through BattleUtils.DivideFloor with divisor 1, which gives the int
				// that the handlers take.
				fun1(creator, BattleUtils.DivideFloor(data.value, 1), data.target);
			}
			else if (handles2.TryGetValue(data.way, out var fun2))
			{
				fun2(creator, BattleUtils.DivideFloor(data.value, 1), data.target, data.args);
			}
			else if (handles3.TryGetValue(data.way, out var fun3))
			{
				// dicArgs may be null; most handles3 methods branch on args being non-null before
				// reading keys such as "目标类型".
				fun3(creator, BattleUtils.DivideFloor(data.value, 1), data.target, data?.dicArgs);
			}
		}

		#region 最终伤害

		/// <summary>
		/// Final-stage counterpart of DoSpecialAttributeAction. finalHandles1 is tried before
		/// finalHandles2, and at most one handler runs. Here value goes through IntMath.DivideFloor
		/// with divisor 1.
		/// </summary>
		public void DoFinalSpecialAttributeAction(object creator, ScSpecAttr data)
		{
			if (finalHandles1.TryGetValue(data.way, out var fun1))
			{
				fun1(creator, IntMath.DivideFloor(data.value, 1));
				return;
			}

			if (finalHandles2.TryGetValue(data.way, out var fun2))
			{
				fun2(creator, IntMath.DivideFloor(data.value, 1), data.target);
				return;
			}
		}

		/// <summary>
		/// Final change to a poison buff's value via ChangeFinalBuffValue. Creators that are not
		/// buffs, buffs with id 0 and buffs whose config is not poison are left alone.
		/// </summary>
		private void ChangePosionDmg(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;

			if (buffBase.buffId == 0)
				return;

			//毒buff,只有中毒才生效
			if (!buffBase.IsConfigPoison())
				return;

			// value is handed over unchanged; any scaling is up to ChangeFinalBuffValue.
			buffBase.ChangeFinalBuffValue(value);
		}

		/// <summary>
		/// Same gating as ChangePosionDmg, but value goes to the fixed part through
		/// ChangeFinalBuffFixValue.
		/// </summary>
		private void ChangePosionFixDmg(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;

			if (buffBase.buffId == 0)
				return;

			//毒buff,只有中毒才生效
			if (!buffBase.IsConfigPoison())
				return;

			buffBase.ChangeFinalBuffFixValue(value);
		}

		/// <summary>
		/// Uses the same gating as ChangePosionDmg but applies value twice on a poison buff.
		/// </summary>
		private void ChangeDotDmg(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;

			if (buffBase.buffId == 0)
				return;

			if (!buffBase.IsConfigPoison())
				return;

			//修改和增伤
			buffBase.ChangeFinalBuffValue(value);
			// value is applied to both the final buff value and the probability-damage value, so
			// the two parts move together.
			buffBase.ChangeFinalBuffProbDmgValue(value);
		}

		/// <summary>
		/// Only buffs whose config has a non-zero is_warrior flag get their final value changed;
		/// all other buffs are left alone.
		/// </summary>
		private void ChangeFinalWarriorRepelEffect(object creator, int value)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;

			if (buffBase.buffId == 0)
				return;

			//是否有震退效果
			if (buffBase.config.is_warrior == 0)
				return;

			buffBase.ChangeFinalBuffValue(value);
		}

		/// <summary>
		/// Changes the final damage-range percent of a range skill only when the bound hero's
		/// career is mage. bindEntity is cast directly to BattleHeroEntity, so a skill bound to any
		/// other entity type throws instead of returning.
		/// </summary>
		private void ChangeFinalMageDmgRange(object creator, int value)
		{
			var geometrySkillBase = creator as GeometrySkillBase;
			if (geometrySkillBase == null)
				return;

			if (geometrySkillBase.skillId == 0)
				return;

			//是百分比范围
			if (geometrySkillBase.GetBaseConfig().is_dmg_range == 0)
				return;

			//法师
			if (((BattleHeroEntity)geometrySkillBase.bindEntity).GetConfigData().career != (int)HeroEnum.Career.mage)
				return;

			geometrySkillBase.ChangeFinalDmgRangePercent(value);
		}

		/// <summary>
		/// Same as ChangeFinalMageDmgRange without the career check, so the range skill of any hero
		/// qualifies.
		/// </summary>
		private void ChangeFinalDmgRange(object creator, int value)
		{
			var geometrySkillBase = creator as GeometrySkillBase;
			if (geometrySkillBase == null)
				return;

			if (geometrySkillBase.skillId == 0)
				return;

			//是百分比范围
			if (geometrySkillBase.GetBaseConfig().is_dmg_range == 0)
				return;

			geometrySkillBase.ChangeFinalDmgRangePercent(value);
		}

		/// <summary>
		/// Changes the final lasting time of buffs flagged is_control in config; value goes
		/// unchanged to ChangeFinalLastingTime.
		/// </summary>
		private void ChangeFinalControlEffect(object creator, int value)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;

			if (buffBase.buffId == 0)
				return;

			//是控制buff
			if (buffBase.config.is_control == 0)
				return;

			buffBase.ChangeFinalLastingTime(value);
		}

		/// <summary>
		/// Scales a poison buff's pending interval by value percent.
		/// </summary>
		private void ChangeFinalPosionNeedIntervalTimePercent(object creator, int value)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;

			if (buffBase.buffId == 0)
				return;

			//毒中毒buff
			if (!buffBase.IsConfigPoison())
				return;

			// Example: a current interval of 1000 with value -20 gives 1000 + (1000 * -20 / 100) =
			// 800.
			buffBase.tempNeedIntervalTime = buffBase.GetTempNeedIntervalTime() + IntMath.DivideFloor(buffBase.GetTempNeedIntervalTime() * value, 100);
		}

		/// <summary>
		/// Percent cooldown change for skills whose base config is flagged is_cd_skill.
		/// </summary>
		private void ChangeFinalSkillCD(object creator, int value)
		{
			var geometrySkillBase = creator as GeometrySkillBase;
			if (geometrySkillBase == null) return;

			if (geometrySkillBase.skillId == 0)
				return;

			//是否是冷却技能
			if (geometrySkillBase.GetBaseConfig().is_cd_skill == 0)
				return;

			// The factor call gets value times 10, while ChangeFinalPerMilSkillCD passes value
			// unscaled, so a value of 15 percent arrives as 150. The attack-speed call carries the
			// percent in its third argument; the per-mille variant uses the fourth.
			geometrySkillBase.bindEntity.ChangeSkillCoolingTimeFactor(geometrySkillBase.skillId, value * 10);
			geometrySkillBase.bindEntity.ChangeSkillExtraAtkSpeed(geometrySkillBase.skillId, 0, value, 0);
		}

		/// <summary>
		/// Per-mille twin of ChangeFinalSkillCD. It only accepts a GeometryEntitySkill creator, so
		/// other GeometrySkillBase types are ignored.
		/// </summary>
		private void ChangeFinalPerMilSkillCD(object creator, int value)
		{
			var geometryEntitySkill = creator as GeometryEntitySkill;
			if (geometryEntitySkill == null) return;

			if (geometryEntitySkill.skillId == 0)
				return;

			//是否是冷却技能
			if (geometryEntitySkill.GetBaseConfig().is_cd_skill == 0)
				return;

			geometryEntitySkill.bindEntity.ChangeSkillCoolingTimeFactor(geometryEntitySkill.skillId, value);
			geometryEntitySkill.bindEntity.ChangeSkillExtraAtkSpeed(geometryEntitySkill.skillId, 0, 0, value);
		}


		/// <summary>
		/// Only buffs whose base config param contains the key "目标额外增伤" qualify.
		/// </summary>
		private void SupportAddBuffAppendBuffs(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;

			if (buffBase.buffId == 0)
				return;


			if (ConfigUtils.ExistsParam(buffBase.config.param,"目标额外增伤"))
			{
				// Creates a new buff on the same bound entity, with value passed as its "fixValue"
				// argument. The original buff is not modified.
				BuffBase.Create(1200118, buffBase.bindEntity, new Dictionary<string, object> { ["fixValue"] = value });
			}
		}

		//轰炸技能

		private void ChangeBoomDmgFactorNoCond(object creator, int value, int[] targetIds)
		{
			// A skill creator changes the total damage factor only when its base config has
			// is_boom 1. It then returns before the buff branch, so one creator never takes both
			// paths.
			if (creator is GeometryEntitySkill geometrySkillBase)
			{
				if (geometrySkillBase.skillId == 0)
					return;

				//判断是否是轰炸类技能
				if (geometrySkillBase.GetBaseConfig().is_boom == 1)
					geometrySkillBase.bindEntity.ChangeSkillTotalDmgFactor(geometrySkillBase.skillId, value);

				return;
			}

			if (creator is BuffBase buffBase)
			{
				if (buffBase.buffId == 0)
					return;

				//判断是否是轰炸类buff
				if (buffBase.config.is_boom == 1)
				{
					// The base is read from config.param, not the live configParam, so each call
					// recomputes from the configured value. Example: with a base of 200 and value
					// 150, "数值" becomes 200 + 200 * 150 / 1000 = 230, and a second call writes 230
					// again instead of compounding.
					int temp = ConfigUtils.GetParamInt(buffBase.config.param, "数值");

					ConfigUtils.SetParamInt(buffBase.configParam, "数值", temp + IntMath.DivideFloor(temp * value, 1000));
				}
			}
		}

		/// <summary>
		/// Adds to a range skill's extra damage factor an amount that BattleHelper.CalPctValue
		/// derives from the configured dmg_factor and value. Skills without is_dmg_range are
		/// skipped, and targetIds are not consulted.
		/// </summary>
		private void ChangeSkillDmgFactorNoCond(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null) return;

			if (casterSkillBase.skillId == 0)
				return;

			if (casterSkillBase.GetBaseConfig().is_dmg_range == 0)
				return;
			casterSkillBase.bindEntity.ChangeSkillExtraDmgFactor(casterSkillBase.skillId, BattleHelper.CalPctValue(casterSkillBase.GetConfig().dmg_factor, value));
		}

		#endregion


		#region 空Func

		/// <summary>
		/// Empty handler for specialRealize; it accepts the record and changes nothing.
		/// </summary>
		private void EmptyFunc(object creator, int value, int[] targetIds)
		{
		}

		#endregion


		#region 修改技能伤害系数

		/// <summary>
		/// Changes nothing. For a skill creator it only logs an error naming the skill id, so
		/// records using changeSkillDmgFactor leave damage as it was.
		/// </summary>
		private void ChangeSkillDmgFactor(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null) return;
			PrintUtils.LogErrorFormat("【修改技能伤害系数】已经废弃掉了[技能ID:{0}]", casterSkillBase.skillId);
		}

		#endregion

		#region 修改技能伤害系数千分比

		/// <summary>
		/// Adds value to the skill's total damage factor. The factor is held by the bound entity
		/// and keyed by skill id, not stored on the skill object.
		/// </summary>
		private void ChangeSkillTotalDmgFactorPermillage(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null) return;

			if (!CheckTarget(targetIds, casterSkillBase.skillId))
				return;

			casterSkillBase.bindEntity.ChangeSkillTotalDmgFactor(casterSkillBase.skillId, value);
		}

		/// <summary>
		/// Like ChangeSkillTotalDmgFactorPermillage, but it feeds the extra damage factor instead
		/// of the total one.
		/// </summary>
		private void ChangeSkillDmgFactorPermillage(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null) return;

			if (!CheckTarget(targetIds, casterSkillBase.skillId))
				return;

			casterSkillBase.bindEntity.ChangeSkillExtraDmgFactor(casterSkillBase.skillId, value);
		}

		#endregion

		#region 修改技能爆伤千分比

		/// <summary>
		/// Adds value to the skill's crit-damage factor on the bound entity, gated only by
		/// CheckTarget.
		/// </summary>
		private void ChangeSkillCritDmgPermillage(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null) return;

			if (!CheckTarget(targetIds, casterSkillBase.skillId))
				return;

			casterSkillBase.bindEntity.ChangeSkillCritDmgFactor(casterSkillBase.skillId, value);
		}

		#endregion

		#region 无条件修改技能冷却时间百分比

		/// <summary>
		/// Percent cooldown change that ignores targetIds: any skill with a non-zero id and the
		/// is_cd_skill flag qualifies.
		/// </summary>
		private void ChangeSkillCDPercentNoCond(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null) return;

			if (casterSkillBase.skillId == 0)
				return;

			if (casterSkillBase.GetBaseConfig().is_cd_skill == 0)
				return;

			// Same scaling as ChangeFinalSkillCD: value times 10 for the factor, and the raw value
			// in the third attack-speed argument.
			casterSkillBase.bindEntity.ChangeSkillCoolingTimeFactor(casterSkillBase.skillId, value * 10);
			casterSkillBase.bindEntity.ChangeSkillExtraAtkSpeed(casterSkillBase.skillId, 0, value, 0);
		}

		/// <summary>
		/// Per-mille form of ChangeSkillCDPercentNoCond. value goes unscaled to the factor and into
		/// the fourth attack-speed argument.
		/// </summary>
		private void ChangeSkillCDPermillageNoCond(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null) return;

			if (casterSkillBase.skillId == 0)
				return;

			if (casterSkillBase.GetBaseConfig().is_cd_skill == 0)
				return;

			casterSkillBase.bindEntity.ChangeSkillCoolingTimeFactor(casterSkillBase.skillId, value);
			casterSkillBase.bindEntity.ChangeSkillExtraAtkSpeed(casterSkillBase.skillId, 0, 0, value);
		}

		#endregion


		#region 修改技能冷却时间

		/// <summary>
		/// Adds value directly to the current cooling time and stores the sum as the temporary
		/// cooling time. Example: 5000 with value -500 gives 4500.
		/// </summary>
		private void ChangeSkillCoolingTime(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null) return;

			if (!CheckTarget(targetIds, casterSkillBase.skillId))
				return;
			if (casterSkillBase.skillId == 0)
				return;

			if (casterSkillBase.GetBaseConfig().is_cd_skill == 0)
				return;


			// A cooling time of zero or less is left as it is, so a skill without a cooldown never
			// gains one from this handler.
			int temp = casterSkillBase.GetCoolingTime();
			if (temp > 0) casterSkillBase.SetTempCoolingTime(temp + value);
		}

		/// <summary>
		/// Target-checked version of the percent cooldown change, with the same times-10 scaling.
		/// </summary>
		private void ChangeSkillCoolingTimePercent(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null) return;

			if (!CheckTarget(targetIds, casterSkillBase.skillId))
				return;

			if (casterSkillBase.skillId == 0)
				return;

			if (casterSkillBase.GetBaseConfig().is_cd_skill == 0)
				return;

			casterSkillBase.bindEntity.ChangeSkillCoolingTimeFactor(casterSkillBase.skillId, value * 10);
			casterSkillBase.bindEntity.ChangeSkillExtraAtkSpeed(casterSkillBase.skillId, 0, value, 0);
		}

		/// <summary>
		/// Per-mille cooldown change. Skill 40506 is accepted even when its base config has
		/// is_cd_skill 0; every other skill needs the flag.
		/// </summary>
		private void ChangeSkillCoolingTimePerMil(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null) return;

			if (!CheckTarget(targetIds, casterSkillBase.skillId))
				return;

			if (casterSkillBase.skillId == 0)
				return;

			//赤瞳作为特例
			if (casterSkillBase.GetBaseConfig().is_cd_skill == 0 && casterSkillBase.skillId != 40506)
				return;

			casterSkillBase.bindEntity.ChangeSkillCoolingTimeFactor(casterSkillBase.skillId, value);
			casterSkillBase.bindEntity.ChangeSkillExtraAtkSpeed(casterSkillBase.skillId, 0, 0, value);
		}

		#endregion


		#region 增加技能持续被动

		/// <summary>
		/// Attaches the passive whose id is value to the skill as a lasting passive, wrapping the
		/// single id in a new list.
		/// </summary>
		private void AddSkillLastingPassive(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null) return;

			if (!CheckTarget(targetIds, casterSkillBase.skillId))
				return;

			casterSkillBase.AddLastingPassivesByIds(new List<int> { value });
		}

		/// <summary>
		/// Same as AddSkillLastingPassive, but value is registered as a trigger passive.
		/// </summary>
		private void AddSkillTriggerPassive(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null) return;

			if (!CheckTarget(targetIds, casterSkillBase.skillId))
				return;

			casterSkillBase.AddTriggerPassivesByIds(new List<int> { value });
		}


		#endregion

		#region 修改技能目标数量

		/// <summary>
		/// Reads the target count through GetTargetNum(false), adds value, and stores the sum as a
		/// temporary target number.
		/// </summary>
		private void ChangeSkillTargetNun(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null)
				return;

			if (!CheckTarget(targetIds, casterSkillBase.skillId))
				return;

			casterSkillBase.SetTempTargetNum(casterSkillBase.GetTargetNum(false) + value);
		}

		#endregion

		#region 设置技能必暴击

		/// <summary>
		/// Any positive value turns guaranteed crit on for the skill; zero or a negative value
		/// turns it off.
		/// </summary>
		private void SetSkillCertainCrit(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null)
				return;

			if (!CheckTarget(targetIds, casterSkillBase.skillId))
				return;

			if (value > 0)
				casterSkillBase.bindEntity.SetSkillCertainCrit(casterSkillBase.skillId, true);
			else
				casterSkillBase.bindEntity.SetSkillCertainCrit(casterSkillBase.skillId, false);
		}

		#endregion

		#region 修改技能前置条件概率

		/// <summary>
		/// Adds value to "概率" on each precondition whose "条件" is "概率"; other preconditions are
		/// untouched.
		/// </summary>
		private void ChangeSkillPreConditionProbability(object creator, int value, int[] targetIds)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null)
				return;

			if (!CheckTarget(targetIds, casterSkillBase.skillId))
				return;

			foreach (var t in casterSkillBase.preConds)
				if (ConfigUtils.TryGetString(t, "条件") == "概率")
					t["概率"].SetInt(t["概率"].GetInt() + value);
		}

		/// <summary>
		/// Only the bound hero's main skill qualifies, and targetIds are not consulted. args "概率"
		/// is a percent chance, and a missing or zero chance skips the handler entirely.
		/// </summary>
		public void ProbChangeCycleRadius(object creator, int value, int[] targetIds, Dictionary<string, object> args)
		{
			var casterSkillBase = creator as GeometrySkillBase;
			if (casterSkillBase == null) return;

			int p = ConfigUtils.GetParamInt(args, "概率", 0);
			if (casterSkillBase.skillId == 0 || p == 0)
				return;
			// bindEntity is cast directly to BattleHeroEntity, so the skill must be bound to a
			// hero entity.
			if (((BattleHeroEntity)casterSkillBase.bindEntity).GetConfigData().main_skillId != casterSkillBase.skillId)
				return;
			int tempValue = 0;
			if (BattleHelper.ProbPctValue(p))
				tempValue = value;
			// ChangeCycleRadius is called on every pass that gets this far: with value on a
			// successful roll and with 0 on a failed one.
			casterSkillBase.ChangeCycleRadius(tempValue);
		}

		#endregion


		#region 修改被动前置条件概率

		/// <summary>
		/// Walks the passive's precondition list. Conditions of kind "概率" always gain value, while
		/// conditions of kind "点燃" gain value on "点燃概率" only when dicArgs was supplied.
		/// </summary>
		public void ChangePassivePreConditionProbability(object creator, int value, int[] targetIds, Dictionary<string, object> args)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			foreach (var t in passive.preConds.list)
			{
				if (args != null && ConfigUtils.GetParamString(t, "条件") == "点燃")
					t["点燃概率"].SetInt(t["点燃概率"].GetInt() + value);

				if (ConfigUtils.GetParamString(t, "条件") == "概率")
					t["概率"].SetInt(t["概率"].GetInt() + value);
			}
		}

		#endregion

		#region 被动效果增加添加buff

		/// <summary>
		/// Appends a new action that adds buff value. The action is a fresh dictionary, so it
		/// shares no state with the existing actions.
		/// </summary>
		private void AddPassiveActionsAddBuff(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			var dataDic = new Dictionary<string, DynamicValueInfo>();
			ConfigUtils.SetParamString(dataDic, "效果", "添加Buff");
			ConfigUtils.SetParamInt(dataDic, "BuffID", value);

			passive.actions.Add(dataDic);
		}

		/// <summary>
		/// Appends a new action that removes buff value, built the same way as in
		/// AddPassiveActionsAddBuff.
		/// </summary>
		private void AddPassiveActionsRemoveBuff(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			var dataDic = new Dictionary<string, DynamicValueInfo>();
			ConfigUtils.SetParamString(dataDic, "效果", "移除Buff");
			ConfigUtils.SetParamInt(dataDic, "BuffID", value);

			passive.actions.Add(dataDic);
		}

		/// <summary>
		/// Appends a new trigger-skill action for skill value at level 1;
		/// ChangePassiveActionTriggerSkillLevel can change that level afterwards.
		/// </summary>
		private void AddPassiveActionsAddTriggerSkill(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			var dataDic = new Dictionary<string, DynamicValueInfo>();
			ConfigUtils.SetParamString(dataDic, "效果", "触发技能");
			ConfigUtils.SetParamInt(dataDic, "技能ID", value);
			ConfigUtils.SetParamInt(dataDic, "技能等级", 1);

			passive.actions.Add(dataDic);
		}

		// 被动效果添加几次添加buff
		private void AddPassiveActionsMultiple(object creator, int value, int[] targetIds)
		{
			// Repeats the passive's action list value more times. Example: with actions [A, B] and
			// value 2, the list becomes A, B, A', B', A', B'.
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			// The list is cloned once before the loop, so every round appends the same cloned
			// dictionaries, and a value of zero or less appends nothing. Handlers that later
			// rewrite actions by "效果", such as ChangePassiveActionAddBuffId, also edit these
			// copies.
			var dic = CloneUtils.DeepCloneManual(passive.actions);
			for (int i = 1; i <= value; ++i)
				foreach (var dataDic in dic)
					passive.actions.Add(dataDic);
		}

		#endregion


		#region 修改被动效果添加ID

		/// <summary>
		/// Overwrites "BuffID" on each add-buff action of the passive, including any appended by
		/// earlier handlers.
		/// </summary>
		private void ChangePassiveActionAddBuffId(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			foreach (var dataDic in passive.actions)
			{
				if (ConfigUtils.GetParamString(dataDic, "效果") == "添加Buff")
					ConfigUtils.SetParamInt(dataDic, "BuffID", value);
			}
		}

		#endregion


		#region 修改被动效果触发技能ID

		/// <summary>
		/// Overwrites "技能ID" on each trigger-skill action of the passive.
		/// </summary>
		private void ChangePassiveActionTriggerSkillId(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			foreach (var dataDic in passive.actions)
			{
				if (ConfigUtils.GetParamString(dataDic, "效果") == "触发技能")
					ConfigUtils.SetParamInt(dataDic, "技能ID", value);
			}
		}

		/// <summary>
		/// Sets "技能等级" to value on each trigger-skill action, replacing the level rather than
		/// adding to it.
		/// </summary>
		private void ChangePassiveActionTriggerSkillLevel(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			foreach (var dataDic in passive.actions)
			{
				if (ConfigUtils.GetParamString(dataDic, "效果") == "触发技能")
					ConfigUtils.SetParamInt(dataDic, "技能等级", value);
			}
		}

		/// <summary>
		/// Sets "概率" to value on each trigger-skill action.
		/// </summary>
		private void ChangePassiveActionTriggerSkillProb(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			foreach (var dataDic in passive.actions)
			{
				if (ConfigUtils.GetParamString(dataDic, "效果") == "触发技能")
					ConfigUtils.SetParamInt(dataDic, "概率", value);
			}
		}

		#endregion

		#region 设置被动触发条件次数

		/// <summary>
		/// Set form of ChangePassiveConditionNum: value replaces the count instead of being added
		/// to it.
		/// </summary>
		private void SetPassiveConditionNum(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			// Set and change also move condition.needNum, but only for the loop-count and
			// skill-finish conditions; here in the set handler needNum is set to value.
			if (ConfigUtils.ExistsParam(passive.condParam, "次数"))
				passive.condParam["次数"].SetInt(value);

			string ret = ConfigUtils.GetParamString(passive.condParam, "条件");
			if (ret == "行为树循环次数" || ret == "技能完成次数")
			{
				if (passive.condition != null)
				{
					passive.condition.needNum = value;
				}
			}
		}

		#endregion

		#region 修改被动触发条件次数

		private void ChangePassiveConditionNum(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			// The parameter is only updated when it already exists; a passive without a "次数" key
			// gains none.
			if (ConfigUtils.ExistsParam(passive.condParam, "次数"))
				passive.condParam["次数"].SetInt(passive.condParam["次数"].GetInt() + value);

			// needNum on the live condition object moves only for these two condition kinds; for
			// other kinds only the parameter changes.
			string ret = ConfigUtils.GetParamString(passive.condParam, "条件");
			if (ret == "行为树循环次数" || ret == "技能完成次数")
			{
				if (passive.condition != null)
				{
					passive.condition.needNum = passive.condition.needNum + value;
				}
			}
		}

		/// <summary>
		/// Adds value to the condition's "触发次数" parameter when it is present. The condition object
		/// is then reset whether or not the parameter existed.
		/// </summary>
		private void ChangePassiveConditionTriggerNum(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			if (ConfigUtils.ExistsParam(passive.condParam, "触发次数"))
				passive.condParam["触发次数"].SetInt(passive.condParam["触发次数"].GetInt() + value);
			if (passive.condition != null)
			{
				passive.condition.Reset();
			}
		}

		/// <summary>
		/// Adds value to the condition's "时间" parameter; passives without that parameter are
		/// unchanged.
		/// </summary>
		private void ChangePassiveConditionTime(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			if (ConfigUtils.ExistsParam(passive.condParam, "时间"))
				passive.condParam["时间"].SetInt(passive.condParam["时间"].GetInt() + value);
		}

		#endregion

		#region 设置被动连发概率

		/// <summary>
		/// Passes value to SetRepeatProp on the target passive.
		/// </summary>
		private void SetPassiveRepeatProp(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			passive.SetRepeatProp(value);
		}

		private void PropRepeatPassive(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			passive.SetRepeatProp(value);
		}

		#endregion


		#region 修改被动效果毒液吞噬

		/// <summary>
		/// Adds value to "数值" on each venom-devour action. Unless dicArgs holds the key "合作不统计",
		/// the new total is reported to battleDataProxy under the passive's group index.
		/// </summary>
		public void ChangePassiveActionVenomDevour(object creator, int value, int[] targetIds, Dictionary<string, object> args)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			foreach (var dataDic in passive.actions)
			{
				if (ConfigUtils.GetParamString(dataDic, "效果") == "毒液吞噬")
				{
					int tempValue = ConfigUtils.GetParamInt(dataDic, "数值", 0);
					ConfigUtils.SetParamInt(dataDic, "数值", tempValue + value);

					// Only the presence of the key is checked; the value stored under "合作不统计" is
					// never read.
					if (args == null || !args.ContainsKey("合作不统计"))
					{
						battleDataProxy.SetCopVenomMax(passive.bindEntity.entityData.groupIndex, ConfigUtils.GetParamInt(dataDic, "数值"));
					}
				}
			}
		}

		#endregion


		#region 改变被动执行次数上线

		/// <summary>
		/// Adds value to the passive's maximum execution count; a negative value lowers it.
		/// </summary>
		private void ChangePassiveExecuteNum(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			passive.maxExecuteNum = passive.maxExecuteNum + value;
		}

		#endregion


		#region 设置被动连发次数

		/// <summary>
		/// Passes value to SetRepeatNum on the target passive.
		/// </summary>
		private void SetPassiveRepeatNum(object creator, int value, int[] targetIds)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;

			passive.SetRepeatNum(value);
		}

		#endregion

		#region 设置被动几何格子范围

		/// <summary>
		/// Widens a passive's grid range by appending each id in args to the list of a Fixed range.
		/// </summary>
		private void ChangePassiveGridRange(object creator, int value, int[] targetIds, List<int> args)
		{
			var passive = creator as Passive;
			if (passive == null)
				return;

			if (!CheckTarget(targetIds, passive.passiveId))
				return;
			if (passive.range.type == RangeDefine.RangeType.Fixed)
			{
				foreach (var t in args)
				{
					passive.range.range.GetArrayInt().Add(t);
				}
			}

			// rangeStep advances on every call that passes the target check, even when the range
			// is not Fixed and nothing was appended.
			passive.rangeStep += 1;
		}

		#endregion


		#region 修改buff持续时间

		/// <summary>
		/// Adds a flat value to the buff's lasting time.
		/// </summary>
		private void ChangeBuffLastingTime(object creator, int value, int[] targetIds,Dictionary<string, object> args)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			
			// With "目标类型" set to "控制Buff", the target list is bypassed and any buff whose spec
			// type is in DicControlBuffSpecType qualifies; otherwise CheckTarget decides.
			if (args != null && ConfigUtils.GetParamString(args,"目标类型") =="控制Buff")
			{
				var spectype = (BuffDefine.SpecType)buffBase.config.spec_type;
				if(!BuffDefine.DicControlBuffSpecType.Contains(spectype)) return;
			}	
			else if (!CheckTarget(targetIds, buffBase.buffId)) 
				return;
			
			//持续时间调整单独用到这种处理情况
			if (args != null && ConfigUtils.GetParamString(args,"目标类型") =="数值概率")
			{
				// With "目标类型" set to "数值概率", the record's value is discarded and replaced by the
				// id of an entry drawn by weight from "权重".
				value = BattleHelper.RandByWeight(((DynamicValueInfo)args["权重"]).ToListWeight()).id;
			}

			int tempLastTime = buffBase.lastTime;
			buffBase.realLastTime = tempLastTime + value;
			// A result of zero or below is stored as -1. Example: lastTime 2000 with value -3000
			// gives -1.
			if (buffBase.realLastTime <= 0) buffBase.realLastTime = -1;
			buffBase.lastTime = buffBase.realLastTime;
		}

		/// <summary>
		/// Percent change to a buff's lasting time. The targets are chosen by dicArgs "目标类型": a
		/// spec-type filter, a chance-gated control filter, or CheckTarget when no type is given.
		/// </summary>
		private void ChangeBuffLastingTimePercent(object creator, int value, int[] targetIds,Dictionary<string, object> args)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;

			if (args != null && ConfigUtils.GetParamString(args,"目标类型") =="控制Buff")
			{
				// When "延长概率" is present, it is a per-mille roll made before the spec-type check,
				// and a failed roll leaves the buff unchanged.
				if (ConfigUtils.ExistsParam(args, "延长概率"))
				{
					if (!BattleHelper.ProbPerMilValue(ConfigUtils.GetParamInt(args, "延长概率", 0)))
					{
						return;
					}
				}
				var spectype = (BuffDefine.SpecType)buffBase.config.spec_type;
				if(!BuffDefine.DicControlBuffSpecType.Contains(spectype)) return;
			}	
			else if (args != null && ConfigUtils.GetParamString(args,"目标类型") =="减速冰冻")
			{
				var spectype = (BuffDefine.SpecType)buffBase.config.spec_type;
				if(spectype != BuffDefine.SpecType.slowDown && spectype != BuffDefine.SpecType.frozen) return;
			}		
			else if (args != null && ConfigUtils.GetParamString(args,"目标类型") =="减速")
			{
				if (buffBase.config.spec_type !=(int)BuffDefine.SpecType.slowDown) return;
			}
			else if (args != null && ConfigUtils.GetParamString(args,"目标类型") =="眩晕")
			{
				if (buffBase.config.spec_type !=(int)BuffDefine.SpecType.dizziness) return;
			}
			else if (args != null && ConfigUtils.GetParamString(args,"目标类型") =="冰冻")
			{
				if (buffBase.config.spec_type !=(int)BuffDefine.SpecType.frozen) return;
			}
			else if (args != null && ConfigUtils.GetParamString(args,"目标类型") =="控制普攻")
			{
				if (ConfigUtils.ExistsParam(args, "延长概率"))
				{
					if (!BattleHelper.ProbPerMilValue(ConfigUtils.GetParamInt(args, "延长概率", 0)))
					{
						return;
					}
				}
				// A control buff still fails here when its "addBuffSkillId" param matches a skill
				// in dicControllerHeroBigSkillId. The entry keyed 30034 is skipped, so buffs from
				// that skill keep the bonus.
				var spectype = (BuffDefine.SpecType)buffBase.config.spec_type;
				var ret = BuffDefine.DicControlBuffSpecType.Contains(spectype);
				//收藏家控制时间不_受技能加成影响
				foreach (var item in BattleDefine.dicControllerHeroBigSkillId)
				{
					if(item.Key == 30034) continue;
					if (buffBase.param != null && ConfigUtils.ExistsParam(buffBase.param, "addBuffSkillId") && item.Value == ConfigUtils.GetParamInt(buffBase.param, "addBuffSkillId",0))
					{
						ret = false;
						break;
					}
				}
				if(!ret) return;
			}	
			else if (!CheckTarget(targetIds, buffBase.buffId)) 
				return;

			// With "怪物类型" set to "非精英BOSS", buffs bound to a boss or an elite are excluded even
			// after passing the target filter.
			if (args != null && ConfigUtils.GetParamString(args, "怪物类型") == "非精英BOSS")
				if (FindEntityUtils.IsBossOrElite(buffBase.bindEntity))
					return;

			int tempLastTime = buffBase.lastTime;
			// Example: lastTime 3000 with value 20 gives 3000 + 600 = 3600. Value -100 gives 0,
			// which the next line turns into -1.
			buffBase.realLastTime = tempLastTime + IntMath.DivideFloor(tempLastTime * value, 100);
			if (buffBase.realLastTime <= 0) buffBase.realLastTime = -1;
			buffBase.lastTime = buffBase.realLastTime;
		}

		#endregion

		#region 修改buff生效间隔时间

		/// <summary>
		/// Overwrites the temporary interval with value; no base is read.
		/// </summary>
		private void SetBuffNeedIntervalTime(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			buffBase.tempNeedIntervalTime = value;
		}

		/// <summary>
		/// Adds value to the buff's next interval; buffs with intervalNum 0 are skipped.
		/// </summary>
		private void ChangeBuffNeedIntervalTime(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			//虚弱特殊处理
			//如果进来不是buff配表的生效间隔时间 
			//修改的是带生效间隔的buff 
			//取出是最近生效的buff executeNum不起作用  但是executeNum 是带入的。 为 executeNum = 1;表示
			//开始进来的间隔时间
			if (buffBase.intervalNum > 0)
			{
				// With no temporary interval yet and intervalNum above 1, the base is the
				// configured entry at intervalNum - 1; otherwise GetTempNeedIntervalTime supplies
				// it. Example: exec_interval_time [1000, 800, 600], intervalNum 3 and value -100
				// give 500.
				if (buffBase.tempNeedIntervalTime == 0 && buffBase.intervalNum != 1)
				{
					int temp = buffBase.config.exec_interval_time[buffBase.intervalNum - 1];
					buffBase.tempNeedIntervalTime = temp + value;
				}
				else
				{
					buffBase.tempNeedIntervalTime = buffBase.GetTempNeedIntervalTime() + value;
				}
			}
		}

		private void ChangeBuffNeedIntervalTimePercent(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			//虚弱特殊处理
			//如果进来不是buff配表的生效间隔时间 
			//修改的是带生效间隔的buff 
			//取出是最近生效的buff executeNum不起作用  但是executeNum 是带入的。 为 executeNum = 1;表示
			//开始进来的间隔时间
			if (buffBase.intervalNum > 0)
			{
				if (buffBase.tempNeedIntervalTime == 0 && buffBase.intervalNum != 1)
				{
					int temp = buffBase.config.exec_interval_time[buffBase.intervalNum - 1];
					// Percent form of the same rule. Example: a base of 800 with value 25 gives
					// 800 + 200 = 1000.
					buffBase.tempNeedIntervalTime = temp + IntMath.DivideFloor(temp * value, 100);
				}
				else
				{
					buffBase.tempNeedIntervalTime = buffBase.GetTempNeedIntervalTime() + IntMath.DivideFloor(buffBase.GetTempNeedIntervalTime() * value, 100);
				}
			}
		}

		#endregion


		#region 修改buff参数值

		/// <summary>
		/// Adds value to the buff's "次数" parameter when the dicArgs "条件" allows it; with no
		/// condition the value is always added.
		/// </summary>
		private void ChangeBuffParamCountValue(object creator, int value, int[] targetIds, Dictionary<string, object> args)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			//以下满足才会叠加
			bool cond = true;

			//这个次数必须得是施放次数，不能是被动次数！！！！
			//需要判断buff 释放者是否为友军
			if (args != null && ConfigUtils.GetParamString(args, "条件") == "友军")
			{
				// For "友军", the caster found through the buff's "entityId" param must be in the
				// same group as the bound entity. An unknown caster blocks the change.
				cond = false;
				int entityId = ConfigUtils.GetParamInt(buffBase.param, "entityId");
				var entity = this.battleEntityProxy.GetEntity(entityId);
				if (entity != null)
					cond = entity.entityData.groupIndex == buffBase.bindEntity.entityData.groupIndex;
			}
			else if (args != null && ConfigUtils.GetParamString(args, "条件") == "最高星")
			{
				//合作怪物成长上限
				int max = buffBase.bindEntity.entityData.step;


				//来自我方的上场英雄最高星级
				var heroList = FindEntityPool.Get();
				// For "最高星", the bound entity's step must be at least every hero step in group 1
				// and then in group 2. One hero with a higher step blocks the change, and group 2
				// is scanned only if group 1 passed.
				this.battleEntityProxy.GetHeroListByGroupIndex(1, heroList, 0, false);
				foreach (var heroPack in heroList)
				{
					if (max < heroPack.entityData.step)
					{
						cond = false;
						break;
					}
				}

				//合作英雄成长上限
				if (cond)
				{
					// The pooled list is cleared before reuse, so group 2's heroes are not mixed
					// with group 1's.
					heroList.Clear();
					this.battleEntityProxy.GetHeroListByGroupIndex(2, heroList, 0, false);
					foreach (var heroPack in heroList)
					{
						if (max < heroPack.entityData.step)
						{
							cond = false;
							break;
						}
					}
				}

				// The list came from FindEntityPool and is returned to it here on every path
				// through this branch.
				FindEntityPool.Release(heroList);
			}


			// configParam must already hold "次数", since the indexer is used without an existence
			// check.
			if (cond)
				buffBase.configParam["次数"].SetInt(buffBase.configParam["次数"].GetInt() + value);
		}

		/// <summary>
		/// Adds value to the "两层额外数值" parameter, which must already exist in configParam.
		/// </summary>
		public void ChangeBuffParamExtraValue(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			buffBase.configParam["两层额外数值"].SetInt(buffBase.configParam["两层额外数值"].GetInt() + value);
		}

		/// <summary>
		/// Adds value to the buff's live "数值", which must already exist in configParam.
		/// </summary>
		public void ChangeBuffParamValue(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			buffBase.configParam["数值"].SetInt(buffBase.configParam["数值"].GetInt() + value);
		}

		/// <summary>
		/// Percent change to "数值", with optional type filters taken from dicArgs "目标类型"; when none
		/// applies, CheckTarget decides.
		/// </summary>
		private void ChangeBuffParamValuePercent(object creator, int value, int[] targetIds, Dictionary<string, object> args)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (args != null && ConfigUtils.GetParamString(args, "目标类型") == "减速")
			{
				if (buffBase.config.spec_type != (int)BuffDefine.SpecType.slowDown) return;
			}
			else if (args != null && ConfigUtils.GetParamString(args, "目标类型") == "眩晕")
			{
				if (buffBase.config.spec_type != (int)BuffDefine.SpecType.dizziness) return;
			}
			else if (args != null && ConfigUtils.GetParamString(args, "目标类型") == "冰冻")
			{
				if (buffBase.config.spec_type != (int)BuffDefine.SpecType.frozen) return;
			}
			else if (args != null && ConfigUtils.GetParamString(args, "目标类型") == "击飞击退")
			{
				var dmgType = (BattleDefine.HitDmgType)buffBase.config.dmg_type;
				if (dmgType != BattleDefine.HitDmgType.knockback && dmgType != BattleDefine.HitDmgType.knockup) return;
			}
			else if (args != null && ConfigUtils.GetParamString(args, "目标类型") == "中毒燃烧")
			{
				int spectype = buffBase.config.spec_type;
				if (spectype != (int)BuffDefine.SpecType.poison && spectype != (int)BuffDefine.SpecType.firing) return;
			}
			else if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			// The percent is taken of the configured base, not the live value, so repeated calls
			// add the same step. Example: base 400 with value 25 raises 400 to 500, then to 600.
			int tempValue = ConfigUtils.GetParamInt(buffBase.config.param, "数值", 0);
			//4050002 作为特例
			if (buffBase.config.id == 4050002)
			{
				// For buff config 4050002 the live value is the base, so repeated calls compound:
				// 400 becomes 500, then 625.
				tempValue = ConfigUtils.GetParamInt(buffBase.configParam, "数值", 0);
			}

			// A zero base leaves the buff unchanged.
			if (tempValue == 0)
				return;
			buffBase.configParam["数值"].SetInt(ConfigUtils.GetParamInt(buffBase.configParam, "数值", 0) + IntMath.DivideFloor(tempValue * value, 100));
		}

		#endregion

		#region 修改buff参数概率

		/// <summary>
		/// Adds value to "概率" only when that parameter already exists.
		/// </summary>
		private void ChangeBuffParamProb(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			if (ConfigUtils.ExistsParam(buffBase.configParam, "概率"))
			{
				int temp = ConfigUtils.GetParamInt(buffBase.configParam, "概率", 0);
				buffBase.configParam["概率"].SetInt(temp + value);
			}
		}

		/// <summary>
		/// Copies each dicArgs entry into configParam. args must be non-null, because the foreach
		/// dereferences it.
		/// </summary>
		private void SetBuffParam(object creator, int value, int[] targetIds, Dictionary<string, object> args)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			

			foreach (var item in args)
			{
				var argKey = item.Key;
				var argValue = item.Value;
				// An existing key keeps its DynamicValueInfo instance and only its value changes.
				// A new key gets a wrapper: a DynamicValueInfo argument is stored as it is,
				// "数值千分比条件" is wrapped through SetListListDictionary, and anything else is built
				// from its runtime type.
				if(buffBase.configParam.ContainsKey(argKey))
					buffBase.configParam[argKey].SetValue(argValue);
				else
				{
					var type = argValue.GetType();
					if (argValue is DynamicValueInfo)
						buffBase.configParam[argKey] = (DynamicValueInfo)argValue;
					else if (argKey == ("数值千分比条件"))
					{
						var p = new DynamicValueInfo();
						p.SetListListDictionary(argValue);
						buffBase.configParam[argKey] = p;
					}
					else
						buffBase.configParam[argKey] = DynamicValueInfo.BuildFromType(argKey, type, argValue);
				}
			}
		}

		#endregion

		#region 设置buff参数特效ID

		/// <summary>
		/// Overwrites "特效ID"; the key must already exist in configParam.
		/// </summary>
		private void SetBuffParamEffectID(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			buffBase.configParam["特效ID"].SetInt(value);
		}

		#endregion

		#region 设置buff参数音效ID

		/// <summary>
		/// Overwrites "音效ID"; the key must already exist in configParam.
		/// </summary>
		private void SetBuffParamSoundID(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			buffBase.configParam["音效ID"].SetInt(value);
		}

		#endregion

		#region buff参数增加buffID

		/// <summary>
		/// Appends value to the "BUFFID" list, or creates a one-element list when the parameter is
		/// missing. An id already in the list is appended again.
		/// </summary>
		private void ChangeBuffParamAddBuffId(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			var t = ConfigUtils.GetParamIntArray(buffBase.configParam, "BUFFID");
			if (t != null)
			{
				t.Add(value);
			}
			else
			{
				t = new List<int> { value };
				buffBase.configParam["BUFFID"] = new DynamicValueInfo(t);
			}
		}

		#endregion

		#region 修改buff最大叠加次数

		/// <summary>
		/// Raises the buff's maximum stack count by value.
		/// </summary>
		private void ChangeBuffMaxOverlayNum(object creator, int value, int[] targetIds, Dictionary<string, object> args)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;



			// With "目标类型" set to "中毒", any poison buff qualifies regardless of targetIds.
			if (args != null && ConfigUtils.GetParamString(args, "目标类型") == "中毒")
			{
				if (!buffBase.IsConfigPoison())
					return;
			}
			else if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			buffBase.maxOverlayNum = buffBase.maxOverlayNum + value;
		}

		#endregion

		#region 设置buff几何范围

		/// <summary>
		/// Passes value to SetGeometryRange on the target buff.
		/// </summary>
		private void SetBuffGeometryRange(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;
			buffBase.SetGeometryRange(value);
		}

		#endregion


		#region 设置buff特效ID

		/// <summary>
		/// Writes the buff's effectId field directly, whereas SetBuffParamEffectID writes
		/// configParam.
		/// </summary>
		private void SetBuffEffectId(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;
			buffBase.effectId = value;
		}

		#endregion

		#region 概率修改buff参数数值

		/// <summary>
		/// args[0] is a percent chance; the assert reports a missing entry together with the buff
		/// id.
		/// </summary>
		private void ProbChangeBuffParamValue(object creator, int value, int[] targetIds, List<int> args)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;
			AssertExUtils.IsTrue(args.Count > 0, "概率修改buff参数数值没配概率[buffId.{0}]", buffBase.buffId);
			// Succeeds when the roll from BattleHelper.Random(1, 100) is at or below args[0], so
			// args[0] = 30 passes on rolls 1 to 30. On success, value is added to "数值".
			if (BattleHelper.Random(1, 100) <= args[0]) buffBase.configParam["数值"].SetInt(buffBase.configParam["数值"].GetInt() + value);
		}

		#endregion

		#region 修改buff参数吸收伤害数值

		/// <summary>
		/// Adds value to "数值" inside the nested "吸收上限" dictionary of configParam.
		/// </summary>
		private void ChangeBuffParamAbsorbDamageValue(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null) return;
			if (!CheckTarget(targetIds, buffBase.buffId)) return;
			var absorb = ConfigUtils.GetParamDictionary(buffBase.configParam, "吸收上限");
			absorb["数值"] = ConfigUtils.GetParamInt(absorb, "数值") + value;
		}

		#endregion

		#region 修改buff执行次数

		/// <summary>
		/// Raises the buff's maximum execution count by value.
		/// </summary>
		private void ChangeBuffExecuteNum(object creator, int value, int[] targetIds, List<int> args)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null) return;
			if (!CheckTarget(targetIds, buffBase.buffId)) return;

			// 行为树几率
			var bProb = true;
			// args[0], when present, is a chance rolled by CalcPercent; with no args the increase
			// always applies.
			if (args != null && args.Count > 0) bProb = BattleHelper.CalcPercent(args[0]);

			if (bProb) buffBase.maxExecuteNum = buffBase.maxExecuteNum + value;
		}

		#endregion

		#region 随星级修改buff参数

		/// <summary>
		/// Adds to "数值" a share of value scaled by the source entity's star step.
		/// </summary>
		private void ChangeBuffParamValueWithStep(object creator, int value, int[] targetIds, List<int> args)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			// 100 means the full value is used; it is replaced when a source entity is known.
			int step = 100;
			// The source is the caster named by the "entityId" param when that is non-zero,
			// otherwise the bound entity.
			int sid = ConfigUtils.GetParamInt(buffBase.param, "entityId");
			if (sid != 0 || buffBase.bindEntity != null)
			{
				BattleBaseEntity fromEntity = null;
				if (sid != 0)
				{
					fromEntity = battleEntityProxy.GetEntity(sid);
				}
				else
				{
					fromEntity = buffBase.bindEntity;
				}

				// args is indexed by step - 1, so it needs one entry per step. Example: args [100,
				// 150, 200], step 3 and value 50 add 50 * 200 / 100 = 100.
				step = args[fromEntity.entityData.step - 1];
			}

			int temp = ConfigUtils.GetParamInt(buffBase.configParam, "数值", 0);
			int way = ConfigUtils.GetParamInt(buffBase.configParam, "方式", 0);
			{
				//加值
				buffBase.configParam["数值"].SetInt(temp + IntMath.Divide(value * step, 100));
			}
		}

		#endregion

		#region 改变buff生效间隔时间随星级

		/// <summary>
		/// Applies the same step scaling as ChangeBuffParamValueWithStep to needIntervalTime, using
		/// floor division.
		/// </summary>
		private void ChangeBuffNeedIntervalTimeWithStep(object creator, int value, int[] targetIds, List<int> args)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			int step = 100;
			int sid = ConfigUtils.GetParamInt(buffBase.param, "entityId");
			if (sid != 0 || buffBase.bindEntity != null)
			{
				BattleBaseEntity fromEntity = null;
				if (sid != 0)
				{
					fromEntity = battleEntityProxy.GetEntity(sid);
				}
				else
				{
					fromEntity = buffBase.bindEntity;
				}

				step = args[fromEntity.entityData.step - 1];
			}

			int temp = buffBase.needIntervalTime;
			// Example: interval 1000, value -200 and a step factor of 50 give 1000 - 100 = 900.
			buffBase.needIntervalTime = temp + IntMath.DivideFloor(value * step, 100);
		}

		#endregion

		#region 修改buff持续时间随星级

		/// <summary>
		/// Applies the same step scaling to the buff's lasting time.
		/// </summary>
		private void ChangeBuffLastingTimeWithStep(object creator, int value, int[] targetIds, List<int> args)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;
			int step = 100;
			int sid = ConfigUtils.GetParamInt(buffBase.param, "entityId");
			if (sid != 0 || buffBase.bindEntity != null)
			{
				BattleBaseEntity fromEntity = null;
				if (sid != 0)
				{
					fromEntity = battleEntityProxy.GetEntity(sid);
				}
				else
				{
					fromEntity = buffBase.bindEntity;
				}

				step = args[fromEntity.entityData.step - 1];
			}
			int tempLastTime = buffBase.lastTime;
			// Example: lastTime 4000, value 1000 and a step factor of 150 give 4000 + 1500 = 5500,
			// and realLastTime and lastTime end up equal.
			buffBase.realLastTime = tempLastTime + IntMath.DivideFloor(value * step, 100);
			buffBase.lastTime     = buffBase.realLastTime;
		}

		#endregion


		#region 增加buff附加Buff

		/// <summary>
		/// Attaches buff id value as an appended buff. dicArgs "目标类型" can restrict this to slow,
		/// poison or ignite buffs and bypass targetIds.
		/// </summary>
		private void AddBuffAppendBuffs(object creator, int value, int[] targetIds, Dictionary<string, object> args)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;

			if (args != null && ConfigUtils.GetParamString(args, "目标类型") == "减速")
			{
				if (buffBase.config.spec_type != (int)BuffDefine.SpecType.slowDown) return;
			}
			else if (args != null && ConfigUtils.GetParamString(args, "目标类型") == "中毒")
			{
				if (!buffBase.IsConfigPoison())
					return;
			}
			else if (args != null && ConfigUtils.GetParamString(args, "目标类型") == "点燃")
			{
				if (buffBase.config.spec_type != (int)BuffDefine.SpecType.firing) return;
			}
			else if (args != null && ConfigUtils.ExistsParam(args, "目标职业"))
			{
				// For "目标职业", the target list must match and the bound hero's career must fit the
				// named group; "法毒" accepts mage or warlock. An unrecognized name leaves only the
				// target-list check. GetConfig() is cast to HeroInfo, so the bound entity must
				// carry hero config.
				var tempCareer = ConfigUtils.GetParamString(args, "目标职业");
				var career = ((HeroInfo)buffBase.bindEntity.GetConfig()).career;
				var isTarget = CheckTarget(targetIds, buffBase.buffId);
				if (tempCareer == "战士") isTarget = isTarget && career == (int)HeroEnum.Career.warrior;
				else if (tempCareer == "射手") isTarget = isTarget && career == (int)HeroEnum.Career.archer;
				else if (tempCareer == "法毒") isTarget = isTarget && (career == (int)HeroEnum.Career.mage || career == (int)HeroEnum.Career.warlock);

				if (!isTarget) return;
			}
			else if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			buffBase.AddAppendBuffs(value);
		}

		/// <summary>
		/// Registers value as a buff to create when this buff is removed.
		/// </summary>
		private void AddCreateBuffsByRemove(object creator, int value, int[] targetIds)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;
			if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			buffBase.AddCreateBuffsByRemove(value);
		}

		/// <summary>
		/// Stores poison damage-growth settings on the buff. "增伤时间" and "增伤最大值" come from dicArgs
		/// "时间" and "最大值" (default 0), and "每次增伤" is value. All three are overwritten, not added
		/// to.
		/// </summary>
		private void AddPoisonBuffIncrease(object creator, int value, int[] targetIds, Dictionary<string, object> args)
		{
			var buffBase = creator as BuffBase;
			if (buffBase == null)
				return;

			if (args != null && ConfigUtils.GetParamString(args, "目标类型") == "中毒")
			{
				if (!buffBase.IsConfigPoison())
					return;
			}
			else if (!CheckTarget(targetIds, buffBase.buffId))
				return;

			//增加毒系buff 增伤条件
			ConfigUtils.SetParamInt(buffBase.configParam, "增伤时间", ConfigUtils.GetParamInt(args, "时间", 0));
			ConfigUtils.SetParamInt(buffBase.configParam, "增伤最大值", ConfigUtils.GetParamInt(args, "最大值", 0));
			ConfigUtils.SetParamInt(buffBase.configParam, "每次增伤", value);
		}

		#endregion

		/// <summary>
		/// Decides whether a record applies to a creator id. An id of 0 or a null list never
		/// matches, and an empty list matches nothing. An entry equal to the id matches, and -1
		/// matches any id that exists in the skill base table with skill_type 1.
		/// </summary>
		private bool CheckTarget(int[] targetIds, int creatorId = 0)
		{
			if (creatorId == 0)
				return false;

			if (targetIds == null)
				return false;

			foreach (var targetId in targetIds)
			{
				if (targetId == -1)
				{
					// The -1 wildcard always looks the id up in the skill table, even when the
					// caller passes a buff or passive id. An id missing from that table cannot
					// match through -1.
					if (DT.SkillData.data_skill_base.TryGetValue(creatorId, out SkillInfo skillInfo) && skillInfo.skill_type == 1)
						return true;
				}
				else if (targetId == creatorId)
				{
					return true;
				}
			}

			return false;
		}
	}
}
