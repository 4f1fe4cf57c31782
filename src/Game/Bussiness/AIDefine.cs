/*
 * Holds the registry that ties each AI id to the class name and priority used when an AI is
 * created. It also holds the set of AI ids whose logic pauses while a battle stop frame is
 * pending. The static constructor fills both tables once, before the first access to AIDefine.
 * AIBase.Create reads priority and className from Index, AIFactory uses className to build by
 * reflection when it has no direct case, and AIManager consults IsStop every logic frame. Adding
 * an AI means adding an enum value and an Index entry with a resolvable class name, and optionally
 * a case in AIFactory.Build.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// One Index entry. className is the full type name AIFactory resolves by reflection and the
    /// debug name Create assigns; priority is copied onto the AI.
    /// </summary>
    public class AIDefineElement
    {
        public string className = null;
        public int priority;
    }

    public static class AIDefine
    {
        /// <summary>
        /// These values are the int ids used throughout. AIFactory.Build switches on the same
        /// literals, so renumbering here must be matched there. There is no value 1014.
        /// </summary>
        public enum NameToId
        {
            /// <summary>
            /// 自动巡逻 链路AI类型
            /// </summary>
            MoveAutoAi = 1001,
            /// <summary>
            /// BossAI
            /// </summary>
            MoveBossAi = 1002,
            /// <summary>
            /// 放技能
            /// </summary>
            FloorPveUnitAi = 1003,
            /// <summary>
            /// 平面放技能
            /// </summary>
            FloorUnitAi = 1004,
            /// <summary>
            /// 高地放技能 -- 服务端 不能够复用 FloorUnitAi,输出目标和伤害不一样
            /// </summary>
            HighlandUnitAi = 1005,
            /// <summary>
            /// 飞行放技能，忽略阻挡
            /// </summary>
            FlyUnitAi = 1006,
            /// <summary>
            /// 平面碎梦之主专属-移动->砸傻站在原地->继续移动
            /// </summary>
            FloorUnitAttackAi = 1007,
            /// <summary>
            /// 坐骑
            /// </summary>
            MountUnitAi = 1008,
            /// <summary>
            /// 移动到线路位置
            /// </summary>
            MoveToLinePosAi = 1009,
            /// <summary>
            /// 召唤物专用
            /// </summary>
            HeroSummonUnitAi = 1010,

            /// <summary>
            /// 夺宝平面召唤
            /// </summary>
            FloorSummonUnitAi = 1011,
            /// <summary>
            /// 高地合战斗
            /// </summary>
            HighlandUnitMergeAi = 1012,
            /// <summary>
            /// 高地特殊敏
            /// </summary>
            HighlandUnitDestroySelfAi = 1013,
            /// <summary>
            /// 高地相遇就死的特殊绿
            /// </summary>
            HighlandUnitOppositeMoveDestroySelfAi = 1015,
            /// <summary>
            /// 玩家的策略AI，3阵营使用'16点'AI
            /// </summary>
            RoleStrategyAi = 1016,
            /// <summary>
            /// 移动到指定位置
            /// </summary>
            MoveToPosAi = 1017,

            /// <summary>
            /// 场景主界面背景AI
            /// </summary>
            MainuiStandUnitAi = 1018,

            /// <summary>
            /// 摆拉伯中, 红城AI
            /// </summary>
            RampartStrategyAi = 1019,
            /// <summary>
            /// 鹦鹉坐骑
            /// </summary>
            MountParrotUnitAi = 1020,
            /// <summary>
            /// With no explicit value, findEntity takes 1021, one past MountParrotUnitAi.
            /// </summary>
            findEntity, // These values are placeholders; they must be matched to the config tables' ids.
        }

        /// <summary>
        /// Keyed by the int value of NameToId; an id missing here fails the assertion in both
        /// AIBase.Create and AIFactory.CreateAIBase.
        /// </summary>
        public static Dictionary<int, AIDefineElement> Index;

        /// <summary>
        /// 会阻塞战斗逻辑的AI
        /// 客户端做强行暂停战斗逻辑用
        /// </summary>
        public static Dictionary<int, bool> IsStop;

        static AIDefine()
        {
            Index = new Dictionary<int, AIDefineElement>();
            // AIManager checks only ContainsKey, so being listed is what pauses an AI and the true
            // value is never read; here FlyUnitAi and FloorUnitAttackAi are paused.
            IsStop = new Dictionary<int, bool>()
            {
                {(int)NameToId.FlyUnitAi, true},
                {(int)NameToId.FloorUnitAttackAi, true},
            };

            // Priorities here are 0 or 1 and are only copied onto the AI by Create.
            Index[(int)NameToId.MoveAutoAi] = new AIDefineElement() { className = "Game.Bussiness.MoveAutoAi", priority = 0 };
            Index[(int)NameToId.MoveBossAi] = new AIDefineElement() { className = "Game.Bussiness.MoveBossAi", priority = 1 };
            Index[(int)NameToId.FloorPveUnitAi] = new AIDefineElement() { className = "Game.Bussiness.FloorPveUnitAi", priority = 1 };
            Index[(int)NameToId.FloorUnitAi] = new AIDefineElement() { className = "Game.Bussiness.FloorUnitAi", priority = 1 };
            Index[(int)NameToId.HighlandUnitAi] = new AIDefineElement() { className = "Game.Bussiness.HighlandUnitAi", priority = 1 };
            Index[(int)NameToId.FlyUnitAi] = new AIDefineElement() { className = "Game.Bussiness.FlyUnitAi", priority = 0 };
            Index[(int)NameToId.FloorUnitAttackAi] = new AIDefineElement() { className = "Game.Bussiness.FloorUnitAttackAi", priority = 0 };
            Index[(int)NameToId.MountUnitAi] = new AIDefineElement() { className = "Game.Bussiness.MountUnitAi", priority = 0 };
            Index[(int)NameToId.MoveToLinePosAi] = new AIDefineElement() { className = "Game.Bussiness.MoveToLinePosAi", priority = 0 };
            Index[(int)NameToId.HeroSummonUnitAi] = new AIDefineElement() { className = "Game.Bussiness.HeroSummonUnitAi", priority = 0 };

            Index[(int)NameToId.FloorSummonUnitAi] = new AIDefineElement() { className = "Game.Bussiness.FloorSummonUnitAi", priority = 1 };
            Index[(int)NameToId.HighlandUnitMergeAi] = new AIDefineElement() { className = "Game.Bussiness.HighlandUnitMergeAi", priority = 1 };
            Index[(int)NameToId.HighlandUnitDestroySelfAi] = new AIDefineElement() { className = "Game.Bussiness.HighlandUnitDestroySelfAi", priority = 1 };
            Index[(int)NameToId.HighlandUnitOppositeMoveDestroySelfAi] = new AIDefineElement() { className = "Game.Bussiness.HighlandUnitOppositeMoveDestroySelfAi", priority = 1 };
            Index[(int)NameToId.RoleStrategyAi] = new AIDefineElement() { className = "Game.Bussiness.RoleStrategyAi", priority = 1 };
            Index[(int)NameToId.MoveToPosAi] = new AIDefineElement() { className = "Game.Bussiness.MoveToPosAi", priority = 1 };
            Index[(int)NameToId.MainuiStandUnitAi] = new AIDefineElement() { className = "Game.Bussiness.MainuiStandUnitAi", priority = 1 };
            // Where AIFactory.Build has no case, as for RampartStrategyAi, MountParrotUnitAi and
            // findEntity, the className must name a type ClassUtils can find in the game assembly.
            // findEntity reuses the FloorUnitAi class name, so it yields a FloorUnitAi carrying id
            // 1021.
            Index[(int)NameToId.RampartStrategyAi] = new AIDefineElement() { className = "Game.Bussiness.RampartStrategyAi", priority = 1 };
            Index[(int)NameToId.MountParrotUnitAi] = new AIDefineElement() { className = "Game.Bussiness.MountParrotUnitAi", priority = 0 };
            // 寻敌AI: casts the skill GeometrySkillSelector picks with no parameter, as the static unit AI does.
            Index[(int)NameToId.findEntity] = new AIDefineElement() { className = "Game.Bussiness.FloorUnitAi", priority = 1 };
        }
    }
}
