/*
 * Holds one entity's combat attributes as a flat set of named int and long fields, each starting
 * at its type's minimum value to mean "not set". GetValue, SetValue and ContainsKey each map an
 * attribute-name string onto the matching field through one switch, so callers can read and write
 * attributes by name. GetValue turns the unset marker into 0, and ContainsKey reports whether the
 * marker has been replaced. The string indexer and TryGetValue build on those two readers and add
 * a special case for encryptMultNum, whose 0 is reported as 1 by the indexer and as absent by
 * TryGetValue. A new field needs a case in all three switches to be reachable by name.
 */
namespace Game.Bussiness
{
    using System.Runtime.CompilerServices;
    
    /// <summary>
    /// 属性持有类
    /// </summary>
    public class EntityAttrDataInfo
    {
        #region 属性数据
        
        /// <summary>
        /// 加密乘数(外部加密数值比对时用)
        /// </summary>
        public int encryptMultNum;
        
        /* ==================== 基础属性 ==================== */
        
        /// <summary>
        /// 基础物理防御
        /// </summary>
        public int base_phy_def = int.MinValue;
        /// <summary>
        /// 基础法术防御
        /// </summary>
        public int base_magic_def = int.MinValue;
        /// <summary>
        /// 基础攻速
        /// </summary>
        public int base_atk_speed = int.MinValue;
        /// <summary>
        /// 基础暴击率
        /// </summary>
        public int base_crit = int.MinValue;
        /// <summary>
        /// 基础暴击
        /// </summary>
        public int base_crit_dmg = int.MinValue;
        /// <summary>
        /// 基础命中
        /// </summary>
        public int base_hit = int.MinValue;
        /// <summary>
        /// 基础闪避
        /// </summary>
        public int base_evasion = int.MinValue;
        /// <summary>
        /// 基础格挡
        /// </summary>
        public int base_obstruct = int.MinValue;
        /// <summary>
        /// 基础攻击强度
        /// </summary>
        public int base_phy_atk = int.MinValue;
        /// <summary>
        /// 基础移动速度
        /// </summary>
        public int base_move_speed = int.MinValue;
        
        /* ==================== 增加属性 ==================== */
        
        /// <summary>
        /// 增加物理防御
        /// </summary>
        public int add_phy_def = int.MinValue;
        /// <summary>
        /// 增加法术防御
        /// </summary>
        public int add_magic_def = int.MinValue;
        /// <summary>
        /// 增加攻速
        /// </summary>
        public int add_atk_speed = int.MinValue;
        /// <summary>
        /// 增加暴击率
        /// </summary>
        public int add_crit = int.MinValue;
        /// <summary>
        /// 增加暴击
        /// </summary>
        public int add_crit_dmg = int.MinValue;
        /// <summary>
        /// 增加命中
        /// </summary>
        public int add_hit = int.MinValue;
        /// <summary>
        /// 增加闪避
        /// </summary>
        public int add_evasion = int.MinValue;
        /// <summary>
        /// 增加格挡
        /// </summary>
        public int add_obstruct = int.MinValue;
        /// <summary>
        /// 增加攻击强度
        /// </summary>
        public int add_phy_atk = int.MinValue;
        /// <summary>
        /// 增加固定伤害
        /// </summary>
        public int add_fix_dmg = int.MinValue;
        /// <summary>
        /// 增加对boss伤害
        /// </summary>
        public int add_fix_boss_dmg = int.MinValue;
        /// <summary>
        /// 增加对BOSS物理属性防御
        /// </summary>
        public int add_fix_boss_phy = int.MinValue;
        /// <summary>
        /// 增加HP
        /// </summary>
        public int add_max_hp = int.MinValue;
        /// <summary>
        /// 增加移动速度
        /// </summary>
        public int add_move_speed = int.MinValue;
        
        /* ==================== 乘算属性 ==================== */
        
        /// <summary>
        /// 乘算物理防御
        /// </summary>
        public int mult_phy_def = int.MinValue;
        /// <summary>
        /// 乘算法术防御
        /// </summary>
        public int mult_magic_def = int.MinValue;
        /// <summary>
        /// 乘算攻速
        /// </summary>
        public int mult_atk_speed = int.MinValue;
        /// <summary>
        /// 乘算暴击
        /// </summary>
        public int mult_crit = int.MinValue;
        /// <summary>
        /// 乘算暴击伤害
        /// </summary>
        public int mult_crit_dmg = int.MinValue;
        /// <summary>
        /// 乘算命中率
        /// </summary>
        public int mult_hit = int.MinValue;
        /// <summary>
        /// 乘算闪避率
        /// </summary>
        public int mult_evasion = int.MinValue;
        /// <summary>
        /// 乘算格挡
        /// </summary>
        public int mult_obstruct = int.MinValue;
        /// <summary>
        /// 乘算攻击强度
        /// </summary>
        public int mult_phy_atk = int.MinValue;
        /// <summary>
        /// 乘算总HP值
        /// </summary>
        public int mult_max_hp = int.MinValue;
        /// <summary>
        /// 乘算移动速度
        /// </summary>
        public int mult_move_speed = int.MinValue;
        
        /* ==================== 最终乘算属性 ==================== */
        
        /// <summary>
        /// 最终乘算攻速
        /// </summary>
        public int final_mult_atk_speed = int.MinValue;
        /// <summary>
        /// 最终乘算攻击强度
        /// </summary>
        public int final_mult_phy_atk = int.MinValue;
        
        /* ==================== 五属性 ==================== */
        
        /// <summary>
        /// HP
        /// </summary>
        public long hp = long.MinValue;
        /// <summary>
        /// 最大HP总值
        /// </summary>
        public long max_hp = long.MinValue;
        /// <summary>
        /// 初始最大HP总值
        /// </summary>
        public long init_max_hp = long.MinValue;
        /// <summary>
        /// 移动速度
        /// </summary>
        public int move_speed = int.MinValue;
        /// <summary>
        /// 固定伤害
        /// </summary>
        public int fix_dmg = int.MinValue;
        /// <summary>
        /// 对boss伤害
        /// </summary>
        public int fix_boss_dmg = int.MinValue;
        /// <summary>
        /// 对BOSS物理属性防御
        /// </summary>
        public int fix_boss_phy = int.MinValue;
        /// <summary>
        /// 攻速
        /// </summary>
        public int atk_speed = int.MinValue;
        /// <summary>
        /// 暴击率
        /// </summary>
        public int crit_mul = int.MinValue;
        /// <summary>
        /// Unlike crit_mul above, this field has no summary of its own. It is reached by the key
        /// "crit" in all three switches and, like its neighbours, starts at int.MinValue, so
        /// ContainsKey reports it absent until a value is written.
        /// </summary>
        public int crit = int.MinValue;
        /// <summary>
        /// 暴击
        /// </summary>
        public int crit_dmg = int.MinValue;
        /// <summary>
        /// 命中
        /// </summary>
        public int hit = int.MinValue;
        /// <summary>
        /// 闪避
        /// </summary>
        public int evasion = int.MinValue;
        /// <summary>
        /// 格挡
        /// </summary>
        public int obstruct = int.MinValue;
        /// <summary>
        /// 增伤
        /// </summary>
        public int dmg_increase = int.MinValue;
        /// <summary>
        /// 减伤
        /// </summary>
        public int dmg_reduce = int.MinValue;
        /// <summary>
        /// 暴击概率抗性
        /// </summary>
        public int crit_resist = int.MinValue;
        /// <summary>
        /// 暴击伤害抗性
        /// </summary>
        public int crit_dmg_resist = int.MinValue;
        /// <summary>
        /// 减速抗性
        /// </summary>
        public int reduce_move_speed_resist = int.MinValue;
        /// <summary>
        /// 攻击强度
        /// </summary>
        public int phy_atk = int.MinValue;
        
        /* ==================== 伤害类型 ==================== */
        
        /// <summary>
        /// 冰霜伤害
        /// </summary>
        public int ice_dmg = int.MinValue;
        /// <summary>
        /// 剧毒伤害
        /// </summary>
        public int poison_dmg = int.MinValue;
        /// <summary>
        /// 物理伤害
        /// </summary>
        public int phy_dmg = int.MinValue;
        
        /* ==================== 特殊属性 ==================== */
        
        /// <summary>
        /// 国王攻击
        /// </summary>
        public int king_atk = int.MinValue;
        /// <summary>
        /// 城墙固定伤害减免
        /// </summary>
        public int rampart_fix_dmg_reduce = int.MinValue;
        /// <summary>
        /// 城墙反伤
        /// </summary>
        public int rampart_beat_back = int.MinValue;
        /// <summary>
        /// 召唤物伤害减免
        /// </summary>
        public int summon_dmg_reduce = int.MinValue;
        /// <summary>
        /// 主角暴击
        /// </summary>
        public int major_role_crit = int.MinValue;
        /// <summary>
        /// 主角暴击伤害
        /// </summary>
        public int major_role_crit_dmg = int.MinValue;
        /// <summary>
        /// 主角攻速
        /// </summary>
        public int major_role_atk_speed = int.MinValue;
        /// <summary>
        /// 主角穿透
        /// </summary>
        public int major_role_penetrate = int.MinValue;
        /// <summary>
        /// 主角子弹
        /// </summary>
        public int major_role_bullet = int.MinValue;
        /// <summary>
        /// 主角眩晕概率
        /// </summary>
        public int major_role_dizzy_per = int.MinValue;
        /// <summary>
        /// 主角爆炸概率
        /// </summary>
        public int major_role_boom_per = int.MinValue;
        /// <summary>
        /// 主角能量消耗减少
        /// </summary>
        public int major_role_energy_cost_reduce = int.MinValue;
        /// <summary>
        /// 主角能量恢复增加
        /// </summary>
        public int major_role_energy_restore_increase = int.MinValue;
        /// <summary>
        /// 主角uBD
        /// </summary>
        public int major_role_update_bd = int.MinValue;
        /// <summary>
        /// 主角一点五倍伤害
        /// </summary>
        public int major_role_one_point_five = int.MinValue;
        /// <summary>
        /// 主角攻速
        /// </summary>
        public int major_role_atk_speed_per = int.MinValue;
        /// <summary>
        /// 主角多段攻击数量
        /// </summary>
        public int major_role_combo_num = int.MinValue;
        /// <summary>
        /// Has no summary of its own. It is an int stored under the key "major_role_fly_scale" in
        /// GetValue, SetValue and ContainsKey, and starts at int.MinValue, the marker the rest of
        /// the class treats as unset.
        /// </summary>
        public int major_role_fly_scale = int.MinValue;
        /// <summary>
        /// 主角伤害
        /// </summary>
        public int major_role_dmg = int.MinValue;
        /// <summary>
        /// 主角主动技能cd下降
        /// </summary>
        public int major_role_active = int.MinValue;
        /// <summary>
        /// 主角被动技能增强
        /// </summary>
        public int major_role_add_passive = int.MinValue;
        /// <summary>
        /// 主角技能cd上升
        /// </summary>
        public int major_role_cd_increase = int.MinValue;
        /// <summary>
        /// 万分比暴击概率增加(内部永不清零)
        /// </summary>
        public int ten_thousandth_crit = int.MinValue;
        /// <summary>
        /// 万分比伤害增加(内部永不清零)
        /// </summary>
        public int ten_thousandth_dmg_increase = int.MinValue;
        /// <summary>
        /// 全属性攻击
        /// </summary>
        public int all_atk = int.MinValue;
        /// <summary>
        /// 合伙人增伤
        /// </summary>
        public int cop_dmg_increase = int.MinValue;
        /// <summary>
        /// 合伙人增伤小怪
        /// </summary>
        public int cop_small_dmg_increase = int.MinValue;
        /// <summary>
        /// 合伙人增伤boss
        /// </summary>
        public int cop_boss_dmg_increase = int.MinValue;
        /// <summary>
        /// 对小怪怪造成额外增伤
        /// </summary>
        public int small_dmg_increase = int.MinValue;
        /// <summary>
        /// 对精英怪造成额外增伤
        /// </summary>
        public int elite_dmg_increase = int.MinValue;
        /// <summary>
        /// 对boss怪造成额外增伤
        /// </summary>
        public int boss_dmg_increase = int.MinValue;
        /// <summary>
        /// HP多的怪物造成额外增伤
        /// </summary>
        public int coin_high_hp_dmg_increase = int.MinValue;
        /// <summary>
        /// 移动速度快的怪物造成额外增伤
        /// </summary>
        public int coin_high_speed_dmg_increase = int.MinValue;
        /// <summary>
        /// 增加战斗类型额外伤害
        /// </summary>
        public int battle_type_dmg_increase = int.MinValue;
        /// <summary>
        /// 增加职业克制伤害
        /// </summary>
        public int career_dmg_increase = int.MinValue;
        /// <summary>
        /// 对2格敌人造成暴击
        /// </summary>
        public int two_grid_dmg_increase = int.MinValue;
        /// <summary>
        /// 对4个敌人造成暴击
        /// </summary>
        public int four_grid_dmg_increase = int.MinValue;
        /// <summary>
        /// 血量低于50%的敌人造成暴击
        /// </summary>
        public int half_hp_dmg_increase = int.MinValue;
        /// <summary>
        /// 对非克制攻击类型额外伤害加成
        /// </summary>
        public int not_restrain_dmg_increase = int.MinValue;
        /// <summary>
        /// 四格以上战斗伤害增益(豪情万丈)
        /// </summary>
        public int four_grid_dmg_battle_increase = int.MinValue;
        /// <summary>
        /// 未命中概率(扭曲符文)
        /// </summary>
        public int miss_prob = int.MinValue;
        /// <summary>
        /// 对中毒敌人增伤
        /// </summary>
        public int poison_extra_dmg_increase = int.MinValue;
        /// <summary>
        /// 对嘲讽或者冰冻敌人增伤
        /// </summary>
        public int sneer_or_frozen_extra_dmg_increase = int.MinValue;
        /// <summary>
        /// 攻击满血敌人一定暴击(增伤)
        /// </summary>
        public int atk_full_hp_crit = int.MinValue;
        /// <summary>
        /// 普通关卡全伤害增加
        /// </summary>
        public int total_dmg_amplify = int.MinValue;
        /// <summary>
        /// 主线副本全伤害增加
        /// </summary>
        public int mission_total_dmg_amplify = int.MinValue;
        /// <summary>
        /// 赚钱副本全伤害增加
        /// </summary>
        public int gold_dungeon_total_dmg_amplify = int.MinValue;
        /// <summary>
        /// 跨服竞技场伤害增加
        /// </summary>
        public int cross_pve_dmg_increase = int.MinValue;
        /// <summary>
        /// 跨服竞技场总伤害加成
        /// </summary>
        public int cross_pve_total_dmg_increase = int.MinValue;
        /// <summary>
        /// 副本伤害加成
        /// </summary>
        public int dungeon_dmg_increase = int.MinValue;
        /// <summary>
        /// 副本伤害减少
        /// </summary>
        public int dungeon_dmg_reduce = int.MinValue;
        /// <summary>
        /// 敌方三十秒后额外伤害增加
        /// </summary>
        public int thirty_hp_dmg_increase = int.MinValue;
        /// <summary>
        /// 暴击伤害计算中用到的系数
        /// </summary>
        public int crit_dmg_ratio = int.MinValue;
        /// <summary>
        /// 刺客刺伤害增加x1000
        /// </summary>
        public int hero_extra_dmg_factor = int.MinValue;
        /// <summary>
        /// 双元素怪额外伤害加成
        /// </summary>
        public int bnormal_hero_extra_dmg_factor = int.MinValue;
        /// <summary>
        /// 所受伤害增加
        /// </summary>
        public int total_dmg_increase = int.MinValue;
        /// <summary>
        /// 所受伤害减少
        /// </summary>
        public int total_dmg_reduce = int.MinValue;
        /// <summary>
        /// 所受小怪伤害增加
        /// </summary>
        public int total_small_dmg_increase = int.MinValue;
        /// <summary>
        /// 所受精英怪伤害增加
        /// </summary>
        public int total_elite_dmg_increase = int.MinValue;
        /// <summary>
        /// 所受boss伤害增加
        /// </summary>
        public int total_boss_dmg_increase = int.MinValue;
        /// <summary>
        /// 命中忽略敌人元素抵抗
        /// </summary>
        public int hit_ignore_all_resist = int.MinValue;
        /// <summary>
        /// 命中增加远程攻击者伤害
        /// </summary>
        public int hit_archer_dmg_increase = int.MinValue;
        /// <summary>
        /// 命中增加法师伤害
        /// </summary>
        public int hit_mage_dmg_increase = int.MinValue;
        /// <summary>
        /// 命中增加操控者伤害
        /// </summary>
        public int hit_controller_dmg_increase = int.MinValue;
        /// <summary>
        /// 命中增加战士伤害
        /// </summary>
        public int hit_warrior_dmg_increase = int.MinValue;
        /// <summary>
        /// 命中增加辅助伤害
        /// </summary>
        public int hit_support_dmg_increase = int.MinValue;
        /// <summary>
        /// 命中增加召唤者伤害
        /// </summary>
        public int hit_summon_dmg_increase = int.MinValue;
        /// <summary>
        /// 命中增加术士伤害
        /// </summary>
        public int hit_warlock_dmg_increase = int.MinValue;
        /// <summary>
        /// 火焰伤害抵抗
        /// </summary>
        public int fire_resist = int.MinValue;
        /// <summary>
        /// 冰霜伤害抵抗
        /// </summary>
        public int ice_resist = int.MinValue;
        /// <summary>
        /// 剧毒伤害抵抗
        /// </summary>
        public int poison_resist = int.MinValue;
        /// <summary>
        /// 雷电伤害抵抗
        /// </summary>
        public int thunder_resist = int.MinValue;
        /// <summary>
        /// 物理伤害抵抗
        /// </summary>
        public int phy_resist = int.MinValue;
        /// <summary>
        /// 免疫击飞
        /// </summary>
        public int immune_knockup = int.MinValue;
        /// <summary>
        /// 免疫冰冻
        /// </summary>
        public int immune_freeze = int.MinValue;
        /// <summary>
        /// 免疫火焰
        /// </summary>
        public int immune_burn = int.MinValue;
        /// <summary>
        /// 免疫麻痹
        /// </summary>
        public int immune_paralyze = int.MinValue;
        /// <summary>
        /// 免疫中毒
        /// </summary>
        public int immune_poison = int.MinValue;
        /// <summary>
        /// 免疫远程攻击
        /// </summary>
        public int immune_archer_dmg = int.MinValue;
        /// <summary>
        /// 免疫法师伤害
        /// </summary>
        public int immune_mage_dmg = int.MinValue;
        /// <summary>
        /// 免疫操控者伤害
        /// </summary>
        public int immune_controller_dmg = int.MinValue;
        /// <summary>
        /// 免疫战士伤害
        /// </summary>
        public int immune_warrior_dmg = int.MinValue;
        /// <summary>
        /// 免疫辅助伤害
        /// </summary>
        public int immune_support_dmg = int.MinValue;
        /// <summary>
        /// 免疫召唤者伤害
        /// </summary>
        public int immune_summon_dmg = int.MinValue;
        /// <summary>
        /// 免疫术士伤害
        /// </summary>
        public int immune_warlock_dmg = int.MinValue;
        /// <summary>
        /// 抗投掷
        /// </summary>
        public int projectile_resist = int.MinValue;
        /// <summary>
        /// 免疫击退
        /// </summary>
        public int immune_knockback = int.MinValue;
        /// <summary>
        /// 免疫地面持续攻击
        /// </summary>
        public int immune_ground_atk = int.MinValue;
        /// <summary>
        /// 减控制抵抗
        /// </summary>
        public int change_control_time = int.MinValue;
        /// <summary>
        /// 免疫眩晕
        /// </summary>
        public int immune_dizziness = int.MinValue;
        /// <summary>
        /// 免疫弹道伤害
        /// </summary>
        public int immune_ballistic_dmg = int.MinValue;
        /// <summary>
        /// 免疫天雷伤害
        /// </summary>
        public int immune_thunder_dmg = int.MinValue;
        /// <summary>
        /// 免疫寒冰伤害
        /// </summary>
        public int immune_ice_dmg = int.MinValue;
        /// <summary>
        /// 免疫火海伤害
        /// </summary>
        public int immune_fire_dmg = int.MinValue;
        /// <summary>
        /// 免疫剧毒伤害
        /// </summary>
        public int immune_poison_dmg = int.MinValue;
        /// <summary>
        /// 免疫物理伤害
        /// </summary>
        public int immune_phy_dmg = int.MinValue;
        /// <summary>
        /// 所有效果抵抗
        /// </summary>
        public int all_resist = int.MinValue;
        /// <summary>
        /// 眩晕抵抗
        /// </summary>
        public int dizziness_resist = int.MinValue;
        /// <summary>
        /// 冰冻抵抗
        /// </summary>
        public int frozen_resist = int.MinValue;
        /// <summary>
        /// 麻痹抵抗
        /// </summary>
        public int paralysis_resist = int.MinValue;
        /// <summary>
        /// 击退抵抗
        /// </summary>
        public int repel_resist = int.MinValue;
        /// <summary>
        /// 浮空抵抗
        /// </summary>
        public int levitate_resist = int.MinValue;
        /// <summary>
        /// 减速抵抗
        /// </summary>
        public int slow_resist = int.MinValue;
        /// <summary>
        /// 跟随移动抵抗
        /// </summary>
        public int follow_move_resist = int.MinValue;
        /// <summary>
        /// 传输抵抗
        /// </summary>
        public int transmit_resist = int.MinValue;
        /// <summary>
        /// 嘲讽抵抗
        /// </summary>
        public int sneer_resist = int.MinValue;
        /// <summary>
        /// 魅惑抵抗
        /// </summary>
        public int charm_resist = int.MinValue;
        /// <summary>
        /// 蜕变抵抗
        /// </summary>
        public int variant_resist = int.MinValue;
        /// <summary>
        /// 实际所有效果抵抗
        /// </summary>
        public int real_all_resist = int.MinValue;
        /// <summary>
        /// 实际眩晕抵抗
        /// </summary>
        public int real_dizziness_resist = int.MinValue;
        /// <summary>
        /// 实际冰冻抵抗
        /// </summary>
        public int real_frozen_resist = int.MinValue;
        /// <summary>
        /// 实际麻痹抵抗
        /// </summary>
        public int real_paralysis_resist = int.MinValue;
        /// <summary>
        /// 实际击退抵抗
        /// </summary>
        public int real_repel_resist = int.MinValue;
        /// <summary>
        /// 实际浮空抵抗
        /// </summary>
        public int real_levitate_resist = int.MinValue;
        /// <summary>
        /// 实际减速抵抗
        /// </summary>
        public int real_slow_resist = int.MinValue;
        /// <summary>
        /// 实际跟随移动抵抗
        /// </summary>
        public int real_follow_move_resist = int.MinValue;
        /// <summary>
        /// 实际传输抵抗
        /// </summary>
        public int real_transmit_resist = int.MinValue;
        /// <summary>
        /// 实际嘲讽抵抗
        /// </summary>
        public int real_sneer_resist = int.MinValue;
        /// <summary>
        /// 实际魅惑抵抗
        /// </summary>
        public int real_charm_resist = int.MinValue;
        /// <summary>
        /// 实际蜕变抵抗
        /// </summary>
        public int real_variant_resist = int.MinValue;
        /// <summary>
        /// 对远程攻击者额外伤害
        /// </summary>
        public int archer_dmg_increase = int.MinValue;
        /// <summary>
        /// 对战士额外伤害
        /// </summary>
        public int warrior_dmg_increase = int.MinValue;
        /// <summary>
        /// 对召唤者额外伤害
        /// </summary>
        public int summon_dmg_increase = int.MinValue;
        /// <summary>
        /// 对操控者额外伤害
        /// </summary>
        public int controller_dmg_increase = int.MinValue;
        /// <summary>
        /// 对辅助
        /// </summary>
        public int support_dmg_increase = int.MinValue;
        /// <summary>
        /// 对法师额外伤害
        /// </summary>
        public int mage_dmg_increase = int.MinValue;
        /// <summary>
        /// 对术士额外伤害
        /// </summary>
        public int warlock_dmg_increase = int.MinValue;
        /// <summary>
        /// 近战敌人伤害减少
        /// </summary>
        public int melee_dmg_reduce = int.MinValue;
        /// <summary>
        /// 远程敌人伤害减少
        /// </summary>
        public int remote_dmg_reduce = int.MinValue;
        /// <summary>
        /// 近战敌人伤害百分比减少
        /// </summary>
        public int melee_dmg_reduce_permil = int.MinValue;
        /// <summary>
        /// 远程敌人伤害百分比减少
        /// </summary>
        public int remote_dmg_reduce_permil = int.MinValue;
        /// <summary>
        /// 飞行敌人伤害减少
        /// </summary>
        public int fly_dmg_reduce_permil = int.MinValue;
        /// <summary>
        /// 肉盾敌人伤害减少
        /// </summary>
        public int meat_shield_dmg_reduce_permil = int.MinValue;
        /// <summary>
        /// 高速敌人伤害减少
        /// </summary>
        public int high_speed_dmg_reduce_permil = int.MinValue;
        /// <summary>
        /// 城墙伤害减少
        /// </summary>
        public int rampart_dmg_reduce_permil = int.MinValue;
        /// <summary>
        /// 城墙概率免疫攻击
        /// </summary>
        public int rampart_prob_immune_atk = int.MinValue;
        /// <summary>
        /// 碉堡概率无敌
        /// </summary>
        public int rampart_prob_invincible = int.MinValue;
        #endregion

        #region 反射获取关系接口
        
        /// <summary>
        /// 根据属性名获取属性值
        /// </summary>
        /// <param name="attrName">属性名</param>
        /// <returns>属性值</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public long GetValue(string attrName)
        {
            // Matches attrName by exact, case-sensitive string equality against the field names; a
            // null name matches no case and falls to the default branch. Each int field is widened
            // to long on return. Because the unset marker is returned as 0, the result alone
            // cannot tell an unset attribute from one explicitly set to 0. Call ContainsKey first
            // when that difference matters, as the indexer and TryGetValue do.
            switch (attrName)
            {
                // encryptMultNum is returned as stored with no marker check, because it is
                // declared without an initializer and so starts at 0 rather than int.MinValue. A
                // stored 0 comes back here as 0; only the string indexer replaces it with 1.
                case "encryptMultNum": return this.encryptMultNum;
                // Every int case below follows this pattern: int.MinValue is the unset marker and
                // reads as 0, and any other value passes through. For example, a fresh instance
                // returns 0 for base_phy_def; after SetValue("base_phy_def", 120) it returns 120,
                // and after SetValue("base_phy_def", 0) it also returns 0 while ContainsKey now
                // says true.
                case "base_phy_def": return this.base_phy_def == int.MinValue ? 0 : this.base_phy_def;
                case "base_magic_def": return this.base_magic_def == int.MinValue ? 0 : this.base_magic_def;
                case "base_atk_speed": return this.base_atk_speed == int.MinValue ? 0 : this.base_atk_speed;
                case "base_crit": return this.base_crit == int.MinValue ? 0 : this.base_crit;
                case "base_crit_dmg": return this.base_crit_dmg == int.MinValue ? 0 : this.base_crit_dmg;
                case "base_hit": return this.base_hit == int.MinValue ? 0 : this.base_hit;
                case "base_evasion": return this.base_evasion == int.MinValue ? 0 : this.base_evasion;
                case "base_obstruct": return this.base_obstruct == int.MinValue ? 0 : this.base_obstruct;
                case "base_phy_atk": return this.base_phy_atk == int.MinValue ? 0 : this.base_phy_atk;
                case "base_move_speed": return this.base_move_speed == int.MinValue ? 0 : this.base_move_speed;
                // The add_ cases read flat bonuses kept apart from the base_ values. Nothing in
                // this class combines base, add and mult values into a total, so any such sum is
                // formed by the caller from separate reads.
                case "add_phy_def": return this.add_phy_def == int.MinValue ? 0 : this.add_phy_def;
                case "add_magic_def": return this.add_magic_def == int.MinValue ? 0 : this.add_magic_def;
                case "add_atk_speed": return this.add_atk_speed == int.MinValue ? 0 : this.add_atk_speed;
                case "add_crit": return this.add_crit == int.MinValue ? 0 : this.add_crit;
                case "add_crit_dmg": return this.add_crit_dmg == int.MinValue ? 0 : this.add_crit_dmg;
                case "add_hit": return this.add_hit == int.MinValue ? 0 : this.add_hit;
                case "add_evasion": return this.add_evasion == int.MinValue ? 0 : this.add_evasion;
                case "add_obstruct": return this.add_obstruct == int.MinValue ? 0 : this.add_obstruct;
                case "add_phy_atk": return this.add_phy_atk == int.MinValue ? 0 : this.add_phy_atk;
                // add_fix_dmg, add_fix_boss_dmg and add_fix_boss_phy each have a same-named
                // counterpart without the add_ prefix further down. The two are separate fields,
                // and this case reads only the add_ one.
                case "add_fix_dmg": return this.add_fix_dmg == int.MinValue ? 0 : this.add_fix_dmg;
                case "add_fix_boss_dmg": return this.add_fix_boss_dmg == int.MinValue ? 0 : this.add_fix_boss_dmg;
                case "add_fix_boss_phy": return this.add_fix_boss_phy == int.MinValue ? 0 : this.add_fix_boss_phy;
                // add_max_hp is an int even though max_hp, hp and init_max_hp below are long, so
                // this bonus is limited to the int range while those totals are not.
                case "add_max_hp": return this.add_max_hp == int.MinValue ? 0 : this.add_max_hp;
                case "add_move_speed": return this.add_move_speed == int.MinValue ? 0 : this.add_move_speed;
                // The mult_ cases are stored and returned the same way as the base_ and add_
                // cases. This class applies no scale to them, so whatever unit a writer uses is
                // what a reader gets back.
                case "mult_phy_def": return this.mult_phy_def == int.MinValue ? 0 : this.mult_phy_def;
                case "mult_magic_def": return this.mult_magic_def == int.MinValue ? 0 : this.mult_magic_def;
                case "mult_atk_speed": return this.mult_atk_speed == int.MinValue ? 0 : this.mult_atk_speed;
                case "mult_crit": return this.mult_crit == int.MinValue ? 0 : this.mult_crit;
                case "mult_crit_dmg": return this.mult_crit_dmg == int.MinValue ? 0 : this.mult_crit_dmg;
                case "mult_hit": return this.mult_hit == int.MinValue ? 0 : this.mult_hit;
                case "mult_evasion": return this.mult_evasion == int.MinValue ? 0 : this.mult_evasion;
                case "mult_obstruct": return this.mult_obstruct == int.MinValue ? 0 : this.mult_obstruct;
                case "mult_phy_atk": return this.mult_phy_atk == int.MinValue ? 0 : this.mult_phy_atk;
                // mult_max_hp is an int multiplier stored apart from the long HP fields; reading
                // it does not look at max_hp.
                case "mult_max_hp": return this.mult_max_hp == int.MinValue ? 0 : this.mult_max_hp;
                case "mult_move_speed": return this.mult_move_speed == int.MinValue ? 0 : this.mult_move_speed;
                // Only two final_ multipliers exist, for attack speed and attack strength. Other
                // attributes have no final_ key here, so asking for one such as final_mult_crit
                // hits the default branch and returns 0.
                case "final_mult_atk_speed": return this.final_mult_atk_speed == int.MinValue ? 0 : this.final_mult_atk_speed;
                case "final_mult_phy_atk": return this.final_mult_phy_atk == int.MinValue ? 0 : this.final_mult_phy_atk;
                // The three HP cases test against long.MinValue because these fields are long, so
                // the int marker does not apply. An hp stored as int.MinValue (-2147483648) is
                // returned as that negative number, not as 0.
                case "hp": return this.hp == long.MinValue ? 0 : this.hp;
                case "max_hp": return this.max_hp == long.MinValue ? 0 : this.max_hp;
                case "init_max_hp": return this.init_max_hp == long.MinValue ? 0 : this.init_max_hp;
                // From move_speed on, the fields are int again and the int.MinValue test resumes.
                case "move_speed": return this.move_speed == int.MinValue ? 0 : this.move_speed;
                case "fix_dmg": return this.fix_dmg == int.MinValue ? 0 : this.fix_dmg;
                case "fix_boss_dmg": return this.fix_boss_dmg == int.MinValue ? 0 : this.fix_boss_dmg;
                case "fix_boss_phy": return this.fix_boss_phy == int.MinValue ? 0 : this.fix_boss_phy;
                case "atk_speed": return this.atk_speed == int.MinValue ? 0 : this.atk_speed;
                // crit and crit_mul are distinct fields under distinct keys, and reading one never
                // consults the other. The case order here differs from the field declaration
                // order, which has no effect because each case is matched by its exact string.
                case "crit": return this.crit == int.MinValue ? 0 : this.crit;
                case "crit_mul": return this.crit_mul == int.MinValue ? 0 : this.crit_mul;
                case "crit_dmg": return this.crit_dmg == int.MinValue ? 0 : this.crit_dmg;
                case "hit": return this.hit == int.MinValue ? 0 : this.hit;
                case "evasion": return this.evasion == int.MinValue ? 0 : this.evasion;
                case "obstruct": return this.obstruct == int.MinValue ? 0 : this.obstruct;
                // dmg_increase and dmg_reduce are separate keys; neither offsets the other here,
                // and each reads as 0 while unset.
                case "dmg_increase": return this.dmg_increase == int.MinValue ? 0 : this.dmg_increase;
                case "dmg_reduce": return this.dmg_reduce == int.MinValue ? 0 : this.dmg_reduce;
                case "crit_resist": return this.crit_resist == int.MinValue ? 0 : this.crit_resist;
                case "crit_dmg_resist": return this.crit_dmg_resist == int.MinValue ? 0 : this.crit_dmg_resist;
                // reduce_move_speed_resist is its own field, distinct from slow_resist and
                // real_slow_resist further down; each key reads only its own value.
                case "reduce_move_speed_resist": return this.reduce_move_speed_resist == int.MinValue ? 0 : this.reduce_move_speed_resist;
                case "phy_atk": return this.phy_atk == int.MinValue ? 0 : this.phy_atk;
                case "ice_dmg": return this.ice_dmg == int.MinValue ? 0 : this.ice_dmg;
                case "poison_dmg": return this.poison_dmg == int.MinValue ? 0 : this.poison_dmg;
                case "phy_dmg": return this.phy_dmg == int.MinValue ? 0 : this.phy_dmg;
                // The special-attribute cases start here. They follow the same marker-to-zero rule
                // and differ only in the field they read.
                case "king_atk": return this.king_atk == int.MinValue ? 0 : this.king_atk;
                case "rampart_fix_dmg_reduce": return this.rampart_fix_dmg_reduce == int.MinValue ? 0 : this.rampart_fix_dmg_reduce;
                case "rampart_beat_back": return this.rampart_beat_back == int.MinValue ? 0 : this.rampart_beat_back;
                case "summon_dmg_reduce": return this.summon_dmg_reduce == int.MinValue ? 0 : this.summon_dmg_reduce;
                // All major_role_ keys are independent ints. For instance, major_role_atk_speed
                // and major_role_atk_speed_per are separate fields, so writing one leaves the
                // other untouched, and still unset if it was never written.
                case "major_role_crit": return this.major_role_crit == int.MinValue ? 0 : this.major_role_crit;
                case "major_role_crit_dmg": return this.major_role_crit_dmg == int.MinValue ? 0 : this.major_role_crit_dmg;
                case "major_role_atk_speed": return this.major_role_atk_speed == int.MinValue ? 0 : this.major_role_atk_speed;
                // Count-like major_role_ values such as penetrate and bullet are returned as plain
                // ints with no lower bound, so a negative stored value comes back negative.
                case "major_role_penetrate": return this.major_role_penetrate == int.MinValue ? 0 : this.major_role_penetrate;
                case "major_role_bullet": return this.major_role_bullet == int.MinValue ? 0 : this.major_role_bullet;
                case "major_role_dizzy_per": return this.major_role_dizzy_per == int.MinValue ? 0 : this.major_role_dizzy_per;
                case "major_role_boom_per": return this.major_role_boom_per == int.MinValue ? 0 : this.major_role_boom_per;
                case "major_role_energy_cost_reduce": return this.major_role_energy_cost_reduce == int.MinValue ? 0 : this.major_role_energy_cost_reduce;
                case "major_role_energy_restore_increase": return this.major_role_energy_restore_increase == int.MinValue ? 0 : this.major_role_energy_restore_increase;
                case "major_role_update_bd": return this.major_role_update_bd == int.MinValue ? 0 : this.major_role_update_bd;
                case "major_role_one_point_five": return this.major_role_one_point_five == int.MinValue ? 0 : this.major_role_one_point_five;
                case "major_role_atk_speed_per": return this.major_role_atk_speed_per == int.MinValue ? 0 : this.major_role_atk_speed_per;
                case "major_role_combo_num": return this.major_role_combo_num == int.MinValue ? 0 : this.major_role_combo_num;
                case "major_role_fly_scale": return this.major_role_fly_scale == int.MinValue ? 0 : this.major_role_fly_scale;
                case "major_role_dmg": return this.major_role_dmg == int.MinValue ? 0 : this.major_role_dmg;
                case "major_role_active": return this.major_role_active == int.MinValue ? 0 : this.major_role_active;
                case "major_role_add_passive": return this.major_role_add_passive == int.MinValue ? 0 : this.major_role_add_passive;
                case "major_role_cd_increase": return this.major_role_cd_increase == int.MinValue ? 0 : this.major_role_cd_increase;
                // The two ten_thousandth_ values are read like any other int. The summary's note
                // that they are never cleared is not enforced here, and SetValue overwrites them
                // when called with their key.
                case "ten_thousandth_crit": return this.ten_thousandth_crit == int.MinValue ? 0 : this.ten_thousandth_crit;
                case "ten_thousandth_dmg_increase": return this.ten_thousandth_dmg_increase == int.MinValue ? 0 : this.ten_thousandth_dmg_increase;
                case "all_atk": return this.all_atk == int.MinValue ? 0 : this.all_atk;
                // The three cop_ keys are independent ints; cop_dmg_increase is not added to the
                // small or boss variants when those are read.
                case "cop_dmg_increase": return this.cop_dmg_increase == int.MinValue ? 0 : this.cop_dmg_increase;
                case "cop_small_dmg_increase": return this.cop_small_dmg_increase == int.MinValue ? 0 : this.cop_small_dmg_increase;
                case "cop_boss_dmg_increase": return this.cop_boss_dmg_increase == int.MinValue ? 0 : this.cop_boss_dmg_increase;
                // small_, elite_ and boss_dmg_increase have matching total_..._dmg_increase keys
                // below. Those are separate fields and are not combined here.
                case "small_dmg_increase": return this.small_dmg_increase == int.MinValue ? 0 : this.small_dmg_increase;
                case "elite_dmg_increase": return this.elite_dmg_increase == int.MinValue ? 0 : this.elite_dmg_increase;
                case "boss_dmg_increase": return this.boss_dmg_increase == int.MinValue ? 0 : this.boss_dmg_increase;
                case "coin_high_hp_dmg_increase": return this.coin_high_hp_dmg_increase == int.MinValue ? 0 : this.coin_high_hp_dmg_increase;
                case "coin_high_speed_dmg_increase": return this.coin_high_speed_dmg_increase == int.MinValue ? 0 : this.coin_high_speed_dmg_increase;
                case "battle_type_dmg_increase": return this.battle_type_dmg_increase == int.MinValue ? 0 : this.battle_type_dmg_increase;
                case "career_dmg_increase": return this.career_dmg_increase == int.MinValue ? 0 : this.career_dmg_increase;
                // The two_grid and four_grid damage keys are separate from
                // four_grid_dmg_battle_increase; each read returns only its own field.
                case "two_grid_dmg_increase": return this.two_grid_dmg_increase == int.MinValue ? 0 : this.two_grid_dmg_increase;
                case "four_grid_dmg_increase": return this.four_grid_dmg_increase == int.MinValue ? 0 : this.four_grid_dmg_increase;
                case "half_hp_dmg_increase": return this.half_hp_dmg_increase == int.MinValue ? 0 : this.half_hp_dmg_increase;
                case "not_restrain_dmg_increase": return this.not_restrain_dmg_increase == int.MinValue ? 0 : this.not_restrain_dmg_increase;
                case "four_grid_dmg_battle_increase": return this.four_grid_dmg_battle_increase == int.MinValue ? 0 : this.four_grid_dmg_battle_increase;
                // miss_prob is returned raw after the marker check. This class does no clamping to
                // any probability range, so an out-of-range stored value comes back unchanged.
                case "miss_prob": return this.miss_prob == int.MinValue ? 0 : this.miss_prob;
                case "poison_extra_dmg_increase": return this.poison_extra_dmg_increase == int.MinValue ? 0 : this.poison_extra_dmg_increase;
                case "sneer_or_frozen_extra_dmg_increase": return this.sneer_or_frozen_extra_dmg_increase == int.MinValue ? 0 : this.sneer_or_frozen_extra_dmg_increase;
                case "atk_full_hp_crit": return this.atk_full_hp_crit == int.MinValue ? 0 : this.atk_full_hp_crit;
                // The amplify and cross_pve keys are read without regard to any game mode;
                // choosing which one applies is left to the caller.
                case "total_dmg_amplify": return this.total_dmg_amplify == int.MinValue ? 0 : this.total_dmg_amplify;
                case "mission_total_dmg_amplify": return this.mission_total_dmg_amplify == int.MinValue ? 0 : this.mission_total_dmg_amplify;
                case "gold_dungeon_total_dmg_amplify": return this.gold_dungeon_total_dmg_amplify == int.MinValue ? 0 : this.gold_dungeon_total_dmg_amplify;
                case "cross_pve_dmg_increase": return this.cross_pve_dmg_increase == int.MinValue ? 0 : this.cross_pve_dmg_increase;
                case "cross_pve_total_dmg_increase": return this.cross_pve_total_dmg_increase == int.MinValue ? 0 : this.cross_pve_total_dmg_increase;
                case "dungeon_dmg_increase": return this.dungeon_dmg_increase == int.MinValue ? 0 : this.dungeon_dmg_increase;
                case "dungeon_dmg_reduce": return this.dungeon_dmg_reduce == int.MinValue ? 0 : this.dungeon_dmg_reduce;
                case "thirty_hp_dmg_increase": return this.thirty_hp_dmg_increase == int.MinValue ? 0 : this.thirty_hp_dmg_increase;
                // crit_dmg_ratio is returned raw, and an unset one reads as 0. A caller that
                // multiplies by it therefore gets 0 for an entity that never had it written,
                // unlike encryptMultNum, which the indexer lifts to 1.
                case "crit_dmg_ratio": return this.crit_dmg_ratio == int.MinValue ? 0 : this.crit_dmg_ratio;
                case "hero_extra_dmg_factor": return this.hero_extra_dmg_factor == int.MinValue ? 0 : this.hero_extra_dmg_factor;
                case "bnormal_hero_extra_dmg_factor": return this.bnormal_hero_extra_dmg_factor == int.MinValue ? 0 : this.bnormal_hero_extra_dmg_factor;
                // total_dmg_increase and total_dmg_reduce are read independently of dmg_increase
                // and dmg_reduce above.
                case "total_dmg_increase": return this.total_dmg_increase == int.MinValue ? 0 : this.total_dmg_increase;
                case "total_dmg_reduce": return this.total_dmg_reduce == int.MinValue ? 0 : this.total_dmg_reduce;
                case "total_small_dmg_increase": return this.total_small_dmg_increase == int.MinValue ? 0 : this.total_small_dmg_increase;
                case "total_elite_dmg_increase": return this.total_elite_dmg_increase == int.MinValue ? 0 : this.total_elite_dmg_increase;
                case "total_boss_dmg_increase": return this.total_boss_dmg_increase == int.MinValue ? 0 : this.total_boss_dmg_increase;
                // The hit_ cases read ints tied to the hit attribute by name only; this method
                // does not check hit before returning them.
                case "hit_ignore_all_resist": return this.hit_ignore_all_resist == int.MinValue ? 0 : this.hit_ignore_all_resist;
                case "hit_archer_dmg_increase": return this.hit_archer_dmg_increase == int.MinValue ? 0 : this.hit_archer_dmg_increase;
                case "hit_mage_dmg_increase": return this.hit_mage_dmg_increase == int.MinValue ? 0 : this.hit_mage_dmg_increase;
                case "hit_controller_dmg_increase": return this.hit_controller_dmg_increase == int.MinValue ? 0 : this.hit_controller_dmg_increase;
                case "hit_warrior_dmg_increase": return this.hit_warrior_dmg_increase == int.MinValue ? 0 : this.hit_warrior_dmg_increase;
                case "hit_support_dmg_increase": return this.hit_support_dmg_increase == int.MinValue ? 0 : this.hit_support_dmg_increase;
                case "hit_summon_dmg_increase": return this.hit_summon_dmg_increase == int.MinValue ? 0 : this.hit_summon_dmg_increase;
                case "hit_warlock_dmg_increase": return this.hit_warlock_dmg_increase == int.MinValue ? 0 : this.hit_warlock_dmg_increase;
                // The elemental resist cases start here. fire_resist and thunder_resist have keys
                // even though the damage-type fields include no fire or thunder damage field.
                case "fire_resist": return this.fire_resist == int.MinValue ? 0 : this.fire_resist;
                case "ice_resist": return this.ice_resist == int.MinValue ? 0 : this.ice_resist;
                case "poison_resist": return this.poison_resist == int.MinValue ? 0 : this.poison_resist;
                case "thunder_resist": return this.thunder_resist == int.MinValue ? 0 : this.thunder_resist;
                case "phy_resist": return this.phy_resist == int.MinValue ? 0 : this.phy_resist;
                // The immune_ attributes are ints, not bools. This method returns whatever number
                // was stored, and an unset one reads as 0, just like one explicitly set to 0.
                case "immune_knockup": return this.immune_knockup == int.MinValue ? 0 : this.immune_knockup;
                case "immune_freeze": return this.immune_freeze == int.MinValue ? 0 : this.immune_freeze;
                case "immune_burn": return this.immune_burn == int.MinValue ? 0 : this.immune_burn;
                case "immune_paralyze": return this.immune_paralyze == int.MinValue ? 0 : this.immune_paralyze;
                case "immune_poison": return this.immune_poison == int.MinValue ? 0 : this.immune_poison;
                case "immune_archer_dmg": return this.immune_archer_dmg == int.MinValue ? 0 : this.immune_archer_dmg;
                case "immune_mage_dmg": return this.immune_mage_dmg == int.MinValue ? 0 : this.immune_mage_dmg;
                case "immune_controller_dmg": return this.immune_controller_dmg == int.MinValue ? 0 : this.immune_controller_dmg;
                case "immune_warrior_dmg": return this.immune_warrior_dmg == int.MinValue ? 0 : this.immune_warrior_dmg;
                case "immune_support_dmg": return this.immune_support_dmg == int.MinValue ? 0 : this.immune_support_dmg;
                case "immune_summon_dmg": return this.immune_summon_dmg == int.MinValue ? 0 : this.immune_summon_dmg;
                case "immune_warlock_dmg": return this.immune_warlock_dmg == int.MinValue ? 0 : this.immune_warlock_dmg;
                // projectile_resist sits among the immune_ keys but is an ordinary int, read like
                // the rest.
                case "projectile_resist": return this.projectile_resist == int.MinValue ? 0 : this.projectile_resist;
                case "immune_knockback": return this.immune_knockback == int.MinValue ? 0 : this.immune_knockback;
                case "immune_ground_atk": return this.immune_ground_atk == int.MinValue ? 0 : this.immune_ground_atk;
                // change_control_time is read as a raw int. No sign convention is enforced here,
                // so a negative stored value is returned negative.
                case "change_control_time": return this.change_control_time == int.MinValue ? 0 : this.change_control_time;
                case "immune_dizziness": return this.immune_dizziness == int.MinValue ? 0 : this.immune_dizziness;
                case "immune_ballistic_dmg": return this.immune_ballistic_dmg == int.MinValue ? 0 : this.immune_ballistic_dmg;
                case "immune_thunder_dmg": return this.immune_thunder_dmg == int.MinValue ? 0 : this.immune_thunder_dmg;
                case "immune_ice_dmg": return this.immune_ice_dmg == int.MinValue ? 0 : this.immune_ice_dmg;
                case "immune_fire_dmg": return this.immune_fire_dmg == int.MinValue ? 0 : this.immune_fire_dmg;
                case "immune_poison_dmg": return this.immune_poison_dmg == int.MinValue ? 0 : this.immune_poison_dmg;
                case "immune_phy_dmg": return this.immune_phy_dmg == int.MinValue ? 0 : this.immune_phy_dmg;
                // all_resist is not added to the individual effect resists that follow; each key
                // returns its own field only.
                case "all_resist": return this.all_resist == int.MinValue ? 0 : this.all_resist;
                case "dizziness_resist": return this.dizziness_resist == int.MinValue ? 0 : this.dizziness_resist;
                case "frozen_resist": return this.frozen_resist == int.MinValue ? 0 : this.frozen_resist;
                case "paralysis_resist": return this.paralysis_resist == int.MinValue ? 0 : this.paralysis_resist;
                case "repel_resist": return this.repel_resist == int.MinValue ? 0 : this.repel_resist;
                case "levitate_resist": return this.levitate_resist == int.MinValue ? 0 : this.levitate_resist;
                case "slow_resist": return this.slow_resist == int.MinValue ? 0 : this.slow_resist;
                case "follow_move_resist": return this.follow_move_resist == int.MinValue ? 0 : this.follow_move_resist;
                case "transmit_resist": return this.transmit_resist == int.MinValue ? 0 : this.transmit_resist;
                case "sneer_resist": return this.sneer_resist == int.MinValue ? 0 : this.sneer_resist;
                case "charm_resist": return this.charm_resist == int.MinValue ? 0 : this.charm_resist;
                case "variant_resist": return this.variant_resist == int.MinValue ? 0 : this.variant_resist;
                // Each real_ resist is its own field, independent of the same-named resist without
                // the prefix. Reading real_all_resist never looks at all_resist, so any relation
                // between them is kept by whoever writes them.
                case "real_all_resist": return this.real_all_resist == int.MinValue ? 0 : this.real_all_resist;
                case "real_dizziness_resist": return this.real_dizziness_resist == int.MinValue ? 0 : this.real_dizziness_resist;
                case "real_frozen_resist": return this.real_frozen_resist == int.MinValue ? 0 : this.real_frozen_resist;
                case "real_paralysis_resist": return this.real_paralysis_resist == int.MinValue ? 0 : this.real_paralysis_resist;
                case "real_repel_resist": return this.real_repel_resist == int.MinValue ? 0 : this.real_repel_resist;
                case "real_levitate_resist": return this.real_levitate_resist == int.MinValue ? 0 : this.real_levitate_resist;
                case "real_slow_resist": return this.real_slow_resist == int.MinValue ? 0 : this.real_slow_resist;
                case "real_follow_move_resist": return this.real_follow_move_resist == int.MinValue ? 0 : this.real_follow_move_resist;
                case "real_transmit_resist": return this.real_transmit_resist == int.MinValue ? 0 : this.real_transmit_resist;
                case "real_sneer_resist": return this.real_sneer_resist == int.MinValue ? 0 : this.real_sneer_resist;
                case "real_charm_resist": return this.real_charm_resist == int.MinValue ? 0 : this.real_charm_resist;
                case "real_variant_resist": return this.real_variant_resist == int.MinValue ? 0 : this.real_variant_resist;
                // These per-class damage increases are separate from the hit_ variants above, even
                // where the class word matches.
                case "archer_dmg_increase": return this.archer_dmg_increase == int.MinValue ? 0 : this.archer_dmg_increase;
                case "warrior_dmg_increase": return this.warrior_dmg_increase == int.MinValue ? 0 : this.warrior_dmg_increase;
                case "summon_dmg_increase": return this.summon_dmg_increase == int.MinValue ? 0 : this.summon_dmg_increase;
                case "controller_dmg_increase": return this.controller_dmg_increase == int.MinValue ? 0 : this.controller_dmg_increase;
                case "support_dmg_increase": return this.support_dmg_increase == int.MinValue ? 0 : this.support_dmg_increase;
                case "mage_dmg_increase": return this.mage_dmg_increase == int.MinValue ? 0 : this.mage_dmg_increase;
                case "warlock_dmg_increase": return this.warlock_dmg_increase == int.MinValue ? 0 : this.warlock_dmg_increase;
                // melee_dmg_reduce and melee_dmg_reduce_permil are separate fields with separate
                // keys, and the class does no conversion between the plain and per-mille forms.
                case "melee_dmg_reduce": return this.melee_dmg_reduce == int.MinValue ? 0 : this.melee_dmg_reduce;
                case "remote_dmg_reduce": return this.remote_dmg_reduce == int.MinValue ? 0 : this.remote_dmg_reduce;
                case "melee_dmg_reduce_permil": return this.melee_dmg_reduce_permil == int.MinValue ? 0 : this.melee_dmg_reduce_permil;
                case "remote_dmg_reduce_permil": return this.remote_dmg_reduce_permil == int.MinValue ? 0 : this.remote_dmg_reduce_permil;
                case "fly_dmg_reduce_permil": return this.fly_dmg_reduce_permil == int.MinValue ? 0 : this.fly_dmg_reduce_permil;
                case "meat_shield_dmg_reduce_permil": return this.meat_shield_dmg_reduce_permil == int.MinValue ? 0 : this.meat_shield_dmg_reduce_permil;
                case "high_speed_dmg_reduce_permil": return this.high_speed_dmg_reduce_permil == int.MinValue ? 0 : this.high_speed_dmg_reduce_permil;
                case "rampart_dmg_reduce_permil": return this.rampart_dmg_reduce_permil == int.MinValue ? 0 : this.rampart_dmg_reduce_permil;
                case "rampart_prob_immune_atk": return this.rampart_prob_immune_atk == int.MinValue ? 0 : this.rampart_prob_immune_atk;
                // This is the last named case. A field added after rampart_prob_invincible needs a
                // case here, in SetValue and in ContainsKey; otherwise this method returns 0 for
                // it through the default branch.
                case "rampart_prob_invincible": return this.rampart_prob_invincible == int.MinValue ? 0 : this.rampart_prob_invincible;
                // Any name not listed, including a misspelt one or null, returns 0 with no log.
                // That result is indistinguishable from an unset attribute, which is why the
                // indexer checks ContainsKey and logs before calling here.
                default: return 0;
            }
        }

        /// <summary>
        /// 根据属性名设置属性值
        /// </summary>
        /// <param name="attrName">属性名</param>
        /// <param name="value">属性值</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetValue(string attrName, long value)
        {
            // Uses the same exact-string matching as GetValue, but with no default branch: an
            // unknown or null name makes the call do nothing and report nothing. No marker check
            // is made on the way in, so writing int.MinValue to an int attribute, or long.MinValue
            // to hp, max_hp or init_max_hp, returns it to the unset state seen by ContainsKey.
            switch (attrName)
            {
                case "encryptMultNum":
// The long argument is narrowed to int with a plain cast, which in C#'s default unchecked context
// keeps the low 32 bits. Writing 0 here makes the indexer read 1 and TryGetValue report false.
this.encryptMultNum = (int)value;
 
                    // C# does not allow falling through from one non-empty case to the next, so
                    // every assignment ends with a break, and the method then returns with no
                    // other effect.
                    break;
                case "base_phy_def":
// Narrowing works the same way for every int field. SetValue("base_phy_def", 4294967396) stores
// 100, and 3000000000 stores -1294967296. The value 2147483648 narrows to int.MinValue itself, so
// that write leaves the attribute reading as unset.
this.base_phy_def = (int)value;
 
                    break;
                case "base_magic_def":
this.base_magic_def = (int)value;
 
                    break;
                case "base_atk_speed":
this.base_atk_speed = (int)value;
 
                    break;
                case "base_crit":
this.base_crit = (int)value;
 
                    break;
                case "base_crit_dmg":
this.base_crit_dmg = (int)value;
 
                    break;
                case "base_hit":
this.base_hit = (int)value;
 
                    break;
                case "base_evasion":
this.base_evasion = (int)value;
 
                    break;
                case "base_obstruct":
this.base_obstruct = (int)value;
 
                    break;
                case "base_phy_atk":
// base_phy_atk is written alone. phy_atk, add_phy_atk, mult_phy_atk and final_mult_phy_atk keep
// their current values, so phy_atk does not change when this key is written.
this.base_phy_atk = (int)value;
 
                    break;
                case "base_move_speed":
this.base_move_speed = (int)value;
 
                    break;
                case "add_phy_def":
// add_ fields are overwritten, not accumulated: calling SetValue("add_phy_def", 30) twice stores
// 30, not 60. A caller adding a bonus must read, add and write back itself.
this.add_phy_def = (int)value;
 
                    break;
                case "add_magic_def":
this.add_magic_def = (int)value;
 
                    break;
                case "add_atk_speed":
this.add_atk_speed = (int)value;
 
                    break;
                case "add_crit":
this.add_crit = (int)value;
 
                    break;
                case "add_crit_dmg":
this.add_crit_dmg = (int)value;
 
                    break;
                case "add_hit":
this.add_hit = (int)value;
 
                    break;
                case "add_evasion":
this.add_evasion = (int)value;
 
                    break;
                case "add_obstruct":
this.add_obstruct = (int)value;
 
                    break;
                case "add_phy_atk":
this.add_phy_atk = (int)value;
 
                    break;
                case "add_fix_dmg":
this.add_fix_dmg = (int)value;
 
                    break;
                case "add_fix_boss_dmg":
// Narrowing applies here as elsewhere: a value such as 4294967396 is stored as 100.
this.add_fix_boss_dmg = (int)value;
 
                    break;
                case "add_fix_boss_phy":
this.add_fix_boss_phy = (int)value;
 
                    break;
                case "add_max_hp":
// add_max_hp is narrowed to int like the other add_ fields, so a bonus above 2147483647 wraps even
// though max_hp itself is stored as long.
this.add_max_hp = (int)value;
 
                    break;
                case "add_move_speed":
this.add_move_speed = (int)value;
 
                    break;
                case "mult_phy_def":
// mult_ fields follow the same narrowing and overwrite rules, and no scale is applied on the way
// in.
this.mult_phy_def = (int)value;
 
                    break;
                case "mult_magic_def":
this.mult_magic_def = (int)value;
 
                    break;
                case "mult_atk_speed":
this.mult_atk_speed = (int)value;
 
                    break;
                case "mult_crit":
this.mult_crit = (int)value;
 
                    break;
                case "mult_crit_dmg":
this.mult_crit_dmg = (int)value;
 
                    break;
                case "mult_hit":
this.mult_hit = (int)value;
 
                    break;
                case "mult_evasion":
this.mult_evasion = (int)value;
 
                    break;
                case "mult_obstruct":
this.mult_obstruct = (int)value;
 
                    break;
                case "mult_phy_atk":
this.mult_phy_atk = (int)value;
 
                    break;
                case "mult_max_hp":
// Writing mult_max_hp has no effect on max_hp or hp; those long fields change only through their
// own keys.
this.mult_max_hp = (int)value;
 
                    break;
                case "mult_move_speed":
this.mult_move_speed = (int)value;
 
                    break;
                case "final_mult_atk_speed":
// final_mult_atk_speed and final_mult_phy_atk are the only final_ keys this method recognises;
// other final_ names are ignored.
this.final_mult_atk_speed = (int)value;
 
                    break;
                case "final_mult_phy_atk":
this.final_mult_phy_atk = (int)value;
 
                    break;
                case "hp":
// The HP fields take the long argument without a cast, so the full long range is kept:
// SetValue("hp", 5000000000) stores 5000000000. Only long.MinValue marks hp as unset.
this.hp = value;
 
                    break;
                case "max_hp":
// max_hp is written independently of hp. Setting it neither clamps nor moves hp, so any rule that
// hp stays at or below max_hp is kept by the caller.
this.max_hp = value;
 
                    break;
                case "init_max_hp":
// init_max_hp is a third, separate long; nothing here copies max_hp into it.
this.init_max_hp = value;
 
                    break;
                case "move_speed":
// move_speed goes back to the int cast. It is separate from base_move_speed, add_move_speed and
// mult_move_speed, none of which this write touches.
this.move_speed = (int)value;
 
                    break;
                case "fix_dmg":
this.fix_dmg = (int)value;
 
                    break;
                case "fix_boss_dmg":
this.fix_boss_dmg = (int)value;
 
                    break;
                case "fix_boss_phy":
this.fix_boss_phy = (int)value;
 
                    break;
                case "atk_speed":
this.atk_speed = (int)value;
 
                    break;
                case "crit":
// Writes only crit; crit_mul and the base_, add_ and mult_ crit fields keep their values.
this.crit = (int)value;
 
                    break;
                case "crit_mul":
// crit_mul is the field the summary labels as crit rate. It is written under its own key and does
// not update crit.
this.crit_mul = (int)value;
 
                    break;
                case "crit_dmg":
this.crit_dmg = (int)value;
 
                    break;
                case "hit":
this.hit = (int)value;
 
                    break;
                case "evasion":
this.evasion = (int)value;
 
                    break;
                case "obstruct":
this.obstruct = (int)value;
 
                    break;
                case "dmg_increase":
// dmg_increase is overwritten in place. To stack increases, read the current value through
// GetValue or the indexer, add to it, and write it back.
this.dmg_increase = (int)value;
 
                    break;
                case "dmg_reduce":
this.dmg_reduce = (int)value;
 
                    break;
                case "crit_resist":
this.crit_resist = (int)value;
 
                    break;
                case "crit_dmg_resist":
this.crit_dmg_resist = (int)value;
 
                    break;
                case "reduce_move_speed_resist":
this.reduce_move_speed_resist = (int)value;
 
                    break;
                case "phy_atk":
// phy_atk is set directly; it is not derived here from base_phy_atk, add_phy_atk or the
// multipliers.
this.phy_atk = (int)value;
 
                    break;
                case "ice_dmg":
this.ice_dmg = (int)value;
 
                    break;
                case "poison_dmg":
this.poison_dmg = (int)value;
 
                    break;
                case "phy_dmg":
this.phy_dmg = (int)value;
 
                    break;
                case "king_atk":
this.king_atk = (int)value;
 
                    break;
                case "rampart_fix_dmg_reduce":
this.rampart_fix_dmg_reduce = (int)value;
 
                    break;
                case "rampart_beat_back":
this.rampart_beat_back = (int)value;
 
                    break;
                case "summon_dmg_reduce":
this.summon_dmg_reduce = (int)value;
 
                    break;
                case "major_role_crit":
// major_role_ writes follow the int narrowing rule and replace the previous value.
this.major_role_crit = (int)value;
 
                    break;
                case "major_role_crit_dmg":
this.major_role_crit_dmg = (int)value;
 
                    break;
                case "major_role_atk_speed":
this.major_role_atk_speed = (int)value;
 
                    break;
                case "major_role_penetrate":
this.major_role_penetrate = (int)value;
 
                    break;
                case "major_role_bullet":
this.major_role_bullet = (int)value;
 
                    break;
                case "major_role_dizzy_per":
this.major_role_dizzy_per = (int)value;
 
                    break;
                case "major_role_boom_per":
this.major_role_boom_per = (int)value;
 
                    break;
                case "major_role_energy_cost_reduce":
this.major_role_energy_cost_reduce = (int)value;
 
                    break;
                case "major_role_energy_restore_increase":
this.major_role_energy_restore_increase = (int)value;
 
                    break;
                case "major_role_update_bd":
this.major_role_update_bd = (int)value;
 
                    break;
                case "major_role_one_point_five":
this.major_role_one_point_five = (int)value;
 
                    break;
                case "major_role_atk_speed_per":
this.major_role_atk_speed_per = (int)value;
 
                    break;
                case "major_role_combo_num":
this.major_role_combo_num = (int)value;
 
                    break;
                case "major_role_fly_scale":
this.major_role_fly_scale = (int)value;
 
                    break;
                case "major_role_dmg":
this.major_role_dmg = (int)value;
 
                    break;
                case "major_role_active":
this.major_role_active = (int)value;
 
                    break;
                case "major_role_add_passive":
this.major_role_add_passive = (int)value;
 
                    break;
                case "major_role_cd_increase":
this.major_role_cd_increase = (int)value;
 
                    break;
                case "ten_thousandth_crit":
// SetValue overwrites ten_thousandth_crit like any other field; nothing else in this class resets
// it.
this.ten_thousandth_crit = (int)value;
 
                    break;
                case "ten_thousandth_dmg_increase":
this.ten_thousandth_dmg_increase = (int)value;
 
                    break;
                case "all_atk":
this.all_atk = (int)value;
 
                    break;
                case "cop_dmg_increase":
// cop_dmg_increase is written on its own; the small and boss variants below keep their values.
this.cop_dmg_increase = (int)value;
 
                    break;
                case "cop_small_dmg_increase":
this.cop_small_dmg_increase = (int)value;
 
                    break;
                case "cop_boss_dmg_increase":
this.cop_boss_dmg_increase = (int)value;
 
                    break;
                case "small_dmg_increase":
this.small_dmg_increase = (int)value;
 
                    break;
                case "elite_dmg_increase":
this.elite_dmg_increase = (int)value;
 
                    break;
                case "boss_dmg_increase":
this.boss_dmg_increase = (int)value;
 
                    break;
                case "coin_high_hp_dmg_increase":
this.coin_high_hp_dmg_increase = (int)value;
 
                    break;
                case "coin_high_speed_dmg_increase":
this.coin_high_speed_dmg_increase = (int)value;
 
                    break;
                case "battle_type_dmg_increase":
this.battle_type_dmg_increase = (int)value;
 
                    break;
                case "career_dmg_increase":
this.career_dmg_increase = (int)value;
 
                    break;
                case "two_grid_dmg_increase":
this.two_grid_dmg_increase = (int)value;
 
                    break;
                case "four_grid_dmg_increase":
this.four_grid_dmg_increase = (int)value;
 
                    break;
                case "half_hp_dmg_increase":
this.half_hp_dmg_increase = (int)value;
 
                    break;
                case "not_restrain_dmg_increase":
this.not_restrain_dmg_increase = (int)value;
 
                    break;
                case "four_grid_dmg_battle_increase":
this.four_grid_dmg_battle_increase = (int)value;
 
                    break;
                case "miss_prob":
// No range check is applied: a miss_prob outside whatever range readers expect is stored as given,
// after int narrowing.
this.miss_prob = (int)value;
 
                    break;
                case "poison_extra_dmg_increase":
this.poison_extra_dmg_increase = (int)value;
 
                    break;
                case "sneer_or_frozen_extra_dmg_increase":
this.sneer_or_frozen_extra_dmg_increase = (int)value;
 
                    break;
                case "atk_full_hp_crit":
this.atk_full_hp_crit = (int)value;
 
                    break;
                case "total_dmg_amplify":
// Each amplify key is written independently; setting total_dmg_amplify leaves the mission and gold
// dungeon amplifies untouched.
this.total_dmg_amplify = (int)value;
 
                    break;
                case "mission_total_dmg_amplify":
this.mission_total_dmg_amplify = (int)value;
 
                    break;
                case "gold_dungeon_total_dmg_amplify":
this.gold_dungeon_total_dmg_amplify = (int)value;
 
                    break;
                case "cross_pve_dmg_increase":
this.cross_pve_dmg_increase = (int)value;
 
                    break;
                case "cross_pve_total_dmg_increase":
this.cross_pve_total_dmg_increase = (int)value;
 
                    break;
                case "dungeon_dmg_increase":
this.dungeon_dmg_increase = (int)value;
 
                    break;
                case "dungeon_dmg_reduce":
this.dungeon_dmg_reduce = (int)value;
 
                    break;
                case "thirty_hp_dmg_increase":
this.thirty_hp_dmg_increase = (int)value;
 
                    break;
                case "crit_dmg_ratio":
this.crit_dmg_ratio = (int)value;
 
                    break;
                case "hero_extra_dmg_factor":
this.hero_extra_dmg_factor = (int)value;
 
                    break;
                case "bnormal_hero_extra_dmg_factor":
this.bnormal_hero_extra_dmg_factor = (int)value;
 
                    break;
                case "total_dmg_increase":
// total_dmg_increase and total_dmg_reduce are separate from dmg_increase and dmg_reduce; writing
// one pair does not touch the other.
this.total_dmg_increase = (int)value;
 
                    break;
                case "total_dmg_reduce":
this.total_dmg_reduce = (int)value;
 
                    break;
                case "total_small_dmg_increase":
this.total_small_dmg_increase = (int)value;
 
                    break;
                case "total_elite_dmg_increase":
this.total_elite_dmg_increase = (int)value;
 
                    break;
                case "total_boss_dmg_increase":
this.total_boss_dmg_increase = (int)value;
 
                    break;
                case "hit_ignore_all_resist":
this.hit_ignore_all_resist = (int)value;
 
                    break;
                case "hit_archer_dmg_increase":
this.hit_archer_dmg_increase = (int)value;
 
                    break;
                case "hit_mage_dmg_increase":
this.hit_mage_dmg_increase = (int)value;
 
                    break;
                case "hit_controller_dmg_increase":
this.hit_controller_dmg_increase = (int)value;
 
                    break;
                case "hit_warrior_dmg_increase":
this.hit_warrior_dmg_increase = (int)value;
 
                    break;
                case "hit_support_dmg_increase":
this.hit_support_dmg_increase = (int)value;
 
                    break;
                case "hit_summon_dmg_increase":
this.hit_summon_dmg_increase = (int)value;
 
                    break;
                case "hit_warlock_dmg_increase":
this.hit_warlock_dmg_increase = (int)value;
 
                    break;
                case "fire_resist":
// Elemental resists are ints written directly; writing fire_resist changes neither all_resist nor
// real_all_resist.
this.fire_resist = (int)value;
 
                    break;
                case "ice_resist":
this.ice_resist = (int)value;
 
                    break;
                case "poison_resist":
this.poison_resist = (int)value;
 
                    break;
                case "thunder_resist":
this.thunder_resist = (int)value;
 
                    break;
                case "phy_resist":
this.phy_resist = (int)value;
 
                    break;
                case "immune_knockup":
// immune_ fields accept any int, not just 0 or 1, and a reader gets back whatever was stored.
this.immune_knockup = (int)value;
 
                    break;
                case "immune_freeze":
this.immune_freeze = (int)value;
 
                    break;
                case "immune_burn":
this.immune_burn = (int)value;
 
                    break;
                case "immune_paralyze":
this.immune_paralyze = (int)value;
 
                    break;
                case "immune_poison":
this.immune_poison = (int)value;
 
                    break;
                case "immune_archer_dmg":
this.immune_archer_dmg = (int)value;
 
                    break;
                case "immune_mage_dmg":
this.immune_mage_dmg = (int)value;
 
                    break;
                case "immune_controller_dmg":
this.immune_controller_dmg = (int)value;
 
                    break;
                case "immune_warrior_dmg":
this.immune_warrior_dmg = (int)value;
 
                    break;
                case "immune_support_dmg":
this.immune_support_dmg = (int)value;
 
                    break;
                case "immune_summon_dmg":
this.immune_summon_dmg = (int)value;
 
                    break;
                case "immune_warlock_dmg":
this.immune_warlock_dmg = (int)value;
 
                    break;
                case "projectile_resist":
this.projectile_resist = (int)value;
 
                    break;
                case "immune_knockback":
this.immune_knockback = (int)value;
 
                    break;
                case "immune_ground_atk":
this.immune_ground_atk = (int)value;
 
                    break;
                case "change_control_time":
// change_control_time is stored as given after narrowing, including negative numbers.
this.change_control_time = (int)value;
 
                    break;
                case "immune_dizziness":
this.immune_dizziness = (int)value;
 
                    break;
                case "immune_ballistic_dmg":
this.immune_ballistic_dmg = (int)value;
 
                    break;
                case "immune_thunder_dmg":
this.immune_thunder_dmg = (int)value;
 
                    break;
                case "immune_ice_dmg":
this.immune_ice_dmg = (int)value;
 
                    break;
                case "immune_fire_dmg":
this.immune_fire_dmg = (int)value;
 
                    break;
                case "immune_poison_dmg":
this.immune_poison_dmg = (int)value;
 
                    break;
                case "immune_phy_dmg":
this.immune_phy_dmg = (int)value;
 
                    break;
                case "all_resist":
// all_resist is written on its own; the individual resists such as dizziness_resist are not
// recomputed from it.
this.all_resist = (int)value;
 
                    break;
                case "dizziness_resist":
this.dizziness_resist = (int)value;
 
                    break;
                case "frozen_resist":
this.frozen_resist = (int)value;
 
                    break;
                case "paralysis_resist":
this.paralysis_resist = (int)value;
 
                    break;
                case "repel_resist":
this.repel_resist = (int)value;
 
                    break;
                case "levitate_resist":
this.levitate_resist = (int)value;
 
                    break;
                case "slow_resist":
this.slow_resist = (int)value;
 
                    break;
                case "follow_move_resist":
this.follow_move_resist = (int)value;
 
                    break;
                case "transmit_resist":
this.transmit_resist = (int)value;
 
                    break;
                case "sneer_resist":
this.sneer_resist = (int)value;
 
                    break;
                case "charm_resist":
this.charm_resist = (int)value;
 
                    break;
                case "variant_resist":
this.variant_resist = (int)value;
 
                    break;
                case "real_all_resist":
// Writing a real_ resist leaves its plain counterpart unchanged, and the reverse holds for the
// plain resist cases above.
this.real_all_resist = (int)value;
 
                    break;
                case "real_dizziness_resist":
this.real_dizziness_resist = (int)value;
 
                    break;
                case "real_frozen_resist":
this.real_frozen_resist = (int)value;
 
                    break;
                case "real_paralysis_resist":
this.real_paralysis_resist = (int)value;
 
                    break;
                case "real_repel_resist":
this.real_repel_resist = (int)value;
 
                    break;
                case "real_levitate_resist":
this.real_levitate_resist = (int)value;
 
                    break;
                case "real_slow_resist":
this.real_slow_resist = (int)value;
 
                    break;
                case "real_follow_move_resist":
this.real_follow_move_resist = (int)value;
 
                    break;
                case "real_transmit_resist":
this.real_transmit_resist = (int)value;
 
                    break;
                case "real_sneer_resist":
this.real_sneer_resist = (int)value;
 
                    break;
                case "real_charm_resist":
this.real_charm_resist = (int)value;
 
                    break;
                case "real_variant_resist":
this.real_variant_resist = (int)value;
 
                    break;
                case "archer_dmg_increase":
// The per-class damage increases are written independently of the hit_ variants with the same
// class word.
this.archer_dmg_increase = (int)value;
 
                    break;
                case "warrior_dmg_increase":
this.warrior_dmg_increase = (int)value;
 
                    break;
                case "summon_dmg_increase":
this.summon_dmg_increase = (int)value;
 
                    break;
                case "controller_dmg_increase":
this.controller_dmg_increase = (int)value;
 
                    break;
                case "support_dmg_increase":
this.support_dmg_increase = (int)value;
 
                    break;
                case "mage_dmg_increase":
this.mage_dmg_increase = (int)value;
 
                    break;
                case "warlock_dmg_increase":
this.warlock_dmg_increase = (int)value;
 
                    break;
                case "melee_dmg_reduce":
this.melee_dmg_reduce = (int)value;
 
                    break;
                case "remote_dmg_reduce":
this.remote_dmg_reduce = (int)value;
 
                    break;
                case "melee_dmg_reduce_permil":
// Per-mille fields are stored as plain ints; no division by 1000 happens here.
this.melee_dmg_reduce_permil = (int)value;
 
                    break;
                case "remote_dmg_reduce_permil":
this.remote_dmg_reduce_permil = (int)value;
 
                    break;
                case "fly_dmg_reduce_permil":
this.fly_dmg_reduce_permil = (int)value;
 
                    break;
                case "meat_shield_dmg_reduce_permil":
this.meat_shield_dmg_reduce_permil = (int)value;
 
                    break;
                case "high_speed_dmg_reduce_permil":
this.high_speed_dmg_reduce_permil = (int)value;
 
                    break;
                case "rampart_dmg_reduce_permil":
this.rampart_dmg_reduce_permil = (int)value;
 
                    break;
                case "rampart_prob_immune_atk":
this.rampart_prob_immune_atk = (int)value;
 
                    break;
                case "rampart_prob_invincible":
// This is the final case. A name that reaches the end of the switch without a match falls out
// silently, leaving every field unchanged.
this.rampart_prob_invincible = (int)value;
 
                    break;
            }
        }

        /// <summary>
        /// 计算当前是否包含属性
        /// </summary>
        /// <param name="attrName">属性名</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool ContainsKey(string attrName)
        {
            // Reports whether an attribute has been written with something other than its unset
            // marker. Zero counts as present: after SetValue("base_hit", 0) this returns true
            // while GetValue returns 0. Unknown and null names return false.
            switch (attrName)
            {
                // encryptMultNum has no marker, so it always reports present, even on a fresh
                // instance where it is still 0. TryGetValue adds its own zero check because of
                // this.
                case "encryptMultNum": return true;
                // A new instance returns false here; SetValue("base_phy_def", 5) makes it true,
                // and SetValue("base_phy_def", int.MinValue) makes it false again.
                case "base_phy_def": return this.base_phy_def != int.MinValue;
                case "base_magic_def": return this.base_magic_def != int.MinValue;
                case "base_atk_speed": return this.base_atk_speed != int.MinValue;
                case "base_crit": return this.base_crit != int.MinValue;
                case "base_crit_dmg": return this.base_crit_dmg != int.MinValue;
                case "base_hit": return this.base_hit != int.MinValue;
                case "base_evasion": return this.base_evasion != int.MinValue;
                case "base_obstruct": return this.base_obstruct != int.MinValue;
                case "base_phy_atk": return this.base_phy_atk != int.MinValue;
                case "base_move_speed": return this.base_move_speed != int.MinValue;
                // add_ presence is independent of base_ presence: a bonus can be present while the
                // base value is still unset, and the other way round.
                case "add_phy_def": return this.add_phy_def != int.MinValue;
                case "add_magic_def": return this.add_magic_def != int.MinValue;
                case "add_atk_speed": return this.add_atk_speed != int.MinValue;
                case "add_crit": return this.add_crit != int.MinValue;
                case "add_crit_dmg": return this.add_crit_dmg != int.MinValue;
                case "add_hit": return this.add_hit != int.MinValue;
                case "add_evasion": return this.add_evasion != int.MinValue;
                case "add_obstruct": return this.add_obstruct != int.MinValue;
                case "add_phy_atk": return this.add_phy_atk != int.MinValue;
                case "add_fix_dmg": return this.add_fix_dmg != int.MinValue;
                case "add_fix_boss_dmg": return this.add_fix_boss_dmg != int.MinValue;
                case "add_fix_boss_phy": return this.add_fix_boss_phy != int.MinValue;
                case "add_max_hp": return this.add_max_hp != int.MinValue;
                case "add_move_speed": return this.add_move_speed != int.MinValue;
                // A multiplier written as 0 is present. A reader that treats a missing multiplier
                // differently from a zero one should test here first.
                case "mult_phy_def": return this.mult_phy_def != int.MinValue;
                case "mult_magic_def": return this.mult_magic_def != int.MinValue;
                case "mult_atk_speed": return this.mult_atk_speed != int.MinValue;
                case "mult_crit": return this.mult_crit != int.MinValue;
                case "mult_crit_dmg": return this.mult_crit_dmg != int.MinValue;
                case "mult_hit": return this.mult_hit != int.MinValue;
                case "mult_evasion": return this.mult_evasion != int.MinValue;
                case "mult_obstruct": return this.mult_obstruct != int.MinValue;
                case "mult_phy_atk": return this.mult_phy_atk != int.MinValue;
                case "mult_max_hp": return this.mult_max_hp != int.MinValue;
                case "mult_move_speed": return this.mult_move_speed != int.MinValue;
                case "final_mult_atk_speed": return this.final_mult_atk_speed != int.MinValue;
                case "final_mult_phy_atk": return this.final_mult_phy_atk != int.MinValue;
                // HP presence is tested against long.MinValue, so writing int.MinValue to hp makes
                // it present with the value -2147483648.
                case "hp": return this.hp != long.MinValue;
                case "max_hp": return this.max_hp != long.MinValue;
                // init_max_hp presence is independent of max_hp; writing max_hp does not make this
                // true.
                case "init_max_hp": return this.init_max_hp != long.MinValue;
                case "move_speed": return this.move_speed != int.MinValue;
                case "fix_dmg": return this.fix_dmg != int.MinValue;
                case "fix_boss_dmg": return this.fix_boss_dmg != int.MinValue;
                case "fix_boss_phy": return this.fix_boss_phy != int.MinValue;
                case "atk_speed": return this.atk_speed != int.MinValue;
                // crit and crit_mul are tracked separately; one being present says nothing about
                // the other.
                case "crit": return this.crit != int.MinValue;
                case "crit_mul": return this.crit_mul != int.MinValue;
                case "crit_dmg": return this.crit_dmg != int.MinValue;
                case "hit": return this.hit != int.MinValue;
                case "evasion": return this.evasion != int.MinValue;
                case "obstruct": return this.obstruct != int.MinValue;
                // dmg_increase can be present with the value 0, and TryGetValue returns true for
                // it in that state.
                case "dmg_increase": return this.dmg_increase != int.MinValue;
                case "dmg_reduce": return this.dmg_reduce != int.MinValue;
                case "crit_resist": return this.crit_resist != int.MinValue;
                case "crit_dmg_resist": return this.crit_dmg_resist != int.MinValue;
                case "reduce_move_speed_resist": return this.reduce_move_speed_resist != int.MinValue;
                case "phy_atk": return this.phy_atk != int.MinValue;
                case "ice_dmg": return this.ice_dmg != int.MinValue;
                case "poison_dmg": return this.poison_dmg != int.MinValue;
                case "phy_dmg": return this.phy_dmg != int.MinValue;
                case "king_atk": return this.king_atk != int.MinValue;
                case "rampart_fix_dmg_reduce": return this.rampart_fix_dmg_reduce != int.MinValue;
                case "rampart_beat_back": return this.rampart_beat_back != int.MinValue;
                case "summon_dmg_reduce": return this.summon_dmg_reduce != int.MinValue;
                case "major_role_crit": return this.major_role_crit != int.MinValue;
                case "major_role_crit_dmg": return this.major_role_crit_dmg != int.MinValue;
                case "major_role_atk_speed": return this.major_role_atk_speed != int.MinValue;
                case "major_role_penetrate": return this.major_role_penetrate != int.MinValue;
                case "major_role_bullet": return this.major_role_bullet != int.MinValue;
                case "major_role_dizzy_per": return this.major_role_dizzy_per != int.MinValue;
                case "major_role_boom_per": return this.major_role_boom_per != int.MinValue;
                case "major_role_energy_cost_reduce": return this.major_role_energy_cost_reduce != int.MinValue;
                case "major_role_energy_restore_increase": return this.major_role_energy_restore_increase != int.MinValue;
                case "major_role_update_bd": return this.major_role_update_bd != int.MinValue;
                case "major_role_one_point_five": return this.major_role_one_point_five != int.MinValue;
                case "major_role_atk_speed_per": return this.major_role_atk_speed_per != int.MinValue;
                case "major_role_combo_num": return this.major_role_combo_num != int.MinValue;
                case "major_role_fly_scale": return this.major_role_fly_scale != int.MinValue;
                case "major_role_dmg": return this.major_role_dmg != int.MinValue;
                case "major_role_active": return this.major_role_active != int.MinValue;
                case "major_role_add_passive": return this.major_role_add_passive != int.MinValue;
                case "major_role_cd_increase": return this.major_role_cd_increase != int.MinValue;
                // The ten_thousandth_ fields use the same marker test. Once written with any value
                // other than int.MinValue, they stay present unless rewritten with the marker.
                case "ten_thousandth_crit": return this.ten_thousandth_crit != int.MinValue;
                case "ten_thousandth_dmg_increase": return this.ten_thousandth_dmg_increase != int.MinValue;
                // Like every int key except encryptMultNum, all_atk is present only after a write
                // of something other than int.MinValue.
                case "all_atk": return this.all_atk != int.MinValue;
                case "cop_dmg_increase": return this.cop_dmg_increase != int.MinValue;
                case "cop_small_dmg_increase": return this.cop_small_dmg_increase != int.MinValue;
                case "cop_boss_dmg_increase": return this.cop_boss_dmg_increase != int.MinValue;
                case "small_dmg_increase": return this.small_dmg_increase != int.MinValue;
                case "elite_dmg_increase": return this.elite_dmg_increase != int.MinValue;
                case "boss_dmg_increase": return this.boss_dmg_increase != int.MinValue;
                case "coin_high_hp_dmg_increase": return this.coin_high_hp_dmg_increase != int.MinValue;
                case "coin_high_speed_dmg_increase": return this.coin_high_speed_dmg_increase != int.MinValue;
                case "battle_type_dmg_increase": return this.battle_type_dmg_increase != int.MinValue;
                case "career_dmg_increase": return this.career_dmg_increase != int.MinValue;
                case "two_grid_dmg_increase": return this.two_grid_dmg_increase != int.MinValue;
                case "four_grid_dmg_increase": return this.four_grid_dmg_increase != int.MinValue;
                case "half_hp_dmg_increase": return this.half_hp_dmg_increase != int.MinValue;
                case "not_restrain_dmg_increase": return this.not_restrain_dmg_increase != int.MinValue;
                case "four_grid_dmg_battle_increase": return this.four_grid_dmg_battle_increase != int.MinValue;
                case "miss_prob": return this.miss_prob != int.MinValue;
                case "poison_extra_dmg_increase": return this.poison_extra_dmg_increase != int.MinValue;
                case "sneer_or_frozen_extra_dmg_increase": return this.sneer_or_frozen_extra_dmg_increase != int.MinValue;
                case "atk_full_hp_crit": return this.atk_full_hp_crit != int.MinValue;
                case "total_dmg_amplify": return this.total_dmg_amplify != int.MinValue;
                case "mission_total_dmg_amplify": return this.mission_total_dmg_amplify != int.MinValue;
                case "gold_dungeon_total_dmg_amplify": return this.gold_dungeon_total_dmg_amplify != int.MinValue;
                case "cross_pve_dmg_increase": return this.cross_pve_dmg_increase != int.MinValue;
                case "cross_pve_total_dmg_increase": return this.cross_pve_total_dmg_increase != int.MinValue;
                case "dungeon_dmg_increase": return this.dungeon_dmg_increase != int.MinValue;
                case "dungeon_dmg_reduce": return this.dungeon_dmg_reduce != int.MinValue;
                case "thirty_hp_dmg_increase": return this.thirty_hp_dmg_increase != int.MinValue;
                case "crit_dmg_ratio": return this.crit_dmg_ratio != int.MinValue;
                case "hero_extra_dmg_factor": return this.hero_extra_dmg_factor != int.MinValue;
                case "bnormal_hero_extra_dmg_factor": return this.bnormal_hero_extra_dmg_factor != int.MinValue;
                case "total_dmg_increase": return this.total_dmg_increase != int.MinValue;
                case "total_dmg_reduce": return this.total_dmg_reduce != int.MinValue;
                case "total_small_dmg_increase": return this.total_small_dmg_increase != int.MinValue;
                case "total_elite_dmg_increase": return this.total_elite_dmg_increase != int.MinValue;
                case "total_boss_dmg_increase": return this.total_boss_dmg_increase != int.MinValue;
                case "hit_ignore_all_resist": return this.hit_ignore_all_resist != int.MinValue;
                case "hit_archer_dmg_increase": return this.hit_archer_dmg_increase != int.MinValue;
                case "hit_mage_dmg_increase": return this.hit_mage_dmg_increase != int.MinValue;
                case "hit_controller_dmg_increase": return this.hit_controller_dmg_increase != int.MinValue;
                case "hit_warrior_dmg_increase": return this.hit_warrior_dmg_increase != int.MinValue;
                case "hit_support_dmg_increase": return this.hit_support_dmg_increase != int.MinValue;
                case "hit_summon_dmg_increase": return this.hit_summon_dmg_increase != int.MinValue;
                case "hit_warlock_dmg_increase": return this.hit_warlock_dmg_increase != int.MinValue;
                case "fire_resist": return this.fire_resist != int.MinValue;
                case "ice_resist": return this.ice_resist != int.MinValue;
                case "poison_resist": return this.poison_resist != int.MinValue;
                case "thunder_resist": return this.thunder_resist != int.MinValue;
                case "phy_resist": return this.phy_resist != int.MinValue;
                // An immune_ field written as 0 reports present, even though GetValue returns 0
                // for it, the same as for an unset one.
                case "immune_knockup": return this.immune_knockup != int.MinValue;
                case "immune_freeze": return this.immune_freeze != int.MinValue;
                case "immune_burn": return this.immune_burn != int.MinValue;
                case "immune_paralyze": return this.immune_paralyze != int.MinValue;
                case "immune_poison": return this.immune_poison != int.MinValue;
                case "immune_archer_dmg": return this.immune_archer_dmg != int.MinValue;
                case "immune_mage_dmg": return this.immune_mage_dmg != int.MinValue;
                case "immune_controller_dmg": return this.immune_controller_dmg != int.MinValue;
                case "immune_warrior_dmg": return this.immune_warrior_dmg != int.MinValue;
                case "immune_support_dmg": return this.immune_support_dmg != int.MinValue;
                case "immune_summon_dmg": return this.immune_summon_dmg != int.MinValue;
                case "immune_warlock_dmg": return this.immune_warlock_dmg != int.MinValue;
                case "projectile_resist": return this.projectile_resist != int.MinValue;
                case "immune_knockback": return this.immune_knockback != int.MinValue;
                case "immune_ground_atk": return this.immune_ground_atk != int.MinValue;
                case "change_control_time": return this.change_control_time != int.MinValue;
                case "immune_dizziness": return this.immune_dizziness != int.MinValue;
                case "immune_ballistic_dmg": return this.immune_ballistic_dmg != int.MinValue;
                case "immune_thunder_dmg": return this.immune_thunder_dmg != int.MinValue;
                case "immune_ice_dmg": return this.immune_ice_dmg != int.MinValue;
                case "immune_fire_dmg": return this.immune_fire_dmg != int.MinValue;
                case "immune_poison_dmg": return this.immune_poison_dmg != int.MinValue;
                case "immune_phy_dmg": return this.immune_phy_dmg != int.MinValue;
                // all_resist and each individual resist are tracked separately; one being present
                // does not make the others present.
                case "all_resist": return this.all_resist != int.MinValue;
                case "dizziness_resist": return this.dizziness_resist != int.MinValue;
                case "frozen_resist": return this.frozen_resist != int.MinValue;
                case "paralysis_resist": return this.paralysis_resist != int.MinValue;
                case "repel_resist": return this.repel_resist != int.MinValue;
                case "levitate_resist": return this.levitate_resist != int.MinValue;
                case "slow_resist": return this.slow_resist != int.MinValue;
                case "follow_move_resist": return this.follow_move_resist != int.MinValue;
                case "transmit_resist": return this.transmit_resist != int.MinValue;
                case "sneer_resist": return this.sneer_resist != int.MinValue;
                case "charm_resist": return this.charm_resist != int.MinValue;
                case "variant_resist": return this.variant_resist != int.MinValue;
                // real_ resists have their own presence, separate from the plain resists above.
                case "real_all_resist": return this.real_all_resist != int.MinValue;
                case "real_dizziness_resist": return this.real_dizziness_resist != int.MinValue;
                case "real_frozen_resist": return this.real_frozen_resist != int.MinValue;
                case "real_paralysis_resist": return this.real_paralysis_resist != int.MinValue;
                case "real_repel_resist": return this.real_repel_resist != int.MinValue;
                case "real_levitate_resist": return this.real_levitate_resist != int.MinValue;
                case "real_slow_resist": return this.real_slow_resist != int.MinValue;
                case "real_follow_move_resist": return this.real_follow_move_resist != int.MinValue;
                case "real_transmit_resist": return this.real_transmit_resist != int.MinValue;
                case "real_sneer_resist": return this.real_sneer_resist != int.MinValue;
                case "real_charm_resist": return this.real_charm_resist != int.MinValue;
                case "real_variant_resist": return this.real_variant_resist != int.MinValue;
                case "archer_dmg_increase": return this.archer_dmg_increase != int.MinValue;
                case "warrior_dmg_increase": return this.warrior_dmg_increase != int.MinValue;
                case "summon_dmg_increase": return this.summon_dmg_increase != int.MinValue;
                case "controller_dmg_increase": return this.controller_dmg_increase != int.MinValue;
                case "support_dmg_increase": return this.support_dmg_increase != int.MinValue;
                case "mage_dmg_increase": return this.mage_dmg_increase != int.MinValue;
                case "warlock_dmg_increase": return this.warlock_dmg_increase != int.MinValue;
                case "melee_dmg_reduce": return this.melee_dmg_reduce != int.MinValue;
                case "remote_dmg_reduce": return this.remote_dmg_reduce != int.MinValue;
                case "melee_dmg_reduce_permil": return this.melee_dmg_reduce_permil != int.MinValue;
                case "remote_dmg_reduce_permil": return this.remote_dmg_reduce_permil != int.MinValue;
                case "fly_dmg_reduce_permil": return this.fly_dmg_reduce_permil != int.MinValue;
                case "meat_shield_dmg_reduce_permil": return this.meat_shield_dmg_reduce_permil != int.MinValue;
                case "high_speed_dmg_reduce_permil": return this.high_speed_dmg_reduce_permil != int.MinValue;
                case "rampart_dmg_reduce_permil": return this.rampart_dmg_reduce_permil != int.MinValue;
                case "rampart_prob_immune_atk": return this.rampart_prob_immune_atk != int.MinValue;
                // This is the last named key. The key list here must match GetValue and SetValue;
                // otherwise the indexer would log a missing attribute for a name that still reads
                // and writes, or the reverse.
                case "rampart_prob_invincible": return this.rampart_prob_invincible != int.MinValue;
                // Names not in the list, including null, are reported absent, and the indexer then
                // logs them as errors.
                default: return false;
            }
        }

        /// <summary>
        /// 获取一个属性(对外接口)
        /// </summary>
        /// <param name="attrName">属性名</param>
        public long this[string attrName]
        {
            // The inlining attribute is only a hint to the JIT; the getter behaves the same either
            // way.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                // The presence check only decides whether to log. The read still goes ahead
                // afterwards, so an unset or unknown attribute yields a value rather than an
                // exception.
                if (!this.ContainsKey(attrName))
                {
                    // The message names the requested key. An attribute that exists but is still
                    // unset is logged the same way as a misspelt name, because ContainsKey returns
                    // false for both.
                    PrintUtils.LogError($"EntityAttrDataInfo.this[attrName[{attrName}]] 不存在");
                }

                // For the logged cases this read gives 0, since GetValue maps unset markers and
                // unknown names alike to 0.
                var value = this.GetValue(attrName);
                
                // encryptMultNum is the only key given special treatment. A stored 0, including
                // the initial value of a fresh instance, is replaced by 1, the neutral factor, so
                // a caller multiplying or dividing by it gets the operand back unchanged and never
                // divides by zero.
                if (attrName == "encryptMultNum" && 0 == value)
                {
                    // Only this read path substitutes 1; GetValue itself still returns 0, and any
                    // other stored value, including a negative one, passes through unchanged.
                    return 1; 
                }

                // All other keys return GetValue's result as is, widened to long for int fields.
                return value;
            }
            // The setter delegates straight to SetValue, so it narrows int fields the same way.
            // Unlike the getter, it ignores unknown names without logging.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set => this.SetValue(attrName, value);
        }

        /// <summary>
        /// 获取当前属性的值，若未设置则不设置
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool TryGetValue(string attrName, out long value)
        {
            // Unlike the indexer, this never logs. A false result tells the caller the attribute
            // is unknown, unset, or encryptMultNum holding 0.
            if (ContainsKey(attrName))
            {
                // ContainsKey has already ruled out the unset marker, so this is a real stored
                // value, possibly 0.
                value = GetValue(attrName);

                // ContainsKey always reports encryptMultNum present, so its zero is caught here
                // instead. The method returns false while value has already been set to 0, the
                // opposite of the indexer, which returns 1 for the same state.
                if (attrName == "encryptMultNum" && 0 == value)
                {
                    return false; 
                }
                
                // Any other present attribute succeeds, including one explicitly set to 0: after
                // SetValue("dmg_increase", 0) this returns true with value 0.
                return true;
            }

            // An out parameter must be assigned on every path, so unset and unknown attributes get
            // 0 here, matching what GetValue would give.
            value = 0;

            return false;
        }
        
        #endregion

        /// <summary>
        /// 复制一份当前属性信息(值拷贝)
        /// </summary>
        /// <returns>属性信息副本</returns>
        public EntityAttrDataInfo Clone()
        {
            // MemberwiseClone copies every field by value, and all fields of this class are int or
            // long, so the copy shares no state. SetValue on the clone leaves the original
            // unchanged, including each field's set or unset state.
            return (EntityAttrDataInfo) this.MemberwiseClone();
        }
    }
}
