/*
 * Defines the hero config table: HeroData holds four int-keyed dictionaries for base data, step-up
 * skill levels, skins and career damage bonuses, and each row class describes one entry. Most
 * skill and event id arrays in HeroInfo are read through IntArrayConverter, while several other
 * arrays use plain deserialization. Row classes for echo levels, station hp bonuses and random
 * pieces are declared here as well, but no HeroData field holds them.
 */
using System.Collections.Generic;
using System.Text;
using Game.Bussiness;
using LitJson;
using Newtonsoft.Json;

namespace Game.BussinessData
{
    public class HeroData : ITableData
    {
        public Dictionary<int, HeroInfo> data_get_base;
        public Dictionary<int, HeroStepUpInfo> data_step_up;
        public Dictionary<int, HeroSkinInfo> data_get_hero_skin;
        public Dictionary<int, HeroCareerDamageInfo> data_career_to_dmg;

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var m in data_get_base)
            {
                var info = m.Value;
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// One row of data_get_base; its id field is separate from the dictionary key, and nothing in
    /// this class ties the two together.
    /// </summary>
    public class HeroInfo
    {
        public int id;//英雄ID
        public string name;//英雄名
        public int main_attr_type;//主属性类型
        public int career;//职业
        public string tag;//标签
        public int quality;//品质
        /// <summary>
        /// Each int[] marked with IntArrayConverter is read through that converter instead of the
        /// default array handling; base_phy_atk uses it too, but scale further down does not.
        /// </summary>
        [JsonConverter(typeof(IntArrayConverter))]
        public int[] rogue_hero_events;//Rogue事件：默认
        [JsonConverter(typeof(IntArrayConverter))]
        public int[] pvp_hero_events;//天命（PVP）
        [JsonConverter(typeof(IntArrayConverter))]
        public int[] cop_hero_events;//合作事件
        public int character;//角色定位
        [JsonConverter(typeof(IntArrayConverter))]
        public int[] rouge_merge_skills; //hero_events
        [JsonConverter(typeof(IntArrayConverter))]
        public int[] pvp_merge_skills;
        [JsonConverter(typeof(IntArrayConverter))]
        public int[] pve_merge_skills;   
        [JsonConverter(typeof(IntArrayConverter))]
        public int[] main_ui_skills;//替换技能
        public int main_skillId;//主动技能
        [JsonConverter(typeof(IntArrayConverter))]
        public int[] hit_skills;//普攻技能
        [JsonConverter(typeof(IntArrayConverter))]
        public int[] secret_skills;//绝杀技能
        [JsonConverter(typeof(IntArrayConverter))]
        public int[] rouge_skills;//rgoue被动技能
        [JsonConverter(typeof(IntArrayConverter))]
        public int[] pvp_skills;//天命技能
        [JsonConverter(typeof(IntArrayConverter))]
        public int[] pve_skills;//合作技能
        [JsonConverter(typeof(IntArrayConverter))]
        public int[] base_phy_atk;
        public int hero_dmg_rate;//英雄伤害比列，切版本需要修改
        /// <summary>
        /// Among the star_* tables only star_buff uses Int2DArrayConverter; star_hp,
        /// star_atk_factor and star_atk_speed_factor are plain jagged arrays read with default
        /// handling.
        /// </summary>
        [JsonConverter(typeof(Int2DArrayConverter))]
        public int[][] star_buff;
        public int[][] star_hp;
        public int[][] star_atk_factor;
        public int[][] star_atk_speed_factor;
        public int atk_speed;
        public int atk_dis;
        public int atk_wait_time;
        public int ignore_resist_ratio;
        public string atk_range_desc;
        public int icon;//图标资源
        /// <summary>
        /// res, action and pic each have a high_ prefixed counterpart below, just as HeroSkinInfo
        /// pairs res_id with high_res_id.
        /// </summary>
        public int res;//模型资源
        public int action;//动作资源
        public int pic;//科技树头像
        public int high_res;//高清模型资源
        public int high_action;//高清动作资源
        public int high_pic;//高清科技树头像
        public int place_type;//站桩类型
        public int[] scale;//模型缩放系数
        /// <summary>
        /// geometry_range is built by RangeInfoConverter, the same converter the level event and
        /// passive tables use for their RangeInfo fields.
        /// </summary>
        [JsonConverter(typeof(RangeInfoConverter))]
        public RangeInfo geometry_range;   //攻击范围范围信息
        public int effect_scale;//特效放大 
    }

    public class HeroEchoLevelInfo
    {
        public int echo_id;//回音id
        public int echo_lv;//回音等级
        public string echo_name;//回音名称
        public int[][] echo_cond;//回音条件
        public int[][] echo_attr;//回音属性
        public int fc;//战力
        public string echo_desc;//回音描述
    }

    public class HeroAddStationHpInfo
    {
        public int level;//英雄等级
        public int hp_add_3;//3阵营加成
        public int hp_add_4;//4阵营加成
        public int hp_add_5;//5阵营加成
    }

    public class HeroStepUpInfo
    {
        public int id;//英雄id
        public int[][] skill_lev;//技能等级
    }

    public class HeroRandPieceInfo
    {
        public int quality;//品质
        public int id;//Id
        public string name;//备注
        public int weight;//权重
    }

    public class HeroInternalQuality
    {
    }

    public class HeroSkinInfo
    {
        public int res_id;//普通模型ID
        public int high_res_id;//高模模型ID
    }

    public class HeroCareerDamageInfo
    {
        public int career_num;//链式职业队员数
        public int damage;//伤害提升
    }

}
