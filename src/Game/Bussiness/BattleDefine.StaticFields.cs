/*
 * Holds the battle's shared tables and state as static members of the partial BattleDefine class.
 * These include lookup tables from config strings to enums, sets of entity states, per-facing
 * animation clip names, monster route layouts, grid neighbour offsets, constants such as the frame
 * length, and many Unity object references, flags and fly-text managers. Fields with initializers
 * are built once, when the type is first used. The rest start as null, false or 0 and hold nothing
 * until some code assigns them, so a read before then sees the default. Route, the one method
 * here, is called from the routeConfig initializer to build each battle type's route layout for
 * each side; because nearly everything is static and mutable, a value set during one battle is
 * still there in the next until it is reassigned or cleared.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using ElteVex.FlyText;
using ToLua = LuaInterface.ToLua;
using TsTable = LuaInterface.LuaTable;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    public partial class BattleDefine
    {
        /// <summary>
        /// Being static, this one list is shared by every battle in the process and keeps its
        /// elements until something removes them; it is created empty here, never null.
        /// </summary>
        public static List<AssetBatchElement> assetList = new List<AssetBatchElement>();

        //降级坦克类型
        // The damage types (a hero's main_attr_type) by their enum names, which must match the
        // designers'.
        public static readonly Dictionary<string, HeroDmgType> HeroDmgNameToType = new Dictionary<string, HeroDmgType>()
        {
            {"phy", HeroDmgType.phy}, {"ice", HeroDmgType.ice}, {"poison", HeroDmgType.poison}, {"fire", HeroDmgType.fire}, {"thunder", HeroDmgType.thunder}, {"normal", HeroDmgType.normal},
            {"min", HeroDmgType.Min},
            {"mid", HeroDmgType.Mid},
            {"max", HeroDmgType.Max},
            {"lastmax", HeroDmgType.LastMax},
        };

        /// <summary>
        /// The reverse of HeroDmgNameToType: both list the same ten pairs, so adding or renaming a
        /// damage type means changing both, or a name read in and written back will not round-trip
        /// (for example "lastmax" → LastMax → "lastmax"). Keys in the table above are matched with
        /// case, so "Phy" is not found there.
        /// </summary>
        public static readonly Dictionary<HeroDmgType, string> HeroDmgTypeToName = new Dictionary<HeroDmgType, string>()
        {
            {HeroDmgType.phy, "phy"}, {HeroDmgType.ice, "ice"}, {HeroDmgType.poison, "poison"}, {HeroDmgType.fire, "fire"}, {HeroDmgType.thunder, "thunder"}, {HeroDmgType.normal, "normal"},
            {HeroDmgType.Min, "min"},
            {HeroDmgType.Mid, "mid"},
            {HeroDmgType.Max, "max"},
            {HeroDmgType.LastMax, "lastmax"},
        };

        /// <summary>
        /// The class an op of each FrameAction is read back into. place_role and place_pk_role are
        /// made (BattleFrameActionData) and handled (BattleFrameActionCtrl) as PlaceRoleIntegrateFrameAction;
        /// create_event is CreateEventFrameAction's id (BattleFrameActionData.GetCreateEventData).
        /// </summary>
        public static readonly Dictionary<FrameAction, Type> FrameActionClass = new Dictionary<FrameAction, Type>()
        {
            {FrameAction.add_hero_skill, typeof(AddSkillIntegrateFrameAction)},
            {FrameAction.assign_change_hero, typeof(AssignChangeHeroFrameAction)},
            {FrameAction.big_lottery, typeof(BigLotteryFrameAction)},
            {FrameAction.create_event, typeof(CreateEventFrameAction)},
            {FrameAction.create_mainui_manual_unit, typeof(CreateMainuiManualUnitFrameAction)},
            {FrameAction.create_opposite_unit, typeof(CreateOppositeUnitFrameAction)},
            {FrameAction.delay_rel_skill, typeof(DelayRelSkillFrameAction)},
            {FrameAction.draw_fetch_hero, typeof(DrawFetchHeroFrameAction)},
            {FrameAction.end_single_prepare, typeof(EndSinglePrepareFrameAction)},
            {FrameAction.fall_step_hero, typeof(FallStepHeroFrameAction)},
            {FrameAction.make_main_skill_available, typeof(MakeMainSkillAvailableFrameAction)},
            {FrameAction.manual_create_monster, typeof(ManualCreateMonsterFrameAction)},
            {FrameAction.next_multiple_rogue, typeof(NextMultipleRogueFrameAction)},
            {FrameAction.get_pvp_box, typeof(ObatinPvpBoxFrameAction)},
            {FrameAction.open_grid, typeof(OpenGridFrameAction)},
            {FrameAction.place_hero_moved, typeof(PlaceHeroMovedFrameAction)},
            {FrameAction.place_role, typeof(PlaceRoleIntegrateFrameAction)},
            {FrameAction.place_pk_role, typeof(PlaceRoleIntegrateFrameAction)},
            {FrameAction.place_role_integrate, typeof(PlaceRoleIntegrateFrameAction)},
            {FrameAction.random_change_hero, typeof(RandomChangeHeroFrameAction)},
            {FrameAction.recall_hero, typeof(RecallHeroFrameAction)},
            {FrameAction.refresh_rogue, typeof(RefreshRogueFrameAction)},
            {FrameAction.remove_hero_skill, typeof(RemoveHeroSkillFrameAction)},
            {FrameAction.replace_hero_global, typeof(ReplaceHeroGlobalFrameAction)},
            {FrameAction.single_merge_up_star, typeof(SingleMergeUpStarFrameAction)},
            {FrameAction.single_rogue, typeof(SingleRogueFrameAction)},
            {FrameAction.skill_random_change_hero, typeof(SkillRandomChangeHeroFrameAction)},
            {FrameAction.change_sprint, typeof(SprintClickedFrameAction)},
            {FrameAction.summon_monster, typeof(SummonMonsterFrameAction)},
            {FrameAction.sync_rogue_refresh_num, typeof(SyncRogueRefreshNumFrameAction)},
            {FrameAction.upgrade_hero, typeof(UpgradeHeroFrameAction)},
            {FrameAction.upgrade_skill_level, typeof(UpgradeSkillLevelFrameAction)},
            {FrameAction.use_pvp_box, typeof(UseBoxFrameAction)},
            {FrameAction.use_mount, typeof(UseMountFrameAction)},
            {FrameAction.use_prop, typeof(UsePropFrameAction)},
            {FrameAction.use_pvp_face, typeof(UsePvpFaceFrameAction)},
            {FrameAction.use_pvp_rogue, typeof(UsePvpRogueFrameAction)},
            {FrameAction.use_rogue, typeof(UseRogueFrameAction)},
            {FrameAction.use_strategy, typeof(UseStrategyFrameAction)},
        };

        /// <summary>
        /// Created empty; readonly fixes only the reference, so entries can still be added or
        /// removed at runtime, and Contains returns false for every action until then.
        /// </summary>
        public static readonly HashSet<FrameAction> FrameActionOp = new HashSet<FrameAction>()
            { };

        /// <summary>
        /// These thirteen states differ from EntityCanTakeAttackState's fourteen only in that this
        /// list has Flash and lacks Merge and Sleep_Wait. A state added to the enum is in neither
        /// list until it is written here. These arrays are not readonly, so both the field and its
        /// elements can be overwritten for every reader.
        /// </summary>
        public static EntityState[] EntityCanBeAttackState =
            new[]
            {
                EntityState.StandBy, EntityState.Move, EntityState.Attack, EntityState.Crush, EntityState.Blind,
                EntityState.Smile, EntityState.Stun, EntityState.Frozen, EntityState.Sleep, EntityState.Pull,
                EntityState.Repel, EntityState.Flash, EntityState.Boss_Appear
            };

        /// <summary>
        /// Has Merge and Sleep_Wait, which the list above lacks, and leaves out Flash; the other
        /// twelve states are the same in both.
        /// </summary>
        public static EntityState[] EntityCanTakeAttackState =
            new[]
            {
                EntityState.StandBy, EntityState.Move, EntityState.Attack, EntityState.Crush, EntityState.Blind,
                EntityState.Smile, EntityState.Stun, EntityState.Frozen, EntityState.Sleep, EntityState.Pull,
                EntityState.Repel, EntityState.Merge, EntityState.Boss_Appear, EntityState.Sleep_Wait
            };

        /// <summary>
        /// Ten states, among them Stun, Boss_Appear and Sleep_Wait, which BeControlState also
        /// lists, and Null_State, which no other list here has. Frozen, Sleep, Pull, Repel and
        /// Flash are absent, so an entity in one of those states is not a member.
        /// </summary>
        public static EntityState[] EntityCanMoveState =
            new[]
            {
                EntityState.StandBy, EntityState.Move, EntityState.Attack, EntityState.Crush, EntityState.Blind,
                EntityState.Smile, EntityState.Stun, EntityState.Boss_Appear, EntityState.Sleep_Wait,
                EntityState.Null_State
            };

        /// <summary>
        /// Eight states. Four of them (Smile, Stun, Boss_Appear and Sleep_Wait) are also in
        /// EntityCanMoveState, so the two lists overlap and each must be tested on its own.
        /// </summary>
        public static EntityState[] BeControlState =
            new[]
            {
                EntityState.Sleep, EntityState.Smile, EntityState.Frozen, EntityState.Stun, EntityState.Boss_Appear,
                EntityState.Pull, EntityState.Repel, EntityState.Sleep_Wait
            };

        /// <summary>
        /// Not one-to-one: "poison" reads as Bullet and "magicDefence" as Magic, so six names give
        /// four types and no reverse table can be built from this one. Keys use the default
        /// case-sensitive comparison, so "magicDefence" must keep its capital D. An unknown name
        /// throws through the indexer and returns false through TryGetValue.
        /// </summary>
        public static readonly Dictionary<string, AtkType> AtkNameToType = new Dictionary<string, AtkType>()
        {
            {"physic", AtkType.Physic},
            {"magic", AtkType.Magic},
            {"bullet", AtkType.Bullet},
            {"physicbullet", AtkType.PhysicBullet},
            {"poison", AtkType.Bullet},
            {"magicDefence", AtkType.Magic},
        };

        /// <summary>
        /// Only two mode words are keys; any other string makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<string, MonsterTriggerMode> ConfigToMonsterTriggerMode =
            new Dictionary<string, MonsterTriggerMode>()
            {
                {"percent", MonsterTriggerMode.Percent},
                {"time", MonsterTriggerMode.Time},
            };

        /// <summary>
        /// Holds final clip names in the form of AnimLeft's values (atk_1, not attack1).
        /// Directional names from the other Anim tables, such as stand_up or move_down_left, are
        /// not members, so testing one of them gives false.
        /// </summary>
        public static readonly HashSet<string> dicLoopAnim = new HashSet<string>()
        {
            "stand", "move", "atk_1", "atk_2", "blink", "ambulance", "boomman_idle", "balloon_idle", "hot_air", "yin_yang_idle_loop"
        };

        /// <summary>
        /// Each Anim table turns an action key into the clip name for one facing. All five share
        /// the same nine keys (stand, move, attack1, attack2, blink, be_attack, die, tran, idle),
        /// so a key added to one must be added to every one. Here the suffix is _up, and the attack
        /// keys become atk_1 and atk_2, so "attack2" → "atk_2_up".
        /// </summary>
        public static readonly Dictionary<string, string> AnimUp = new Dictionary<string, string>()
        {
            {"stand", "stand_up"},
            {"move", "move_up"},
            {"attack1", "atk_1_up"},
            {"attack2", "atk_2_up"},
            {"blink", "blink_up"},
            {"be_attack", "be_attack_up"},
            {"die", "die_up"},
            {"tran", "tran_up"},
            {"idle", "idle_up"},
        };

        /// <summary>
        /// Same keys with the _down suffix, for example "be_attack" → "be_attack_down".
        /// </summary>
        public static readonly Dictionary<string, string> AnimDown = new Dictionary<string, string>()
        {
            {"stand", "stand_down"},
            {"move", "move_down"},
            {"attack1", "atk_1_down"},
            {"attack2", "atk_2_down"},
            {"blink", "blink_down"},
            {"be_attack", "be_attack_down"},
            {"die", "die_down"},
            {"tran", "tran_down"},
            {"idle", "idle_down"},
        };

        /// <summary>
        /// The facing with no suffix: each value is the bare clip name, equal to its key except for
        /// the attacks ("attack1" → "atk_1"). These values are the form dicLoopAnim holds.
        /// </summary>
        public static readonly Dictionary<string, string> AnimLeft = new Dictionary<string, string>()
        {
            {"stand", "stand"},
            {"move", "move"},
            {"attack1", "atk_1"},
            {"attack2", "atk_2"},
            {"blink", "blink"},
            {"be_attack", "be_attack"},
            {"die", "die"},
            {"tran", "tran"},
            {"idle", "idle"},
        };

        /// <summary>
        /// Suffix _up_left, for example "die" → "die_up_left".
        /// </summary>
        public static readonly Dictionary<string, string> AnimUpLeft = new Dictionary<string, string>()
        {
            {"stand", "stand_up_left"},
            {"move", "move_up_left"},
            {"attack1", "atk_1_up_left"},
            {"attack2", "atk_2_up_left"},
            {"blink", "blink_up_left"},
            {"be_attack", "be_attack_up_left"},
            {"die", "die_up_left"},
            {"tran", "tran_up_left"},
            {"idle", "idle_up_left"},
        };

        /// <summary>
        /// Suffix _down_left, for example "tran" → "tran_down_left". Reading an action that is not
        /// listed through the indexer of any Anim table throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<string, string> AnimDownLeft = new Dictionary<string, string>()
        {
            {"stand", "stand_down_left"},
            {"move", "move_down_left"},
            {"attack1", "atk_1_down_left"},
            {"attack2", "atk_2_down_left"},
            {"blink", "blink_down_left"},
            {"be_attack", "be_attack_down_left"},
            {"die", "die_down_left"},
            {"tran", "tran_down_left"},
            {"idle", "idle_down_left"},
        };
        
        /// <summary>
        /// The scene editor's cell numbers as the battle's types: its set type (the index) as a
        /// PlaceType, its logic type (the key) as a GridType. These follow the enums' order and
        /// values; they must match the editor's numbers.
        /// </summary>
        public static PlaceType[] EditPlaceType = { PlaceType.floor, PlaceType.highland, PlaceType.casual };
        /// <summary>
        /// Keys run from 0 to 4. Any other editor number throws KeyNotFoundException through the
        /// indexer, just as EditPlaceType throws IndexOutOfRangeException past index 2. Neither
        /// field is readonly, so reassigning either changes the mapping for every reader.
        /// </summary>
        public static Dictionary<int, GridType> EditGridType = new Dictionary<int, GridType>()
        {
            { 0, GridType.normal }, { 1, GridType.highland }, { 2, GridType.portal }, { 3, GridType.target_grid }, { 4, GridType.origin_grid },
        };

        /// <summary>
        /// ConfigTargetType and the four fields after it have no initializer, so each stays null
        /// until assigned, and reading one before that throws NullReferenceException.
        /// </summary>
        public static Dictionary<string, int> ConfigTargetType;

        public static Dictionary<string, int> CellSkinType;

        public static Dictionary<string, SkillType> SkillTypeNameToType;

        public static Dictionary<int, string> BoneIndex;

        public static string[] BoneType;

        // The attribute classes the entities' attributes are read and changed by. They start empty
        // and the game's side fills them.
        public static Dictionary<string, bool> GetTenThousandthAttrName = new Dictionary<string, bool>();
        public static HashSet<string> GetBaseAttrName = new HashSet<string>();
        public static HashSet<string> GetBaseMulAttrName = new HashSet<string>();
        /// <summary>
        /// Unlike the two sets above it, this one is not created here and is null until assigned.
        /// </summary>
        public static HashSet<string> DicHeroSummonUnitSingleAttr;

        /// <summary>
        /// Keyed by KvData.AttrNameToId values rather than by name strings; null until assigned.
        /// </summary>
        public static Dictionary<KvData.AttrNameToId, bool> IsMajorAttr;

        public static Dictionary<string, string> ConfigAttrName;

        // The attributes whose change makes SetAttr recompute the move animation speed, or every skill's wait
        // time: move and attack speed with their base, add and mult (and final mult) parts.
        public static HashSet<string> MoveSpeedAttrName = new HashSet<string> { Attr.move_speed, BaseAttrName.move_speed, AddAttrName.move_speed, MultAttrName.move_speed };
        public static HashSet<string> AtkSpeedAttrName = new HashSet<string> { Attr.atk_speed, BaseAttrName.atk_speed, AddAttrName.atk_speed, MultAttrName.atk_speed, FinalMultAttrName.atk_speed };


        /// <summary>
        /// Maps config battle-type words to BattleType. Keys mix lowercase, camel-case and
        /// underscored forms and are matched exactly, case included, so config must use the
        /// spelling listed here: "arina" gives Arena, while "Arena" is not a key. A word that is
        /// not listed throws through the indexer. The field is not readonly, so the whole
        /// dictionary can be replaced at runtime.
        /// </summary>
        public static Dictionary<string, BattleType> ConfigToBattleType = new Dictionary<string, BattleType>()
        {
            {"pve", BattleType.Level},
            {"pvp", BattleType.Pvp},
            {"c_pvp", BattleType.C_pvp},
            {"guildpvp", BattleType.GuildPvp},
            {"instance", BattleType.Instance},
            {"worldboss", BattleType.WorldBoss},
            {"stageboss", BattleType.StageBoss},
            {"safeboss", BattleType.SafeBoss},
            {"multiboss", BattleType.MultiBoss},
            {"meituan", BattleType.MeiTuanBoss},
            {"c_boss", BattleType.C_Boss},
            {"NewcomerDungeon", BattleType.NewcomerDungeon},
            {"NewcomerPVP", BattleType.NewcomerPVP},
            {"Geometry", BattleType.Geometry},
            {"MemoryCorridor", BattleType.MemoryCorridor},
            {"WarBoard", BattleType.WarBoard},
            {"JadeTrial", BattleType.JadeTrial},
            {"PugilisticOrgan", BattleType.PugilisticOrgan},
            {"C_TreasureShouZhen", BattleType.C_TreasureShouZhen},
            {"HiddenWord", BattleType.HiddenWord},
            {"arina", BattleType.Arena},
            {"ghost", BattleType.GhostTown},
            {"C_Treasure_BOSS", BattleType.C_TreasureBoss},
            {"C_Treasure_5V5", BattleType.C_Treasure_5V5},
            {"C_Treasure_Arena", BattleType.C_TreasureArena},
            {"C_Treasure_ChallengeField", BattleType.C_Treasure_ChallengeField},
            { "CrossPvp", BattleType.CrossPvp },
            { "ActArena", BattleType.ActivityArena},
            { "WorldBoss_Score", BattleType.WorldBoss_Score},
            {"ManorBossBattle", BattleType.ManorBoss},
            { "PetPkBattle", BattleType.PetArena},
        };

        /// <summary>
        /// This and the config tables down to jobIconIndex are null until assigned; jobIconIndex
        /// runs the other way, from an int to a string.
        /// </summary>
        public static Dictionary<string, int> ConfigJobIndex;
        

        public static Dictionary<string, PlaceType> ConfigPlaceTypeIndex;

        public static Dictionary<string, int> ConfigHitTypeIndex;

        public static Dictionary<string, EntityType> ConfigEntityType;

        public static Dictionary<string, ExitBattleState> ConfigExitBattleState;

        public static Dictionary<int, string> jobIconIndex;

        /// <summary>
        /// Created empty, unlike the tables around it, so lookups work before anything is added and
        /// simply find nothing.
        /// </summary>
        public static Dictionary<int, bool> dicPvpBoarId = new Dictionary<int, bool>();
        
        /// <summary>
        /// The int-keyed tables from here to dicSingleUnitEffectId that have no initializer are
        /// null until assigned.
        /// </summary>
        public static Dictionary<int, bool> TrailEffect;
        public static Dictionary<int, bool> SpecialEffectId;
        /// <summary>
        /// Five levels of int keys down to an int. A lookup must find its key at every level; a
        /// missing key at any level throws through the indexer, so each step needs TryGetValue or
        /// ContainsKey.
        /// </summary>
        public static Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, int>>>>> HeroParamEffectId;
        /// <summary>
        /// Six levels: five int keys, then a string key, down to an int.
        /// </summary>
        public static Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<string, int>>>>>> HeroParamsSkillTreeParams;
        /// <summary>
        /// HeroEquipInfo and the two skin tables below exist only at the outer level; an inner
        /// dictionary must be added for a key before values can go under it.
        /// </summary>
        public static Dictionary<int, Dictionary<int, int>> HeroEquipInfo = new Dictionary<int, Dictionary<int, int>>();
        public static Dictionary<int, Dictionary<int, string[]>> HeroSkinsInfo = new Dictionary<int, Dictionary<int, string[]>>();
        public static Dictionary<int, Dictionary<int, string[]>> HeroUISkinsInfo = new Dictionary<int, Dictionary<int, string[]>>();

        /// <summary>
        /// Four int levels down to a HeroSummonResourceElement; null until assigned.
        /// </summary>
        public static Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, HeroSummonResourceElement>>>> HeroSummonResourceInfo;
        public static Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<string, DynamicValueInfo>>>> HeroSkillLoopExcuteParams;
        public static Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<string, DynamicValueInfo>>>> HeroSkillLoopMaxParams;
        public static Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, int>>>> HeroParamSoundId;
        public static Dictionary<int, Dictionary<int, RedFishPrincessElement>> RedFishPrincessParams;
        public static Dictionary<int, Dictionary<int, int>> MulParamEffectId;
        public static Dictionary<int, Dictionary<int, int>> ExtensionEffectId;
        public static Dictionary<int, Dictionary<int, int>> FollowEffectId;
        /// <summary>
        /// An empty array rather than null, so RampartGrids.Length is 0 and a foreach over it does
        /// nothing. CopRampartGrids below has no initializer and is null until assigned.
        /// </summary>
        public static int[] RampartGrids = new int[0];
        public static int[] CopRampartGrids;
        public static Dictionary<int, bool> dicSingleUnitEffectId;
        /// <summary>
        /// The monsters' routes by battle type and side: columns min..max, each from its head grid
        /// (null: the level's entries) over walkable grids to a tail grid (true: the route ends
        /// there), straight by sbRange while it can and turning by range, as (column, row) offsets.
        /// They are given here, from the boards and the terminus grids
        /// BattleLevelProxy.ReadGrid names. A single battle's 8-column board: seven columns from row 1
        /// down to 106..112. Co-op's 12-column board: the nine lines its monsters take
        /// (PveConfigGenUnit: group 2 on line 10 - n of group 1's n), columns 3..11 about the middle
        /// column 7, from row 1 to 234..236. PvP: each side's board is the single battle's.
        /// </summary>
        public static Dictionary<BattleType, Dictionary<int, RougeConfigElement>> routeConfig = new Dictionary<BattleType, Dictionary<int, RougeConfigElement>>()
        {
            { BattleType.single, new Dictionary<int, RougeConfigElement>() { { 1, Route(2, 7, 106, 7) }, { 2, Route(2, 7, 106, 7) } } },
            { BattleType.cooperate, new Dictionary<int, RougeConfigElement>() { { 1, Route(3, 9, 234, 3) }, { 2, Route(3, 9, 234, 3) } } },
            { BattleType.pvp, new Dictionary<int, RougeConfigElement>() { { 1, Route(2, 7, 106, 7) }, { 2, Route(2, 7, 106, 7) } } },
        };

        /// <summary>
        /// Builds one side's route layout with columns numbered 1 to lines. Column i starts at head
        /// grid firstHead + i - 1, every column gets the same turning and straight offsets, and
        /// grids firstTail to firstTail + tails - 1 are tails. It reads no static field, so
        /// routeConfig's initializer can call it whatever the field order. Each call makes new
        /// objects, so the two sides of one battle type share no dictionary or array. A negative
        /// lines makes new int[lines] throw OverflowException, and zero gives empty heads and
        /// ranges.
        /// </summary>
        private static RougeConfigElement Route(int firstHead, int lines, int firstTail, int tails)
        {
            // min is fixed at 1 and max at lines, so the column range is 1..lines. hasPathHeads is
            // 0-based with lines slots, while headGrids and lineRange are keyed by the 1-based
            // column.
            var route = new RougeConfigElement { min = 1, max = lines, hasPathHeads = new int[lines], headGrids = new Dictionary<int, int>(),
                tail = new Dictionary<int, DynamicValueInfo>(), lineRange = new Dictionary<int, LineRangeElement>() };
            for (int i = 1; i <= lines; i++)
            {
                // The chained assignment stores the same head grid in both places. For Route(2, 7,
                // ...), column 1 gets grid 2 (hasPathHeads[0] and headGrids[1]) and column 7 gets
                // grid 8; for co-op's Route(3, 9, ...), columns 1..9 get grids 3..11.
                route.hasPathHeads[i - 1] = route.headGrids[i] = firstHead + i - 1;
                // Each column gets its own new arrays, so changing one column's offsets does not
                // alter another's. range allows (0, 1), (-1, 0) and (1, 0), while sbRange allows
                // only (0, 1).
                route.lineRange[i] = new LineRangeElement { range = new[] { new[] { 0, 1 }, new[] { -1, 0 }, new[] { 1, 0 } }, sbRange = new[] { new[] { 0, 1 } } };
            }
            // A tails of 0 leaves tail empty. For the single board, Route(..., 106, 7) marks grids
            // 106 through 112; co-op's Route(..., 234, 3) marks 234, 235 and 236.
            for (int i = 0; i < tails; i++)
            {
                // The indexer would overwrite a repeated grid rather than throw, but these keys
                // are consecutive, so none repeats.
                route.tail[firstTail + i] = new DynamicValueInfo(true);
            }
            return route;
        }
        /// <summary>
        /// HeroPlaceVoice through NeedSetActiveTrailEffect are null until assigned.
        /// </summary>
        public static Dictionary<int, List<List<int>>> HeroPlaceVoice;
        public static Dictionary<int, bool> DicMustPlaySound;
        public static Dictionary<int, HeroEnum.Career> DicCareerBD;
        public static Dictionary<int, bool> IsPositionBuff;
        public static HashSet<int> NeedSetActiveTrailEffect;

        /// <summary>
        /// ManualControl and the readonly tables below that have empty braces start with no
        /// entries. readonly fixes the reference but not the contents, so they can still be filled
        /// at runtime.
        /// </summary>
        public static readonly Dictionary<int, bool> ManualControl = new Dictionary<int, bool>() { };

        /// <summary>
        /// The battle words by name to the number whose digits the word font draws as that word (0 is no
        /// word). These are numbered in the order the battle reads them and must match the font's.
        /// </summary>
        public static readonly Dictionary<string, int> BattleWordValue = new Dictionary<string, int>() { { "无敌", 1 }, { "免伤", 2 } };

        public static readonly Dictionary<int, bool> IsKingSummon = new Dictionary<int, bool>()
        {
        };

        public static readonly Dictionary<int, bool> dicNegativeState = new Dictionary<int, bool>()
        {
        };

        public static readonly Dictionary<int, bool> dicNegativeBuffState = new Dictionary<int, bool>()
        {
        };

        public static readonly Dictionary<int, bool> IsListenCreateBuffEvent = new Dictionary<int, bool>()
        {
        };

        /// <summary>
        /// Report data type codes 1 to 5 map to EConst name strings; a code outside 1..5 is not a
        /// key.
        /// </summary>
        public static readonly Dictionary<int, string> RobotReportDataType = new Dictionary<int, string>
        {
            {1, EConst.ROBOT_REPORT_DATA_TYPE_HERO_ID},
            {2, EConst.ROBOT_REPORT_DATA_TYPE_HERO_LEVEL},
            {3, EConst.ROBOT_REPORT_DATA_TYPE_HERO_STAR_LEVEL},
            {4, EConst.ROBOT_REPORT_DATA_TYPE_BASIC_ATTRIBUTES},
            {5, EConst.ROBOT_REPORT_DATA_TYPE_MAGIC_SHIELD}
        };

        /// <summary>
        /// Index-initializer syntax sets values through the indexer, so if the two RogueIdSpecial
        /// constants were equal, the second line would overwrite the first instead of throwing as
        /// Add would. Both entries map to 1010.
        /// </summary>
        public static readonly Dictionary<int, int> SpecialRogueId2Career = new Dictionary<int, int>
        {
            [ConstValue.RogueIdSpecial3] = 1010,
            [ConstValue.RogueIdSpecial4] = 1010,
        };

        /// <summary>
        /// Key 2999 maps to buff ids 298 and 432. The list is a shared mutable object, so adding to
        /// it changes it for every later read.
        /// </summary>
        public static readonly Dictionary<int, List<int>> dicHeroMainuiBattleBuffIds = new Dictionary<int, List<int>>
        {
            //瓜娃14号
            {2999,new List<int> { 298, 432 }},
        };

        public static readonly Dictionary<int, int> dicOptEffect = new Dictionary<int, int>()
        {
        };

        /// <summary>
        /// 228's list contains 228 itself, while 257's list (258, 269) does not contain 257, so a
        /// key is not always a member of its own list.
        /// </summary>
        public static Dictionary<int, List<int>> dicHeroMutiSkills = new Dictionary<int, List<int>>()
        {
            {228, new List<int>() {228, 232}},
            {257, new List<int>() {258, 269}},
        };

        /// <summary>
        /// Equals the first key of dicCrossPvpMonsterIdCareer; the three monster ids there run from
        /// this value to 14000003.
        /// </summary>
        public static int crossPvpBaseMonsterId = 14000001;

        /// <summary>
        /// Monster id to career. dicCrossPvpCareerMonsterId below is its exact inverse, so a pair
        /// added or changed here must be mirrored there, for example 14000002 ↔ 1050.
        /// </summary>
        public static Dictionary<int, int> dicCrossPvpMonsterIdCareer = new Dictionary<int, int>()
        {
            {14000001, 1040}, {14000002, 1050}, {14000003, 1060}
        };
        /// <summary>
        /// With both tables kept in step, looking up 1060 here gives 14000003, and that id's entry
        /// above gives back 1060.
        /// </summary>
        public static Dictionary<int, int> dicCrossPvpCareerMonsterId = new Dictionary<int, int>()
        {
            {1040, 14000001}, {1050, 14000002}, {1060, 14000003}
        };

        /// <summary>
        /// 有爱心儿童当前会触发buff的配置ids
        /// </summary>
        public static HashSet<int> dicRampartStrategyEffectConfigId = new HashSet<int>()
        {
            904
        };

        //战雀技能替换配置
        public static Dictionary<int, Dictionary<int, int>> gemChangeRogueId = new Dictionary<int, Dictionary<int, int>>()
        {
            {1041, new Dictionary<int, int>(){{1042, 1042}, 
                {1043, 1043}, 
                {1044, 1044},
                {1045, 1045},
                {1046, 1046},
                {1047, 1047},
                {1048, 1048},
                {1049, 1049},
            }} //留美奈职业技能替换
        };

        /// <summary>
        /// Starts empty and is not readonly, so both its contents and the reference can change at
        /// runtime.
        /// </summary>
        public static Dictionary<int, int> dicControllerHeroBigSkillId = new Dictionary<int, int>() { };

        /// <summary>
        /// A const, so it can serve as a key in the initializer below. dicHeroBigSkillId writes the
        /// same number as a literal, so changing this constant does not change those values.
        /// </summary>
        public const int angelBigSkillEventId = 4000351;

        /// <summary>
        /// Uses the constant as its key, so the key follows any change to angelBigSkillEventId.
        /// </summary>
        public static readonly Dictionary<int, bool> dicHeroBigSkillEventId = new Dictionary<int, bool>()
        {
            {angelBigSkillEventId, true}
        };

        /// <summary>
        /// Heroes 140 and 174 both map to event id 4000351, the value of angelBigSkillEventId,
        /// written out as a literal rather than through the constant.
        /// </summary>
        public static readonly Dictionary<int, int> dicHeroBigSkillId = new Dictionary<int, int>()
        {
            {140, 4000351},
            {174, 4000351}
        };

        /// <summary>
        /// Name keys map to ids 14 through 19 and are matched with case; a name that is not listed
        /// throws through the indexer.
        /// </summary>
        public static Dictionary<string, int> dicHeroIdByName = new Dictionary<string, int>()
        {
            {"kongzhi", 14},
            {"wumian", 15},
            {"tier", 16},
            {"miemo", 17},
            {"jiejie", 18},
            {"huluwen", 19}
        };

        // 战斗版本号，每次修改战斗逻辑 +1
        public const int version = 1046;
        /// <summary>
        /// version and verifyVersion are independent constants, and neither is computed from the
        /// other, so raising one leaves the other unchanged.
        /// </summary>
        public const int verifyVersion = 1051; //用于服务器验证版本


        /// <summary>
        /// At 66 ms a frame, the logic runs about 1000 / 66 ≈ 15.2 frames a second. 15 frames cover
        /// 990 ms, 10 ms short of a second, and 30 frames cover 1980 ms.
        /// </summary>
        public const int frameLen = 66; //帧的毫秒数
        public const int maxFlytextNum = 300;
        public const int maxHitEffectNum = 999;
        public const int maxEntityHitEffectNum = 2;
        /// <summary>
        /// A static int, so it is 0 until assigned, as are the other ints here without an
        /// initializer, such as logicFrame and renderFrame.
        /// </summary>
        public static int commonHitEffectId;

        /// <summary>
        /// The Unity object fields from here on are plain static references: they outlive any scene
        /// and are null until assigned. Once the object behind one is destroyed, Unity's overloaded
        /// == reports it as null even though the field still holds the reference.
        /// </summary>
        public static GameObject rootNode;
        public static Transform rootNodeTransform;

        public static Transform rangeNode;

        public static Transform entityNode1; //底层entity区域
        public static Transform entityNode2; //上层entity区域

        public static BoxCollider colliderNode; //底层entity区域

        public static UnloadBehaviour unloadComcomponent;

        public static Camera entityCamera; //3d相机(弃用)

        public static Camera miniMapCamera;

        public static Transform placeRangePreview;

        public static Transform atkRangePreview;

        public static Transform templateRootNode;

        public static PlaceAtkRangePreview placeAtkRangePreview;
        public static PlaceAtkRangePreview heroAtkRangePreview;

        public static PlaceGeometryRangePreview placeGeometryRangePreview;
        public static PlaceGeometryRangePreview heroGeometryRangePreview;

        public static AsyncEffectLoader[] boxEffectBlue;
        public static AsyncEffectLoader[] boxEffectGold;

        public static GameObject routeEffect;

        public static GameObject routeEffect1;

        public static GameObject routeEffect2;

        public static GameObject unitBound;

        public static GameObject emptyBound;

        public static GameObject enterEffect;

        public static GameObject flyEnterEffect;

        public static GameObject exitEffect;
        public static GameObject heroEnterEffect3;
        public static GameObject heroEnterEffect4;
        public static AsyncEffectLoader heroEnterEffect5;

        public static AsyncEffectLoader cellOpenEffect;

        public static GameObject levelHpReduceEffectUp;
        public static GameObject levelHpReduceEffectDown;

        public static GameObject levelHpReduceEffectDownPve; //轮次通关加血提示

        public static AsyncEffectLoader dieEffect;
        public static AsyncEffectLoader dieGoldOreEffect;

        public static AsyncEffectLoader monsterEnterSelfEffect;
        public static AsyncEffectLoader monsterEnterEnemyEffect;
        public static GameObject monsterEnterEffect;
        public static GameObject monsterEnterEffect2;
        public static GameObject monsterEnterEffect3;
        public static GameObject monsterEnterEffect4;
        public static GameObject monsterEnterEffect5;

        public static Transform effectNode1; //底层effect区域
        public static Transform effectNode2; //上层effect区域

        public static Transform emptyNode1;
        public static Transform emptyNode2;
        public static Transform emptyNode3;
        public static Transform emptyNode4;
        public static Transform emptyNode5;

        public static Transform emptyEffectNode1;
        public static Transform emptyEffectNode2;
        public static Transform emptyEffectNode3;
        public static Transform emptyEffectNode4;
        public static Transform emptyEffectNode5;

        /// <summary>
        /// A field of its own: without an initializer it stays null, and nothing here fills it from
        /// emptyEffectNode1..5.
        /// </summary>
        public static Transform[] emptyEffectNode;

        public static Transform mapRootNode;

        public static Transform mapNode;

        public static Transform emptyTextNode;

        public static BattleMainPanel mainPanel;

        public static BattleMainMiniPanel mainMiniPanel;

        public static BattleWaitPanel waitPanel;

        public static Transform mapEffectNode1;

        public static Transform mapEffectNode2;

        public static Transform spNode;

        public static Transform bottomUI;

        public static Transform bottomGoldUI;

        public static Camera bottomUICamera;

        public static RectTransform boxNode;

        public static int logicFrame;

        public static int renderFrame;

        /// <summary>
        /// rootPath and rootShadowPath are const asset path strings and must match each prefab's
        /// path exactly.
        /// </summary>
        public const string rootPath = "Prefabs/Common/battle/battle_node_mini.prefab";
        public const string rootShadowPath = "Prefabs/Common/battle/shadow.prefab";
        /// <summary>
        /// offsetX and offsetZ are const, while offsetY and offsetStrategyY are static fields that
        /// can change at runtime. The code uses the assigned values (5 and 0), not the numbers in
        /// the trailing comments.
        /// </summary>
        public const int offsetX = 0;
        public static int offsetY = 5; //100
        public const int offsetZ = -399; //1
        public static int offsetStrategyY = 0; //20
        /// <summary>
        /// Vector3 is a struct held in a mutable static field, so assigning one of its components
        /// changes the shared value in place for every later reader.
        /// </summary>
        public static Vector3 colliderPos = new Vector3(0, -1.7f, 0.5f);

        public static GameObject entityTopObject;
        public static Transform entityTopParent1;
        public static Transform entityTopParent2;

        public static int offsetAngle;
        public const float DefOrthographicSize = 11.5f;
        /// <summary>
        /// The floats from here to vertexAnimationSpeed start at 0 until assigned, and any value
        /// multiplied by timeScale or opTimeScale while they are 0 becomes 0.
        /// </summary>
        public static float cameraAdjust;
        public static float timeScale;
        public static float opTimeScale;
        public static float vertexAnimationSpeed;

        /// <summary>
        /// These bools, like the flag groups further down, start false; being static, a flag left
        /// on after one battle is still on in the next.
        /// </summary>
        public static bool isSlowTime;
        public static bool isGuidePause;
        public static bool framePause;
        public static bool isInitIntergate;
        public static bool isInitScene;

        /// <summary>
        /// Three separate SRandom fields, each null until assigned.
        /// </summary>
        public static SRandom random;
        public static SRandom rogueRandom;
        public static SRandom heroRandom;
        /// <summary>
        /// The tag ints are 0 until assigned.
        /// </summary>
        public static int vecTag;
        public static int vecSpineTag;
        public static int quadTag;
        public static int spineTag;
        public static int spriteTag;
        public static int spineEqmTag;
        public static int gpuTag;

        /// <summary>
        /// Created empty, like CommonUITex below, so both can be added to at once; Add with a key
        /// already in CommonUITex throws ArgumentException.
        /// </summary>
        public static List<GameObject> canUnlockEffect = new List<GameObject>();

        public static Dictionary<string, Sprite> CommonUITex = new Dictionary<string, Sprite>();

        public static Transform battleCanvas;

        public static RectTransform flyTextParent;

        /// <summary>
        /// The fly-text prefabs from here to immuneDmgItem are GameObject references, null until
        /// assigned; the trailing comments name each kind of text.
        /// </summary>
        public static GameObject healItem; //治疗飘字

        public static GameObject healCritItem; //治疗飘字

        public static GameObject absorbItem; //吸血飘字

        public static GameObject baseDmgItem; //普通伤害飘字(忙的时候显示)

        public static GameObject poisonDmgItem; //毒素伤害飘字(忙的时候显示)

        public static GameObject critDmgItem; //暴击伤害飘字(忙的时候显示)

        public static GameObject redDmgItem; //必中伤害飘字(忙的时候显示)

        public static GameObject poisonCritDmgItem; //毒暴击伤害飘字(忙的时候显示)

        public static GameObject killDmgItem; //首杀伤害

        public static GameObject iceDmgItem; //冰伤飘字

        public static GameObject iceCritDmgItem; //冰暴击伤害飘字

        public static GameObject dodgeDmgItem; //降速冰伤飘字

        public static GameObject immuneDmgItem; //免伤飘字

        /// <summary>
        /// canPlaceMark, noCanPlaceMark and originMark are Transforms, null until assigned.
        /// </summary>
        public static Transform canPlaceMark; //人物可以放置的标记

        public static Transform noCanPlaceMark; //人物不可以放置的标记

        public static Transform originMark; //人物原点标记

        public static bool debugSkill;

        public static GameObject lineObject;
        public static GameObject curveLinkLine;
        public static GameObject rangeLine;
        
        public static Texture2D canAtkRangeTex;
        public static Texture2D noCanAtkRangeTex;

        public const int cooperateLevelId = 320002;

        public static GameObject roadCell;
        /// <summary>
        /// Has no initializer, so unlike canUnlockEffect it is null, not an empty list, until
        /// assigned.
        /// </summary>
        public static List<Mesh> roadCellMesh;
        public static Material roadCellMat;
        public static Material roadCellMat1;

        //英雄预览区物体碰撞框
        public static GameObject tipsMaskObj;

        public static GameObject heroStarUpMarkEffect;

        public static AsyncEffectLoader heroCanMergeEffect;

        public static AsyncEffectLoader placePropEffect;
        public static GameObject monsterLineTerminusEffect;

        public static AsyncEffectLoader battleInEffect;
        public static AsyncEffectLoader battleOutEffect;

        /// <summary>
        /// Debug and mode flags, all false by default; HeroDetailsMode below is an int and starts
        /// at 0.
        /// </summary>
        public static bool viewRandom;
        public static bool logicRandom;
        public static bool isMemoryCollector;
        public static bool isDebugOpenAutoArenaAi;
        public static bool isDebugOpenHttpArenaAi;
        public static bool isDebugOpenHttpArenaAiV2;
        public static bool isDebugOpenMissionAi;
        public static bool isGmOpenSelfAI;
        public static bool isGmOpenTargetAI;
        public static bool isReplayBattle;
        public static bool showEntityTop;
        public static bool MonsterEffect;
        public static bool AlphaMonster;
        public static int HeroDetailsMode;
        public static bool UseCSharOptimize;
        public static bool MaxCSharOptimize;
        public static bool SafeCheckEntity;
        public static bool isSimulateBattle;

        public static Dictionary<int, bool> FixedMoldEffect;

        public const int unAppointGrid = 999;

        public const int poolCacheTime = 45;

        public static bool isHeroSkillPreview;
        public static bool isUseMultiGenUnit;
        public static bool isUIOverturn;
        public static bool isSelfWaitRevive;
        public static bool isWatchBattle;
        public static bool canMonsterAttack;
        public static bool isSameStepMerge;

        public static bool useGroupIndex2;

        public static bool monsterRandomOffset;

        public static bool openGridNotLimit;

        public static bool isPauseGenUnit;

        public static bool isFlyTextSpecLayer;

        public static bool isUseDebugAction;

        public static bool isNewPvp;

        public static bool isNewMiniShow;
        public static bool isMainuiBattleEnterComplete;
        public static bool isFirstUiBattle;
        public static bool isSimulateHotUpdate;
        public static bool isShowGeometryFindRange;
        public static bool isSyncOpenGrid;

        /// <summary>
        /// The only enum field here with a starting value: it begins as RunType.Normal in each
        /// process and keeps whatever a battle sets after that.
        /// </summary>
        public static RunType RUN_TYPE = RunType.Normal; //战斗 判断是目标或AI 由boxId 和 是否作弊 决定


        /// <summary>
        /// The FlyTextManager fields down to enemyLevelAddLifeMgr are each null until assigned.
        /// </summary>
        public static FlyTextManager baseDmgMgr;

        public static FlyTextManager critDmgMgr;

        public static FlyTextManager poisonDmgMgr;

        public static FlyTextManager poisonCritDmgMgr;

        public static FlyTextManager iceCritDmgMgr;

        public static FlyTextManager healMgr;

        public static FlyTextManager redDmgMgr;

        public static FlyTextManager killDmgMgr;

        public static FlyTextManager killNumberDmgMgr;

        public static FlyTextManager iceDmgMgr;

        public static FlyTextManager dodgeDmgMgr;

        public static FlyTextManager immuneDmgMgr;

        public static FlyTextManager absorbMgr;

        public static FlyTextManager fireCritDmgMgr;

        public static FlyTextManager levelLifeImmuneMgr;

        public static FlyTextManager levelAddLifeImmuneMgr;

        public static FlyTextManager enemyLevelLifeImmuneMgr;

        public static FlyTextManager enemyLevelAddLifeImmuneMgr;

        public static FlyTextManager levelLifeMgr;

        public static FlyTextManager levelAddLifeMgr;

        public static FlyTextManager enemyLevelLifeMgr;

        public static FlyTextManager enemyLevelAddLifeMgr;

        /// <summary>
        /// Four Transforms named after the level life managers above; null until assigned.
        /// </summary>
        public static Transform levelLifeMgrTrans;
        public static Transform levelAddLifeMgrTrans;
        public static Transform enemyLevelLifeMgrTrans;
        public static Transform enemyLevelAddLifeMgrTrans;

        //英雄技能范围显示
        public static Transform relSkillDmgRangePreview;

        public static Transform relSkillDragRangePreview;

        public static Transform flyTextTopParent;

        public static Transform cameraRootTrans;

        public static GameObject shadowBase;

        public static RectTransform LifeNodeTransform;
        public static CanvasGroup LifeNodeCg;

        public static Vector3 entityCameraForward;

        public static Vector3 entityCameraEulerAngle;

        public static GameObject rootShadowNode;
        public static GameObject placeCurveArrow;
        public static LineRenderer placeCurveArrowLineRenderer;

        public static GameObject hitEffect;

        public static GameObject strategyEntityTopObject;

        public static GameObject propEntityTopObject;

        public static GameObject monsterEntityTopObject;

        public static GameObject monsterEntitySmallTopObject;

        public static GameObject monsterEntitySimpleTopObject;

        public static GameObject monsterEntityEliteTop;
        public static GameObject monsterEntityBossTop;

        public static GameObject heroEntityTopObject;

        public static AsyncEffectLoader warmEffectTop;

        public static RectTransform FlyTextMgrTransform;

        public static RectTransform enemyLifeNodeTransform;

        public static RectTransform CooperateLifeNodeTransform;

        public static RectTransform pvpEndDialogNode1;

        public static RectTransform pvpEndDialogNode2;

        public static GameObject consumeSpItem;

        public static GameObject obtainSpItem;

        //怪物entity top调试ieItem
        public static GameObject monsterEntityDebugTopObject;

        public static GameObject levelLifeItem;
        public static RectTransform levelLifeImmuneMgrTrans;
        public static RectTransform enemyLevelLifeImmuneMgrTrans;

        /// <summary>
        /// The explicit null is the same as the default for a reference field.
        /// </summary>
        public static BattleEnterPreloadView EnterPreloadView = null;

        public static bool isOldServerFix;
        public static bool isNewServerFix;
        public static bool isHideFlyText;
        public static bool isCheat;
        public static bool isSuspectCheat; //由宝箱产出配置的作弊!!有反作弊阀值优先判断阀值的预警
        public static bool isShowMonsterDetail;
        public static bool isPointKillMonster; //强制英雄进行模式秒杀性使用
        public static bool isDisableRoleSkill;
        public static bool isClickGenUnit;

        public static bool isPrintDataPool;

        public static GameObject CommonSpine;
        public static GameObject CommonVert;

        public static bool isHideHitEffect;

        public static float strategyAtkExp;

        public static int jianShengSkinDmgIncreaseRatio;
        public static int jianShengSkinCooperateDmgIncreaseRatio;

        public static GameObject maskTools;
        public static AnimationClip AnimCloseClip;
        public static AnimationClip AnimOpenClip;

        public static GameObject baseRes;

        public static float offsetRangeY;
        public static float maxHitNumber;
        public static float topShowOffsetY;
        public static float commonOffsetY;

        public static bool isOpenSort;

        public static bool isDoubleCheckCoopFinish;

        public static bool isInLastBoss;

        public static bool isDirectFast;

        public static bool isSeparateFrame;

        public static bool isUseVIntPool;

        public static bool isUseFrameUnload;

        /// <summary>
        /// isLogDelete and isLogAi are const false, so any block guarded by if (isLogDelete) or if
        /// (isLogAi) never runs; turning it on means changing the constant and rebuilding.
        /// </summary>
        public const bool isLogDelete = false;

        public const bool isLogAi = false;

        public static bool isGcEntityData;

        //ui战斗时后台监控战斗聊天角色表现
        public static bool isEnableBattleChatFace;

        //战报是否上传合战标记
        public static bool isEnableReportCooperateBattle;

        public const int defaulEntityDictCapacity = 230;
        public const int defaulAtkEntityDictCapacity = 7;

        /// <summary>
        /// Notification names are const strings matched by exact text, so the same spelling must be
        /// used wherever a notification is raised and wherever it is handled.
        /// </summary>
        public const string NotifyShowFlyingText = "ShowFlyingText";
        public const string NotifyShowLevelLifeText = "ShowLevelLifeText";

        /// <summary>
        /// Null and 0 until assigned.
        /// </summary>
        public static Dictionary<int, DynamicValueInfo> battleChessEncryptData;
        public static int battleDataEncrypt;

        //TDR等表及纯战斗表存储结构调整
        public static Dictionary<int, Dictionary<string, int>> pureSkillData;
        /// <summary>
        /// 避免每次实例化战斗英雄时重复生成新的字典卡顿问题
        /// </summary>
        public static int pureSkillDataEncrypt;
        /// <summary>
        /// int keys to string-keyed DynamicValueInfo tables; null until assigned, like
        /// pureSkillData above.
        /// </summary>
        public static Dictionary<int, Dictionary<string, DynamicValueInfo>> pureHeroData;
        /// <summary>
        /// 避免每次实例化战斗英雄时重复生成新的字典卡顿问题
        /// </summary>
        public static int pureHeroDataEncrypt;


        #region 路径模式与方向

        /// <summary>
        /// Each entry is an (x, y, z) offset with y equal to 0. Despite the name, it has nine
        /// entries, with (0, 0, 0) at index 5. They run by x from 1 down to -1 and, within each x,
        /// z goes 1, -1, 0. readonly fixes only the outer reference, so writing an element such as
        /// Orientation8[0][0] changes it for every user.
        /// </summary>
        public static readonly int[][] Orientation8 = new[]
        {
            new[] { 1, 0, 1 },
            new[] { 1, 0, -1 },
            new[] { 1, 0, 0 },
            new[] { 0, 0, 1 },
            new[] { 0, 0, -1 },
            new[] { 0, 0, 0 },
            new[] { -1, 0, 1 },
            new[] { -1, 0, -1 },
            new[] { -1, 0, 0 }
        };

        /// <summary>
        /// The four edge neighbours in the order (-1,0,0), (0,0,1), (1,0,0), (0,0,-1), each a
        /// quarter turn from the one before.
        /// </summary>
        public static readonly int[][] Orientation4 = new[]
        {
            new[] { -1, 0, 0 },
            new[] { 0, 0, 1 },
            new[] { 1, 0, 0 },
            new[] { 0, 0, -1 },
        };

        /// <summary>
        /// The same four in the same order, with the origin appended at index 4.
        /// </summary>
        public static readonly int[][] Orientation4With00 = new[]
        {
            new[] { -1, 0, 0 },
            new[] { 0, 0, 1 },
            new[] { 1, 0, 0 },
            new[] { 0, 0, -1 },
            new[] { 0, 0, 0 },
        };

        /// <summary>
        /// The four diagonal offsets, also a quarter turn apart: (-1,-1), (-1,1), (1,1), (1,-1) in
        /// x and z.
        /// </summary>
        public static readonly int[][] Orientation4Diagonal = new[]
        {
            new[] { -1, 0, -1 },
            new[] { -1, 0, 1 },
            new[] { 1, 0, 1 },
            new[] { 1, 0, -1 }
        };

        /// <summary>
        /// The diagonals with the origin at index 4.
        /// </summary>
        public static readonly int[][] Orientation4DiagonalWith00 = new[]
        {
            new[] { -1, 0, -1 },
            new[] { -1, 0, 1 },
            new[] { 1, 0, 1 },
            new[] { 1, 0, -1 },
            new[] { 0, 0, 0 }
        };

        /// <summary>
        /// The same five entries in the same order as Orientation4DiagonalWith00, but a separate
        /// set of arrays, so changing one does not change the other.
        /// </summary>
        public static readonly int[][] Orientation5 = new[]
        {
            new[] { -1, 0, -1 },
            new[] { -1, 0, 1 },
            new[] { 1, 0, 1 },
            new[] { 1, 0, -1 },
            new[] { 0, 0, 0 }
        };

        /// <summary>
        /// Has no initializer. A static readonly field can be set only by an initializer or the
        /// static constructor, so it stays null unless a static constructor assigns it.
        /// </summary>
        public static readonly int[][] Orientation5With00;

        //对轻功玩法的定制化配置
        public static readonly int[][] Orientation5_2 = new[]
        {
            new[] { -1, 0, -1 },
            new[] { -1, 0, 0 },
            new[] { -1, 0, 1 },
            new[] { 0, 0, -1 },
            new[] { 0, 0, 0 },
            new[] { 0, 0, 1 },
            new[] { 1, 0, -1 },
            new[] { 1, 0, 0 },
            new[] { 1, 0, 1 },
        };

        //对3维轻功玩法的定制化配置
        public static readonly int[][] Orientation5_3 = new[]
        {
            new[] { -1, 0, -1 },
            new[] { -1, 0, 0 },
            new[] { -1, 0, 1 },
            new[] { 0, 0, -1 },
            new[] { 0, 0, 0 },
            new[] { 0, 0, 1 },
            new[] { 1, 0, -1 },
            new[] { 1, 0, 0 },
            new[] { 1, 0, 1 },
            new[] { -1, 1, -1 },
            new[] { -1, 1, 0 },
            new[] { -1, 1, 1 },
            new[] { 0, 1, -1 },
            new[] { 0, 1, 0 },
            new[] { 0, 1, 1 },
            new[] { 1, 1, -1 },
            new[] { 1, 1, 0 },
            new[] { 1, 1, 1 },
            new[] { -1, -1, -1 },
            new[] { -1, -1, 0 },
            new[] { -1, -1, 1 },
            new[] { 0, -1, -1 },
            new[] { 0, -1, 0 },
            new[] { 0, -1, 1 },
            new[] { 1, -1, -1 },
            new[] { 1, -1, 0 },
            new[] { 1, -1, 1 },
        };

        /// <summary>
        /// Unlike everything else here, this is an instance field: each BattleDefine instance gets
        /// its own array, and reading it needs an instance. The order is up, down, left, right,
        /// then the four diagonals.
        /// </summary>
        public Dir[] DirList = new Dir[]
        {
            Dir.up, Dir.down, Dir.left, Dir.right, Dir.up_left, Dir.up_right, Dir.down_left, Dir.down_right
        };

        #endregion
    }
}
