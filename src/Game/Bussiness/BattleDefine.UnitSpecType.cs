/*
 * Lists the team spec-attr ids used as keys when a side's spec attrs are read. The first eleven
 * members take implicit values in declaration order, while the rest take their value from the
 * KvData attr id named on the right, so a KvData id and the member here reach the same dictionary
 * entry. Only the value counts at the lookup, so renaming a member leaves lookups unchanged, but
 * changing a right-hand side changes which attr is read.
 */
namespace Game.Bussiness
{
    public partial class BattleDefine
    {
        /// <summary>
        /// Team spec-attr ids, the keys of BattleHeroEchoAttributeCtrl.dicGroupIndexSpecAttr
        /// (read through GetSpecAttr / IsExistSpecAttr).
        /// </summary>
        public enum UnitSpecType
        {
            // These values are placeholders; they must be matched to the config tables' ids.
            air_attack_dmg_reduce_pct,
            close_range_attack_dmg_reduce_pct,
            elite_dmg_reduce_pct,
            long_range_extra_dmg_reduce_pct,
            notori_crush_bone_hammer_damage_val,
            roarance_beat_back,
            strategies_for_enemies_with_fire_attribute,
            strategies_for_enemies_with_thunder_attribute,
            strategy_increase_frozen_ice_monster_dmg,
            strategy_increase_poison_monster_dmg,
            tank_attack_dmg_reduce_pct,

            // The ids below are the spec attrs of KvData.AttrNameToId (AssetConfig.cs) whose
            // meaning matches the reading site in BattleHitResultCtrl.
            sun_iron_creeper_crit = KvData.AttrNameToId.critical_hit_bonus, // bonus hit on crit
            summon_sword_immune_miss = KvData.AttrNameToId.dodge_damage_bonus, // bonus hit on miss
            /// <summary>
            /// The early-waves member reads the three-gate attr, while
            /// strategy_for_early_monsters_increase further down reads the one-gate attr, so the
            /// two are separate keys.
            /// </summary>
            strategy_for_early_waves_increase = KvData.AttrNameToId.three_gate_dmg_increase,
            above_70_hp_target_dmg_increase = KvData.AttrNameToId.hp_high_70_dmg_increase,
            elite_boss_dmg_increase = KvData.AttrNameToId.elite_boss_damage_increase,
            increase_dmg_received_by_targets_frozen_by_four = KvData.AttrNameToId.debuffed_enemy_damage_increase,
            /// <summary>
            /// The six role_non_monster members each alias one ignore-resist attr, one per element
            /// plus phy; the career member takes ignore_all_resist.
            /// </summary>
            role_non_monster_ice_resist_ingnore = KvData.AttrNameToId.ignore_ice_resist,
            role_non_monster_fire_resist_ingnore = KvData.AttrNameToId.ignore_fire_resist,
            role_non_monster_poison_resist_ingnore = KvData.AttrNameToId.ignore_poison_resist,
            role_non_monster_thunder_resist_ingnore = KvData.AttrNameToId.ignore_thunder_resist,
            role_non_monster_phy_resist_ingnore = KvData.AttrNameToId.ignore_phy_resist,
            role_non_monster_career_resist_ingnore = KvData.AttrNameToId.ignore_all_resist,
            /// <summary>
            /// These five members alias the per-career ignore-resist attrs, one each for warrior,
            /// mage, archer, summon and warlock.
            /// </summary>
            reduce_basic_defense_target_warrior_value = KvData.AttrNameToId.ignore_warrior_resist,
            reduce_basic_defense_target_mage_value = KvData.AttrNameToId.ignore_mage_resist,
            reduce_basic_defense_target_archer_value = KvData.AttrNameToId.ignore_archer_resist,
            reduce_basic_defense_target_summon_value = KvData.AttrNameToId.ignore_summon_resist,
            reduce_basic_defense_target_warlock_value = KvData.AttrNameToId.ignore_warlock_resist,
            career_controllerDmg_negative_state_target = KvData.AttrNameToId.control_debuffed_damage_increase,
            strategy_for_early_monsters_increase = KvData.AttrNameToId.one_gate_dmg_increase,
            amryDmgIncreaseFor60FrozenMonster = KvData.AttrNameToId.be_role_frozen_damage_increase,
            career_archer_DmgIncrease = KvData.AttrNameToId.be_role_frozen_archer_repel,
            /// <summary>
            /// An int cast of any member from here up yields the KvData id it names, and that id is
            /// the key GetSpecAttr looks up.
            /// </summary>
            total_dmg_increase = KvData.AttrNameToId.total_final_dmg_increase,
        }
    }
}
