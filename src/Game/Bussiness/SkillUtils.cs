/*
 * Static helpers for skill configs and geometry. They check priority-to-target from dmg_type,
 * recognise range shapes and rotate a directional range into grid offsets. They also match skill
 * ids against filter ids and compute a skill's placement and facing. Initialize must run before
 * the id-based IsPriorityToTarget or IsMatchSkill, which read configs through the cached proxy.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using Game.BussinessData;
using static Game.Bussiness.BattleDefine;
using static Game.Bussiness.SkillDefine;

namespace Game.Bussiness
{
    public class SkillUtils
    {
        private static BattleConfigProxy battleConfigProxy;
        /// <summary>
        /// Skill ids that a filter of -1 accepts even when their skill_type is not 1.
        /// </summary>
        static Dictionary<int, bool> isNormalSkillId = new Dictionary<int, bool>()
        {
            { 13100, true },
            { 10901, true },
            { 10900, true },
            { 10907, true },
            { 34801, true },
            { 33100, true },
            { 13200, true },
            { 40101, true },
            { 40200, true },
        };

        private SkillUtils()
        {
        }

        public static void Initialize()
        {
            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
        }

        /// <summary>
        /// Any dmg_type other than 2 counts as priority-to-target. The int overload applies the
        /// same test to the skill's level-1 config.
        /// </summary>
        public static bool IsPriorityToTarget(SkillLevInfo config)
        {
            return config.dmg_type != 2;
        }

        /// <summary>
        /// A full range is exactly [[0]]; any other shape, including an empty array, is not.
        /// </summary>
        public static bool IsFullRange(int[][] range)
        {
            if (range.Length != 1) return false;
            if (range[0].Length != 1) return false;
            if (range[0][0] != 0) return false;
            return true;
        }

        /// <summary>
        /// A directional range has exactly two entries, and the first is the single marker [1]. The
        /// second entry's contents are not checked.
        /// </summary>
        public static bool IsDirRange(int[][] range)
        {
            if (range.Length != 2) return false;
            if (range[0].Length != 1) return false;
            if (range[0][0] != 1) return false;
            return true;
        }

        /// <summary>
        /// Reads each entry as [key, value], so every entry needs at least two items, and rotates
        /// it for dir. With key 1 and value 2: up gives (1, 2), down (-1, -2), left (2, -1), right
        /// (-2, 1), up_left (3, 1) and up_right (-1, 3). Any other dir adds nothing.
        /// </summary>
        public static List<ColRow> GetDirRange(Dir dir, int[][] range)
        {
            var colRows = new List<ColRow>();
            foreach (var pos in range)
            {
                int key = pos[0];
                int value = pos[1];
                if (dir == Dir.up)
                {
                    colRows.Add(new ColRow() { col = key, row = value });
                }
                else if (dir == Dir.down)
                {
                    colRows.Add(new ColRow() { col = -key, row = -value });
                }
                else if (dir == Dir.left)
                {
                    colRows.Add(new ColRow() { col = value, row = -key });
                }
                else if (dir == Dir.right)
                {
                    colRows.Add(new ColRow() { col = -value, row = key });
                }
                else if (dir == Dir.up_left)
                {
                    colRows.Add(new ColRow() { col = value + key, row = value - key });
                }
                else if (dir == Dir.up_right)
                {
                    colRows.Add(new ColRow() { col = -value + key, row = value + key });
                }
                else if (dir == Dir.down_left)
                {
                    colRows.Add(new ColRow() { col = value - key, row = -value - key });
                }
                else if (dir == Dir.down_right)
                {
                    colRows.Add(new ColRow() { col = -value - key, row = key - value });
                }
            }
            return colRows;
        }

        public static bool IsPriorityToTarget(int skillId)
        {
            var config = battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(skillId, 1));
            return config.dmg_type != 2;
        }

        /// <summary>
        /// Filter ids: 0 matches every skill and an equal id matches. If the target has no base
        /// config, nothing else matches. Otherwise -1 matches ids in isNormalSkillId or skill_type
        /// 1, -2 matches skill_type 2 and -3 matches skill_type 10; any other filter fails.
        /// </summary>
        public static bool IsMatchSkill(int skillId, int targetSkillId)
        {
            if (skillId == 0)
            {
                return true;
            }
            if (skillId == targetSkillId)
            {
                return true;
            }
            var skillConfig = battleConfigProxy.Get_SkillData_data_skill_base(targetSkillId);
            if (skillConfig == null)
            {
                return false;
            }
            if(skillId == -1 && isNormalSkillId.ContainsKey(targetSkillId))
            {
                return true;
            }
            bool result = false;
            if (skillId == targetSkillId)
            {
                result = true;
            }
            else if (skillId == -1 && skillConfig.skill_type == 1)
            {
                result = true;
            }
            else if (skillId == -2 && skillConfig.skill_type == 2)
            {
                result = true;
            }
            else if (skillId == -3 && skillConfig.skill_type == 10)
            {
                result = true;
            }
            return result;
        }

        //获得技能相对位置与方向
        public static SkillRelTransInfo GetTransInfo(GeometrySkillBase skill, BattleBaseEntity curEntity, BattleBaseEntity targetEntity)
        {
            var transInfo = new SkillRelTransInfo();
            var curPos = curEntity.GetPos();
            var targetPos = targetEntity.GetPos();
            var config = skill.GetBaseConfig();
            
            transInfo.posX = targetPos.x;
            transInfo.posY = targetPos.y;
            transInfo.posZ = targetPos.z;
            //相对方向属性计算
            if (config.geometry_rel_dir_type == (int)GeometryRelDirType.target)
            {
                getTransInfo_v3_1.Set(curPos.x, targetPos.y, curPos.z);
                VInt3 v3 = getTransInfo_v3_1;
                VInt3 normalized = VInt3.SafeSubDir(targetPos, v3, curEntity.GetForward());
                normalized.Normalize();
                transInfo.dirX = normalized.x;
                transInfo.dirZ = normalized.z;
            }
            else
            {
                var forward = curEntity.GetForward();
                transInfo.dirX = forward.x;
                transInfo.dirZ = forward.z;
            }
            return transInfo;
        }
        /// <summary>
        /// Scratch vector that GetTransInfo reuses instead of creating one per call.
        /// </summary>
        static VInt3 getTransInfo_v3_1 = new VInt3(0, 0, 0);
    }
}
