/*
 * Shared skill constants and enums: icon lookup tables, release direction and range modes, damage
 * centre modes, skill sub-types, the trigger cap, and the SkillParams bundle of per-skill numbers.
 */
using Game.BussinessData;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class SkillDefine
    {
        /// <summary>
        /// Keys 1 to 3 map to sprite names. Any other key is absent, so reading it through the
        /// indexer throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<int, string> BoxIcon = new Dictionary<int, string>()
        {
            { 1, "battle_501" },
            { 2, "battle_502" },
            { 3, "battle_503" },
        };

        public static Dictionary<int, string> MagicIcon = new Dictionary<int, string>()
        {
            { 1, "battle_498" },
            { 2, "battle_499" },
            { 3, "battle_500" },
        };

        public enum SkillOperateState
        {
            can_rel = 1,
            wait_rel = 2,
        }

        public enum RelDirType
        {
            target = 0, //指向目标
            keep = 1, //保持方向
            up = 2,
            down = 3,
            left = 4,
            right = 5,
            up_left = 6,
            up_right = 7,
            down_left = 8,
            down_right = 9,
        }

        public enum RelRangeType
        {
            select_center = 0, //选中中心点
            direction = 1, //方向
            fixed_center = 2, //固定中心点
        }

        /// <summary>
        /// SkillUtils.GetTransInfo tests only for target. In that case it aims from the caster to
        /// the target in the horizontal plane; every other value makes it use the caster's forward
        /// direction.
        /// </summary>
        public enum GeometryRelDirType
        {
            target = 0, //指向目标
            keep = 1, //保持方向
            place_dir = 2, //放置技能方向
            enemy_empty_strategy = 3, //敌方空策略技能方向
            enemy_pvp_strategy = 4, //敌方策略技能方向
            place_gird = 5, //放置技能的格子方向
        }

        public enum GeometryRangeType
        {
            select_center = 0, //选中中心点
            fixed_center = 1, //固定中心点
        }

        public enum DmgCenterType
        {
            rel_pos = 0, //相对位置[相对于中心点的位置]
            target_pos = 1, //目标位置
        }

        //技能类别
        public enum SkillSubType
        {
            normal = 0, //普通技能
            summon = 1, //召唤技能
        }

        //最大触发技能数量
        public const int maxTriggerNum = 2;

        //技能参数封装
        public class SkillParams
        {
            public int damage; //伤害值
            public int flyMode; //飞行的模式
            public int arcHeightFactor; //抛物线系数
            public int monsterId; //怪物ID
            public BattleDefine.PvpStrategySkillType damageType;
        }
    }
}
