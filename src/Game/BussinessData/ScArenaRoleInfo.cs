/*
 * Describes one side in a PVE battle: its heroes, gem and echo attributes, player profile, card
 * and merge queue settings, station and tuning factors. ToString prints a dump indented by one
 * tab, which Sc16502.ToString embeds; it hands heroes to ScArenaHeroInfo.ToString and attributes
 * to ScBaseAttr.ToString.
 */
using System.Text;
using System.Collections.Generic;

namespace Game.BussinessData
{
    /// <summary>
    /// PVE战斗--pve阵营信息
    /// </summary>
    public class ScArenaRoleInfo
    {
        /// <summary>
        /// hero_list, gem_attr, echo_attr, extra_args and hero_score_list start as empty lists, but
        /// talents, summon_queue, merge_queue and station have no initializer and stay null until
        /// set.
        /// </summary>
        public List<ScArenaHeroInfo> hero_list = new List<ScArenaHeroInfo>();
        public List<ScBaseAttr> gem_attr = new List<ScBaseAttr>();//宝石
        public List<ScBaseAttr> echo_attr = new List<ScBaseAttr>();//回音
        public string id_short;//阵营id
        public int is_self;//是否为自己阵营
        public int index;//顺序
        public int token;//token
        public int face;//头像
        public string name;//名字
        public int score;//分数
        public int dan;//等级
        public int fc;//基地建造力战力
        public int wins;//胜率
        public int lev;//坦克等级
        public int ai_seed;
        public int summon_limit;//卡池保底
        public List<ScBaseAttr> extra_args = new List<ScBaseAttr>();//额外参数
        public ScStationInfo station;
        public int sex; //性别
        public int use_card;  //当前卡片数量
        public int use_card_max;  //最大手牌数量
        public int summon_interval;  //召唤卡牌的间隔时间
        public List<ScTalentInfo> talents;  //天赋
        public int[] summon_queue;  //出动卡池
        public List<ScBaseAttr> hero_score_list = new List<ScBaseAttr>();  //英雄评分
        public int merge_interval;  //兵Rogue合成间隔
        public int[] merge_queue;  //rogue合成技能队列
        public int battle_num;  //Rogue合成的抽卡次数
        public int open_grid_max;  //解锁格子
        public int station_hp; //防线血量
        public int privilege; //权限, 1 有kill权限
        public int statue_id; //对方双兵者随机到2等级，需要知道等级
        public int fix_king_hp;  //兵王血量系数
        /// <summary>
        /// fix_mon_hp is a long while the neighbouring fix_king_hp and fix_mon_atk are ints, so it
        /// can hold factors beyond int range.
        /// </summary>
        public long fix_mon_hp;  //怪物血量系数
        public int fix_mon_atk;  //怪物伤害系数
        public int strategy_id;  //分路策略

        /// <summary>
        /// Requires station, talents, summon_queue and merge_queue to be non-null, since station is
        /// dereferenced directly and a foreach over null throws NullReferenceException; when called
        /// from Sc16502.ToString, that exception is caught and logged.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // fc, statue_id, strategy_id, the fix_* factors, extra_args and hero_score_list are
            // left out of this dump.
            sb.AppendFormat("\tindex:{0},id_short:{1},is_self:{2},token:{3},face:{4},name:{5},score:{6},dan:{7},wins:{8},lev{9},ai_seed:{10},summon_limit:{11},",
                index, id_short, is_self, token, face, name, score, dan, wins, lev, ai_seed, summon_limit);
            sb.AppendFormat("sex:{0},use_card:{1},use_card_max:{2},summon_interval:{3},merge_interval:{4},battle_num:{5},open_grid_max:{6},station_hp:{7},privilege:{8}\n",
                sex, use_card, use_card_max, summon_interval, merge_interval, battle_num, open_grid_max, station_hp, privilege);
            sb.Append("\thero_list:[\n");
            foreach (var m in hero_list)
            {
                sb.Append(m);
                sb.AppendLine();
            }
            sb.Append("\t]\n");
            sb.Append("\tgem_attr:[\n");
            foreach (var m in gem_attr)
            {
                sb.Append(m);
                sb.AppendLine();
            }
            sb.Append("\t]\n");
            sb.Append("\tstation:\n");
            sb.Append(this.station.ToString());
            sb.AppendLine();
            sb.Append("\t]\n");
            sb.Append("\techo_attr:[\n");
            foreach (var m in echo_attr)
            {
                sb.Append(m);
                sb.AppendLine();
            }
            sb.Append("\t]\n");
            sb.Append("\ttalents:[\n");
            foreach (var m in talents)
            {
                sb.Append(m);
                sb.AppendLine();
            }
            sb.Append("\t]\n");
            sb.Append("\tsummon_queue:[\n");
            // summon_queue and merge_queue print one int per line with no indent; for example, {3,
            // 8} becomes the lines "3" and "8".
            foreach (var m in summon_queue)
            {
                sb.Append(m);
                sb.AppendLine();
            }
            sb.Append("\t]\n");
            sb.Append("\tmerge_queue:[\n");
            foreach (var m in merge_queue)
            {
                sb.Append(m);
                sb.AppendLine();
            }
            sb.Append("\t]\n");
            return sb.ToString();
        }
    }
}
