/*
 * Carries PVE battle setup: the event list, side info, seeds, mission data and extra attribute
 * lists. ToString prints the header fields and then the events, role_infos and cop_rewards lists,
 * using each element's own ToString; the extra_args lists and mission are not printed. If
 * formatting throws, the exception is logged through Unity's Debug.LogException and the text built
 * up to that point is still returned.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Game.BussinessData
{
    //PVE战斗--pve事件和战斗信息
    public class Sc16502
    {
        /// <summary>
        /// pve事件
        /// </summary>
        [Newtonsoft.Json.JsonProperty("event")]
        public List<ScEventInfo> events = new List<ScEventInfo>();//事件详情列表
        /// <summary>
        /// Elements format through ScArenaRoleInfo.ToString, which throws on a null station,
        /// talents, summon_queue or merge_queue; the catch below turns that into a logged exception
        /// and truncated output.
        /// </summary>
        public List<ScArenaRoleInfo> role_infos = new List<ScArenaRoleInfo>();//pve s阵营信息
        public int type;//pve类型 101为正常pve
        public int level_id;//关卡id
        public int match_lv; //匹配等级（没匹配到传-1）
        public uint battle_seed;//战斗种子（0随机）
        public uint misc_seed;//其他随机种子
        public string uuid; //回放uuid
        public List<ScCopKillRewards> cop_rewards = new List<ScCopKillRewards>(); //车死奖励
        public List<ScBaseExtraAttr> extra_args = new List<ScBaseExtraAttr>();//车信息
        public List<ScBaseExtraAttr> extra_args2 = new List<ScBaseExtraAttr>();//闯关增加的怪物血量信息
        public List<ScMissionLevel> mission = new List<ScMissionLevel>();//章节关卡信息
        public List<ScBaseStringKV> extra_args3 = new List<ScBaseStringKV>();//互动地板信息

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // The header order differs from the field order: level_id is printed before type.
                sb.AppendFormat("level_id:{0},type:{1},match_lv:{2},battle_seed:{3},misc_seed:{4},uuid:{5}\n", this.level_id, this.type, match_lv, this.battle_seed, this.misc_seed, this.uuid);
                sb.Append("events:[\n");
                foreach (var m in events)
                {
                    sb.Append(m);
                    sb.AppendLine();
                }
                sb.Append("]\n");
                sb.Append("role_infos:[\n");
                foreach (var m in role_infos)
                {
                    sb.Append(m);
                    sb.AppendLine();
                }
                sb.Append("]\n");
                sb.Append("cop_rewards:[\n");
                foreach (var m in cop_rewards)
                {
                    sb.Append("\t");
                    sb.Append(m);
                    sb.AppendLine();
                }
                sb.Append("]\n");
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogException(ex);
            }
            return sb.ToString();
        }

        
    }
}
