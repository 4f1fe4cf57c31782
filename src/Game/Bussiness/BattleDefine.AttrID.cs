namespace Game.Bussiness
{
    public partial class BattleDefine
    {
        /// <summary>
        /// Echo attribute ids (ScBaseAttr.name) that BattleLiveHeroDataCtrl maps to strategy
        /// attributes and per-mil fix rates. Declared in the order BattleLiveHeroDataCtrl lists them.
        /// </summary>
        public static class AttrID
        {
            // 1001-1011 are the general hero echo ids of BattleHeroEchoAttributeCtrl
            // (1004 -> add_crit_dmg, 1005 -> dmg_increase); add_crit is the free 1003 between them.
            public const int ADD_CRIT = 1003;
            public const int ADD_CRIT_DMG = 1004;
            public const int DMG_INCREASE_LUA = 1005;
            // BattleHeroEchoAttributeCtrl: 1026 (with 4103) is the arena-only battle_type_dmg_increase,
            // 4136 (with 1028, 4140) the guild-boss boss_dmg_increase, 4165 atk_full_hp_crit.
            public const int BATTLE_TYPE_DMG_INCREASE = 1026;
            public const int BOSS_DMG_INCREASE = 4136;
            public const int ATK_FULL_HP_CRIT = 4165;
            // These values are placeholders; they must be matched to the config tables' ids.
            // (Each takes its place in the declaration order, so none is 0.)
            public const int BATTLE_BAIT_PASS_ATK = 4;
            public const int PVP_CROSS_HERO_DMG_DECREASE = 7;
            public const int PVP_ARENA_HERO_DMG_DECREASE = 8;
            public const int ARMOR = 9;
            public const int MAGIC_ARMOR = 10;
            public const int TENACITY = 11;
            public const int HALO = 12;
            public const int HP_RECOVER = 13;
            public const int ATK_MICES_CLIP_HP = 14;
            public const int BREAK_SMASH_OPP_MAX_HP = 15;
            public const int BALDES_STAGE_COIN = 16;
            public const int MAX_HP_COUNT_SHORTEN = 17;
            public const int BALDES_STAGE_HP = 18;
        }
    }
}
