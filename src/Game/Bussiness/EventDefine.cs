/*
 * Holds the lookup data for configurable battle events. Its main part is a static table from the
 * Chinese event labels used in configuration to the names of the classes that implement them. It
 * also has a small enum for whether an effect acts on one related unit or on all of them. The
 * class names on the value side are the same strings that EventFactory.CreateEvent compares
 * against, so the two files have to stay in step. A name with no explicit factory branch still
 * goes to the factory's reflection lookup under namespace Game.Bussiness.
 */
using System;
using System.Collections.Generic;

namespace Game.Bussiness
{
	/// <summary>
	/// 功能开关模块事件定义
	/// </summary>
	public class EventDefine
	{
        /// <summary>
        /// Chooses whether an effect acts on the single related unit or on every related unit, with
        /// the default enum numbering giving single 0 and all 1.
        /// </summary>
        public enum EffectPlaceType
        {
            single, //相关的单体
            all //相关的全体
        }
        #region 事件与类名的映射关系
        /// <summary>
        /// Keys are event labels as written in configuration and values are implementation class
        /// names, and lookups are exact, case-sensitive string matches. The collection initializer
        /// calls Add, so a repeated key throws ArgumentException while the type initializer runs,
        /// which leaves EventDefine unusable. Each new label must therefore be unique, while values
        /// may repeat. Example: the label "城墙机关" maps to "RampartStrategyEvent", which CreateEvent
        /// matches in its explicit branch chain. The field is public, static and not readonly, so
        /// any code can add or replace entries at runtime.
        /// </summary>
        public static Dictionary<string, string> Index = new Dictionary<string, string>(){

            //歃血狂暴
            {"击杀单位获得sp",    "KillUnitSpEvent"},

            //change属性和选怪逻辑相关，原changeAtrr事件中高低血量选怪功能移动到该事件上，怪物可能有高血量太高，超出血量显示最大值的情况，以及显示问题。
            {"修改怪物属性",    "ChangeMonsterAttrEvent"},

            //宝石
            {"单位增加Buff",    "UnitAddBuffEvent"},
            {"单位增加被动",    "UnitAddPassiveEvent"},
            {"合作狂暴Buff",    "CopCrazyBuffEvent"},
            {"单位设置状态",    "UnitSetStateEvent"},//潮汐hard
            {"范围内-添加Buff",    "RangeAddBuffEvent"},
            {"范围内-添加被动",    "RangeAddPasvEvent"},

            //秘法战争登场加buff、加被动功能等
            {"放置英雄-添加Buff",    "PlaceHeroAddBuffEvent"},
            {"放置英雄-添加被动",    "PlaceHeroAddPassiveEvent"},

            {"Pvp-常驻机关",    "StrategyPvpEvent"},
            {"障碍物机关",    "StrategyBarrierEvent"},
            {"场景物件机关",    "SceneObjectStrategyEvent"},
            {"城墙机关", "RampartStrategyEvent"},
            
            //格子上面添加Buff功能
            {"格子单位添加Buff",    "GridEntityAddBuffEvent"},
            {"进入格子添加Buff",    "EnterGridAddBuffEvent"},
            // 进入范围添加Buff
            {"进入范围添加Buff",    "InRangeAddBuffEvent"},

            //召唤的兔子雕像死亡后，兔子死亡。
            {"召唤物死亡",    "KillSummonEvent"},

            //怪物血量小于100%，小于75%，小于50%，小于25%，小于0%，添加buff和大叫
            {"怪物血量提示",    "MonsterNoticeEvent"},

            //PK血量增加N%；
            {"敌方英雄属性",    "ChangePkHeroAttrEvent"},

            //指引模式击杀怪物统计
            {"杀怪统计",    "KillUnitInGuideEvent"},

            //FPS
            {"FPS调整",  "FpsAdjustEvent"},

            //怪物翻倍pk模式
            {"创建单位",   "CreateMonsterEvent"},


            //=========神圣之锤=========

            //获取当前战场红蓝数量
            {"局内英雄星数统计",  "CalHeroStarEvent"},

            //统计战场上英雄数量
            {"局内英雄个数统计",  "CalHeroNumEvent"},

            //获得局内最多的英雄种类
            {"局内最多数量英雄统计",   "CalMaxHeroNumEvent"},

            //根据数量红/蓝数量提升对方属性
            {"同星影响对方",  "SameStarAffectOppositeEvent"},

            //根据数量红/蓝数量提升自己属性
            {"同星影响己方",  "SameStarAffectSelfEvent"},

            {"互连通",  "HeroConnectEvent"},
            {"英雄相邻",  "HeroAdjoinEvent"},

            //----神圣王座------
            {"连通召唤",  "HeroConnectSummonEvent"},

            {"召唤门",  "SummonDoorEvent"},

            // --------------
            {"周围加BUFF",  "AroundRangeAddBuffEvent"},

            {"聚能攻击", "HeroGatherEnergyAttackEvent"},

            {"上阵英雄", "PlaceHeroEvent"},

            {"设锤子所需能量", "SetHammerNeedEnergyEvent"},

            {"设置召唤币", "SetSpEvent"},

            {"修改召唤币", "ChangeSpEvent"},

            {"修改血量", "ChangeHpEvent"},

            {"场上英雄添加BUFF", "FieldHeroAddBuffEvent"},

            {"场上怪物添加BUFF", "FieldMonsterAddBuffEvent"},

            {"修改锤子", "ChangeHammerEvent"},

            {"设置刷新金币", "SetNextDrawChessSpEvent"},
            {"设置特殊参数", "SetSpecArgEvent"},
            {"结算战斗", "SettleBattleEvent"},
            {"设置怪物波次", "SetMonsterGateEvent"},
            {"使用技能卡", "UseCardEvent"},
            {"英雄添加BUFF", "HeroAddBuffEvent"},
            {"条件释放技能", "CondRelSkillEvent"}, //判断其他单位血量等条件，释放主角技能
            {"开格子无限制", "OpenGridNotLimitEvent"},
            {"创建机关", "CreateStrategyEvent"},
            {"击杀单位", "KillUnitEvent"},
            {"触发技能", "TriggerSkillEvent"},
            {"条件触发", "CondTriggerEvent"}, //用在主角被动中
            {"获得肉鸽", "GetRogueEvent"},
            {"主角添加BUFF", "RoleStrategyAddBuffEvent"},
            {"主角添加被动", "RoleStrategyAddPassiveEvent"},

            {"添加英雄特殊属性", "AddHeroSpecialAttributeEvent"},
            {"进入格子修改属性", "EnterGridChangeAttrEvent"},
            {"进入格子英雄添加buff", "EnterGridHeroAddBuffEvent"},

            //天神之怒 天光缭奢技能事件，基地血量增加固定/百分比
            {"基地血量变化", "BaseLifeChangeEvent"},
            {"创建虚拟联动英雄", "CreateVirtualComboHeroEvent"},
            {"伤害类型触发额外效果", "DmgTypeExtraEffectEvent"},

            {"pvp强行开启一波", "PvpForceToNextRoundEvent"},
            {"主线重复打", "ReEnterMissionEvent"},
            {"修改英雄合成概率", "ChangeHeroMergeProbEvent"},
            {"pvp机器人强化", "PvpRobotStrengthenEvent"},
            {"放置英雄-修改属性", "PlaceHeroChangeAttrEvent"},
            
            {"修正城墙血量变化", "FixChangeLifeEvent"},
            {"城墙机关触发", "RampartStrategyRelEvent"},
            
            {"城墙无敌盾", "InvincibleShieldEvent"},
            {"凤凰涅槃", "PhoenixEvent"},

            {"单位移除", "UnitDieEvent"},
            {"单位创建", "UnitCreateEvent"},
        };

        
        #endregion
    }
}
