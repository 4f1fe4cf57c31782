/*
 * Holds the per-battle state of both sides and drives the client end of a lockstep battle.
 * OnInitialize → OnLuaReload caches the collaborating proxies and controllers and binds the Lua
 * proxy instance. Entry then runs in order: InitPreData, InitData and InitFinalData, then
 * ComputeFinalLife. During the battle, own operations go out through an acknowledged send queue.
 * Server frame messages arrive as Lua tables and are rebuilt into frame actions. RoundStart and
 * GateStart are driven by the level flow, and monster routes come from a breadth-first search over
 * movable grids. SendOver assembles the mode-specific end report and runs the configuration
 * checks, and ResetData restores defaults between battles.
 */
using Game.BussinessData;
using Game.Bussiness;
using Game.Logic;
using LuaInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    /// <summary>
    /// Registered in the Facade and read by many battle controllers. Because of that, most of its
    /// state is public and keyed by group index, with 1 and 2 as the two sides.
    /// </summary>
    public class BattlePvpProxy : Proxy
    {
        /// 上下文缓存
        public GameContext ctx = GameContext.GetInstance();

        /// <summary>
        /// The self role's id_short, taken from the role with is_self == 1 in InitData. It is the
        /// key into opDatas for every operation this client sends, and the id_short placed in the
        /// end report.
        /// </summary>
        public string accountId = "";

        /// <summary>
        /// The opponent's id_short, also set in InitData. InitData gives it its own opDatas entry,
        /// and GetRoleInfo uses it to find the opponent's role info.
        /// </summary>
        public string pkAccountId = "";

        public int round;

        /// <summary>
        /// Stays none until CheckResult or SetBattleResult assigns it. SetBattleResult ignores
        /// every call once it is set. SetSelfLife and SetEnemyLife only route a value through the
        /// invincibility check while it is still none.
        /// </summary>
        public BattleDefine.BattleResult result;

        /// <summary>
        /// Set by GateStart. SendOver uses it as the reported gate in several modes and always
        /// sends it as spawn_gate.
        /// </summary>
        public int gateId;

        /// <summary>
        /// GateStart compares the incoming settle gate against this stored value to decide whether
        /// a settle-gate change happened, so it must hold the previous value until that comparison
        /// runs.
        /// </summary>
        public int settleGateId;

        /// <summary>
        /// GetHeartBeatId increments before returning, so after ResetData the first id handed out
        /// is 1.
        /// </summary>
        public int heartBeatId;

        /// <summary>
        /// The last server frame applied locally. Recv16508 accepts only frame + 1, Recv16515
        /// replays only operations after it, and Recv16511 ignores a start message once it is above
        /// zero.
        /// </summary>
        public int frame;

        /// <summary>
        /// The self side's group index, assigned in InitData from the self role's index after any
        /// index swap. Almost every self/enemy decision in this class compares against it.
        /// </summary>
        public int groupIndex;

        /// <summary>
        /// The opponent side's group index, set in InitData alongside pkAccountId.
        /// </summary>
        public int pkGroupIndex;

        /// <summary>
        /// Keyed by id_short and filled for every role in InitData. GetRoleInfo reads it with the
        /// dictionary indexer, so looking up an id that was never stored throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, ScArenaRoleInfo> roleInfos = new Dictionary<string, ScArenaRoleInfo>();

        /// <summary>
        /// Opponent hero attributes keyed by the server hero id (heroInfo.id), built by InitPkInfo.
        /// </summary>
        public Dictionary<int, BattleHeroAttr> pkRoleAttr = new Dictionary<int, BattleHeroAttr>();

        /// <summary>
        /// Opponent hero ids in the order InitPkInfo met them.
        /// </summary>
        public List<int> pkRoleList = new List<int>();

        /// <summary>
        /// GetRoleAttr falls back to this dictionary when a hero id is not in pkRoleAttr.
        /// </summary>
        public Dictionary<int, BattleHeroAttr> pkRoleSubAttr = new Dictionary<int, BattleHeroAttr>();

        public List<int> pkRoleSubList = new List<int>();

        /// <summary>
        /// Maps an opponent base id to its hero id. When two heroes share a base id, the later one
        /// in the hero list overwrites the earlier.
        /// </summary>
        public Dictionary<int, int> dicPkRoleBaseId = new Dictionary<int, int>();

        /// <summary>
        /// Keeps the last opponent PkRoleElement passed to InitPkInfo; nothing in this class reads
        /// it afterwards.
        /// </summary>
        private PkRoleElement pkHeroInfo;

        /// <summary>
        /// Holds the self base life multiplied by selfLifeEncrypt, never the plain value.
        /// GetSelfLife divides it back. Only SetSelfLife writes it, and it rolls a new factor on
        /// each write. For example, life 5000 with factor 37 is stored as 185000 and read back as
        /// 5000.
        /// </summary>
        public long selfLife;

        /// <summary>
        /// Starts at 1 and is reset to 1 so that the zero pair left by ResetData reads as 0 without
        /// dividing by zero.
        /// </summary>
        public int selfLifeEncrypt = 1;

        /// <summary>
        /// Same scheme as selfLife for the opponent side, written only by SetEnemyLife.
        /// </summary>
        public long enemyLife;

        public int enemyLifeEncrypt = 1;

        /// <summary>
        /// Self maximum life times selfMaxLifeEncrypt. SetSelfMaxLife rolls the factor with
        /// BaseUtils.MathRandom between 1 and 1000.
        /// </summary>
        public long selfMaxLife;

        public int selfMaxLifeEncrypt = 1;

        /// <summary>
        /// Opponent maximum life stored with the same multiply-by-factor scheme, written by
        /// SetEnemyMaxLife.
        /// </summary>
        public long enemyMaxLife;

        public int enemyMaxLifeEncrypt = 1;
    
        /// <summary>
        /// Self shield times selfShieldEncrypt, written by SetSelfShield and ChangeSelfShield.
        /// ChangeSelfLife spends it before life.
        /// </summary>
        public long selfShield;

        public int selfShieldEncrypt = 1;
    
        /// <summary>
        /// Opponent shield stored the same way, spent first by ChangeEnemyLife.
        /// </summary>
        public long enemyShield;

        public int enemyShieldEncrypt = 1;
        
        /// <summary>
        /// Snapshot of the self maximum life taken at the end of ComputeFinalLife. In a won tower
        /// battle, SendOver reports current life minus this value under key 100001.
        /// </summary>
        public long selfInitMaxLife;

        /// <summary>
        /// Opponent counterpart of selfInitMaxLife, returned by GetInitMaxLife for the other group.
        /// </summary>
        public long enemyInitMaxLife;

        /// <summary>
        /// Set in InitData when any role arrives with token 2. It is never cleared there, only by
        /// ResetData.
        /// </summary>
        public bool isRobot;

        /// <summary>
        /// Set when a lose result is applied through SetBattleResult in PvP or single modes.
        /// </summary>
        public bool surrender;

        /// <summary>
        /// Reset to 1 by InitData and ResetData, and overwritten through SetMonsterLevel.
        /// </summary>
        public int monsterLev = 1;

        /// <summary>
        /// Milliseconds left in the current round, counted down by CheckRoundMaxTime. RoundStart
        /// sets it to -1 for rounds without a time limit, and any value at or below zero stops the
        /// countdown.
        /// </summary>
        public int roundTime;

        /// <summary>
        /// Whole seconds shown to the player, the ceiling of roundTime / 1000. It is pushed with
        /// RefreshRoundCountDown only when it changes.
        /// </summary>
        public int roundTimeSec;

        private int[][][] bossWeightList;

        /// <summary>
        /// Per-battle clones of the level's round entries keyed by round number, filled by
        /// InitRoundConfig. RoundStart, IsBossRound and IsRestRound read it.
        /// </summary>
        private Dictionary<int, LevelCounterInfo> dicRoundConfig = new Dictionary<int, LevelCounterInfo>();

        /// <summary>
        /// One OpData per account, holding an operation counter and the operations sent but not yet
        /// acknowledged. InitData recreates it with entries for accountId and pkAccountId.
        /// GetOpIndex and AddSendData use the indexer, so they throw for any other id.
        /// </summary>
        private Dictionary<string, OpData> opDatas = new Dictionary<string, OpData>();

        /// <summary>
        /// Set while replaying frames the client missed. Recv16511, Recv16515 and
        /// BeginTemlateBattle set it and toggle the loading view with it.
        /// </summary>
        public bool isFastForward;

        /// <summary>
        /// Chooses which message ReconnectComplete sends. It is cleared the first time it is used.
        /// </summary>
        public bool isContinueReconnect;

        public int curGateId;

        public int randomBossId;

        public int randomEliteId;

        public List<int> randomBossIdList = new List<int>();

        public Dictionary<int, Dictionary<int, int>> dicGroupAtkGrid = new Dictionary<int, Dictionary<int, int>>();

        public Dictionary<int, Dictionary<int, int>> dicGroupReverseGrid = new Dictionary<int, Dictionary<int, int>>();

        public List<int> gridTrapSetList = new List<int>();

        public int selfArenaLevelScore;

        public int oppositeArenaLevelScore;

        public int arenaMinLevelScore;

        public int arenaMinLevel;

        public int arenaAverageLevel;

        public int pvpShowMonsterLevel;

        public bool isShowFingerTips;

        public bool isShowingCardFinger;

        public bool allowShowMergeGuideTips;

        public bool isShowingMergeGuideTips;

        public int selfBattleNum;

        public int pkBattleNum;

        public Dictionary<int, List<ScArenaHeroInfo>> roleHeroList;

        /// <summary>
        /// Group index → base id → merge count. InitData seeds 0 for every hero in each role's
        /// list. AddMergeCount reads with the indexer, so it only works for seeded base ids.
        /// </summary>
        public Dictionary<int, Dictionary<int, int>> mergeCount = new Dictionary<int, Dictionary<int, int>>();

        /// <summary>
        /// One summon door entity per group, set through SetSummonDoor.
        /// </summary>
        public Dictionary<int, BattleBaseEntity> summonDoorEntitys = new Dictionary<int, BattleBaseEntity>();

        /// <summary>
        /// Combo hero entities under the composite key built in SetComboHero.
        /// virtualComboHeroEntitys below keeps every entity added, including ones whose key was
        /// later overwritten.
        /// </summary>
        private Dictionary<int, BattleHeroEntity> dicVirtualComboHeroEntity = new Dictionary<int, BattleHeroEntity>();

        public List<BattleHeroEntity> virtualComboHeroEntitys = new List<BattleHeroEntity>();

        /// <summary>
        /// dicLines maps group → route column → current line id. dicSpec["specId"] is the running
        /// id handed to special routes by SetSpecLine, SetSpecReverseLine, SetBossLine and
        /// SetSingleCustomizedRoute.
        /// </summary>
        private ChangeLineElement dicGroupIndexChangeLine = new ChangeLineElement();

        /// <summary>
        /// Logic frame of the last SetChangeLine call per group. In cooperative battles both groups
        /// are stamped together.
        /// </summary>
        public Dictionary<int, int> changeLineFrame = new Dictionary<int, int>
        {
            [BattleDefine.GroupIndex.player_1] = 0,
            [BattleDefine.GroupIndex.player_2] = 0
        };

        /// <summary>
        /// Line ids saved by SaveSpecLine under a composite key of frame, group, route index and
        /// grid.
        /// </summary>
        private Dictionary<int, int> dicSaveSpecLine = new Dictionary<int, int>();

        public int lastLineId;

        public int lastLineId2;

        /// <summary>
        /// Per group, the role's echo_attr entries followed by its gem_attr entries, appended in
        /// InitData. GetRampartReduceDamageValue scans it for attribute 4022.
        /// </summary>
        public Dictionary<int, List<ScBaseAttr>> dicGroupIndexEchoAttrList = new Dictionary<int, List<ScBaseAttr>>
        {
            [1] = new List<ScBaseAttr>(),
            [2] = new List<ScBaseAttr>()
        };

        public int initHeroLev = 1;

        /// <summary>
        /// Free-form per-group arguments. SetSelfMaxLife does nothing while the self group's
        /// dictionary contains the key "关卡血量上限".
        /// </summary>
        public Dictionary<int, Dictionary<string, object>> dicGroupIndexSpecArg = new Dictionary<int, Dictionary<string, object>>
        {
            [1] = new Dictionary<string, object>(),
            [2] = new Dictionary<string, object>()
        };

        /// <summary>
        /// Reset to 0 by ResetData; nothing else in this class touches it.
        /// </summary>
        private int singleLoseGate;

        public bool isNoobSingleMission;

        /// <summary>
        /// Set in InitData from chess const 113 for the first-chapter, type-1 single mission. It is
        /// not cleared by ResetData.
        /// </summary>
        public List<List<int>> noobSingleMissionRateData;

        public bool canDropBigBox;

        /// <summary>
        /// Per-group king life adjustment in parts per million, copied from role info by
        /// InitPreData and InitData and applied in ComputeFinalLife. For example, a ratio of 200000
        /// turns a maximum life of 10000 into 12000.
        /// </summary>
        public Dictionary<int, int> dicGroupIndexKingHpRatio = new Dictionary<int, int>
        {
            [0] = 0,
            [1] = 0
        };
    
        /// <summary>
        /// Per-group monster life adjustment copied from role info fix_mon_hp.
        /// </summary>
        public Dictionary<int, long> dicGroupIndexMonsterHpRatio = new Dictionary<int, long>
        {
            [0] = 0L,
            [1] = 0L
        };

        /// <summary>
        /// Per-group monster attack adjustment copied from role info fix_mon_atk.
        /// </summary>
        public Dictionary<int, int> dicGroupIndexMonsterAtkRatio = new Dictionary<int, int>
        {
            [0] = 0,
            [1] = 0
        };

        /// <summary>
        /// Group → base id → the hero's star_dmg list from role info. GetHeroStarDmgRatio indexes
        /// it by star minus one.
        /// </summary>
        public Dictionary<int, Dictionary<int, List<ScBaseKeyVal>>> dicGroupIndexHeroStarDmgRatio = new Dictionary<int, Dictionary<int, List<ScBaseKeyVal>>>
        {
            [1] = new Dictionary<int, List<ScBaseKeyVal>>(),
            [2] = new Dictionary<int, List<ScBaseKeyVal>>()
        };

        /// <summary>
        /// Per-group damage value taken from the career-to-damage config entry whose career_num
        /// equals the number of distinct careers among the role's quality-4-or-higher heroes.
        /// </summary>
        public Dictionary<int, int> dicGroupIndexCareerNumDmg = new Dictionary<int, int>
        {
            [1] = 0,
            [2] = 0
        };
    
        public Dictionary<int, Dictionary<int, int>> dicGroupIndexHeroQualityDmgRatio = new Dictionary<int, Dictionary<int, int>>
        {
            [1] = new Dictionary<int, int>(),
            [2] = new Dictionary<int, int>()
        };

        /// <summary>
        /// 怪物占格的集合
        /// </summary>
        private Dictionary<int, Dictionary<int, FifoMap<int, BattleBaseEntity>>>
            dicGroupIndexMonsterExtraGrids = new Dictionary<int, Dictionary<int, FifoMap<int, BattleBaseEntity>>>
            {
                [1] = new Dictionary<int, FifoMap<int, BattleBaseEntity>>(),
                [2] = new Dictionary<int, FifoMap<int, BattleBaseEntity>>()
            };

        /// <summary>
        /// Tags 1, 2 and 3 record that the 30 % life, 10 % life and last-gate voices have played,
        /// so each plays at most once per battle.
        /// </summary>
        private HashSet<int> arySingleMissionVoiceTag = new HashSet<int>();
        
        /// <summary>
        /// Weekly challenge boss. GateStart upgrades its skill 822013 when the gate has a
        /// configured level.
        /// </summary>
        public BattleNpcEntity weekChallengeBossEntity;

        /// <summary>
        /// Gate id → skill level for the weekly challenge boss, built once in InitData. ResetData
        /// leaves it in place, so later battles reuse the first build.
        /// </summary>
        public Dictionary<int, int> dicWeekChallengeBossGateSkillLevel;

        /// <summary>
        /// Per-battle copy of the weekly challenge boss_reduce_hp_score table, cloned in InitData.
        /// </summary>
        public List<List<int>> weekChallengeBossReduceHpScore;
        
        /// <summary>
        /// Group → base id → accumulated value added by ChangeHeroControlTime.
        /// </summary>
        public Dictionary<int, Dictionary<int, int>> dicGroupIndexHeroControlTime = new Dictionary<int, Dictionary<int, int>>
        {
            [BattleDefine.GroupIndex.player_1] = new Dictionary<int, int>(),
            [BattleDefine.GroupIndex.player_2] = new Dictionary<int, int>()
        };

        /// <summary>
        /// 训练营用记录了每个龙的覆盖数
        /// </summary>
        public Dictionary<int, int> dicDragonOverNum = new Dictionary<int, int>();
        
        /// <summary>
        /// Per-group counter changed by AddForgetDragon and zeroed by ClearForgetDragon.
        /// </summary>
        public Dictionary<int, int> dicForgetDragon = new Dictionary<int, int>();
        
        /// <summary>
        /// Per-group entity id recorded by SaveAngelPossessId and checked by IsAngelPossessId.
        /// </summary>
        public Dictionary<int, int> dicAngelPossessId = new Dictionary<int, int>();

        /// <summary>
        /// Cleared by ClosePvpRobot and set by OpenPvpRobot; nothing else in this class reads it.
        /// </summary>
        private bool robotCanStrength = true;
        
        /// <summary>
        /// One rampart centre strategy entity per group, set through SetRampartCenterEntity.
        /// </summary>
        public Dictionary<int, BattleStrategyEntity> rampartCenterEntity = new Dictionary<int, BattleStrategyEntity>();
        
        /// <summary>
        /// 炮塔用于死局打破攻击的数据
        /// </summary>
        public Dictionary<int, int> battleStopFrame = new Dictionary<int, int>
        {
            [1] = -1,
            [2] = -1
        };

        /// <summary>
        /// 炮塔技能相关数据
        /// </summary>
        public Dictionary<int, List<RampartSkillInfo>> dicGroupIndexRampartSkillDatas = new Dictionary<int, List<RampartSkillInfo>>
        {
            [1] = new List<RampartSkillInfo>(),
            [2] = new List<RampartSkillInfo>()
        };

        /// <summary>
        /// Reset per battle; nothing else in this class reads it.
        /// </summary>
        public Dictionary<int, List<RampartAllSkill>> dicGroupIndexRampartAllSkillDatas = new Dictionary<int, List<RampartAllSkill>>
        {
            [1] = new List<RampartAllSkill>(),
            [2] = new List<RampartAllSkill>()
        };

        /// <summary>
        /// 炮塔能量技能
        /// </summary>
        public Dictionary<int, Dictionary<HeroEnum.Career, BattleEnergyAtkData>> dicGroupIndexEnergyAtkDatas = new Dictionary<int, Dictionary<HeroEnum.Career, BattleEnergyAtkData>>
        {
            [1] = new Dictionary<HeroEnum.Career, BattleEnergyAtkData>() ,
            [2] = new Dictionary<HeroEnum.Career, BattleEnergyAtkData>() 
        };
        
        /// <summary>
        /// 能量武器技能
        /// </summary>
        public Dictionary<int, int> dicGroupIndexWeaponEnergy = new Dictionary<int, int>
        {
            [1] = 0,
            [2] = 0,
        };
        
        /// <summary>
        /// Per group, one entry per king skill that matches a mount skin's first skill, with num
        /// starting at 1. Tower battles subtract transferred usage from num. GetRoleMountId picks
        /// the first entry with num above zero, and InitFinalData unmounts when every num is zero
        /// or below.
        /// </summary>
        public Dictionary<int, List<GroupIndexMountSkillInfo>> dicGroupIndexMountSkillDatas = new Dictionary<int, List<GroupIndexMountSkillInfo>>
        {
            [1] = new List<GroupIndexMountSkillInfo>(),
            [2] = new List<GroupIndexMountSkillInfo>()
        };
        
        /// <summary>
        /// 保存用于守护战的技能等级
        /// </summary>
        public Dictionary<int, Dictionary<int, int>> dicGroupIndexDefSkill = new Dictionary<int, Dictionary<int, int>>
        {
            [1] = new Dictionary<int, int>(),
            [2] = new Dictionary<int, int>()
        };

        /// <summary>
        /// The collaborators below are cached by OnLuaReload. The first group is refetched on every
        /// reload, and the rest are fetched only while still null.
        /// </summary>
        private BattleProxy battleProxy;

        private BattleLevelProxy battleLevelProxy;

        private BattleReportCtrl battleReportCtrl;

        private BattleEntityProxy battleEntityProxy;

        private BattleLiveHeroDataCtrl battleLiveHeroDataCtrl;

        private BattleChessProxy battleChessProxy;

        private BattleEnterCtrl battleEnterCtrl;

        private BattleConfigProxy battleConfigProxy;

        private BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;

        private BattleEventCtrl battleEventCtrl;

        private PlayerGuideCtrl playerGuideCtrl;

        private BattleCtrl battleCtrl;

        private BattleResultProxy battleResultProxy;

        private BattlePvpCtrl battlePvpCtrl;

        private BattleMonsterGridCtrl battleMonsterGridCtrl;

        private BattleFrameActionCtrl battleFrameActionCtrl;
        
        private BattleGuildChallengeCtrl battleGuildChallengeCtrl;
        
        private BattleTowerCtrl battleTowerCtrl;

        private BattleAttrChangeCtrl battleAttrChangeCtrl;

        private BattleTemplateCtrl battleTemplateCtrl;

        private BattleAiCtrl battleAiCtrl;

        private BattleRogueCtrl battleRogueCtrl;

        private BattleLockStepCtrl battleLockStepCtrl;

        private BattleStrategyProxy battleStrategyProxy;

        private BattleChristmasChallengeCtrl battleChristmasChallengeCtrl;

        private BattleDataProxy battleDataProxy;
        
        /// <summary>
        /// Started by CheckCooperateEnter and cancelled by Recv16511 and BeginTemlateBattle once
        /// the battle actually starts.
        /// </summary>
        private TimerAction checkCooperateEnterTimer;

        /// <summary>
        /// Non-null while a template battle start is pending from Recv16499. Recv16511 returns
        /// early during that window.
        /// </summary>
        private TimerAction templateBattleEnterTimer;

        /// <summary>
        /// The Lua SendMsg function, always called with instanceTable as its first argument, then
        /// the message id and payload.
        /// </summary>
        private LuaFunction sendMsgFunc;

        /// <summary>
        /// The Lua proxy instance returned by Facade.GetProxy, bound by InitLua.
        /// </summary>
        private LuaTable instanceTable;

        /// <summary>
        /// 远程怪物在场上的数量
        /// </summary>
        private int rangedMonsterCount = 0;

        /// <summary>
        /// Group → base id → number of units still being created. Add raises it and Reduce lowers
        /// it.
        /// </summary>
        public Dictionary<int, Dictionary<int, int>> dicCreatingBaseIdUnitNum = new Dictionary<int, Dictionary<int, int>>
        {
            [BattleDefine.GroupIndex.player_1] = new Dictionary<int, int>(),
            [BattleDefine.GroupIndex.player_2] = new Dictionary<int, int>()
        };
        
        /// <summary>
        /// Set by the first AddCreatingSummonNum of a battle. ReduceCreatingSummonNum does nothing
        /// until it is set, and ResetData only clears the counts when it is set.
        /// </summary>
        private bool isCalCreatingBaseIdUnitNum = false;

        public Dictionary<int, Dictionary<int, bool>> dicGroupIndexBDCareer = new Dictionary<int, Dictionary<int, bool>>()
        {
            [BattleDefine.GroupIndex.player_1] = new Dictionary<int, bool>(),
            [BattleDefine.GroupIndex.player_2] = new Dictionary<int, bool>()
        };

        /// <summary>
        /// Counts AddOldTreasureSkill calls. A won tower SendOver reports it under key 71002, one
        /// lower if the role strategy entity still holds that skill.
        /// </summary>
        public int useOldTreasureBearSkillTimes = 0;

        public BattlePvpProxy(Facade facade) : base(facade)
        {
        }

        /// <summary>
        /// Asks the Lua Facade.GetProxy for the instance of the Lua BattlePvpProxy table, then
        /// caches that instance and its SendMsg function. Every SendMsg* method except SendMsg16509
        /// depends on this having run.
        /// </summary>
        private void InitLua()
        {
            LuaFunction getProxyFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            LuaTable battlePvpProxyTable = (LuaTable) ctx.LuaState["BattlePvpProxy"];
            instanceTable = getProxyFunc.Invoke<LuaTable, LuaTable>(battlePvpProxyTable);
            sendMsgFunc = battlePvpProxyTable.GetLuaFunction("SendMsg");
        }

        /// <summary>
        /// Runs on initialization and again after a Lua reload. Reloading refreshes the proxy and
        /// controller references and, through InitLua, rebinds the Lua instance and SendMsg, so
        /// stale Lua references are not kept.
        /// </summary>
        public override void OnLuaReload()
        {
            battleProxy = Facade.GetProxy<BattleProxy>();

            battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();

            battleReportCtrl = Facade.GetCtrl<BattleReportCtrl>();

            battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();

            battleLiveHeroDataCtrl = Facade.GetCtrl<BattleLiveHeroDataCtrl>();

            battleChessProxy = Facade.GetProxy<BattleChessProxy>();

            battleEnterCtrl = Facade.GetCtrl<BattleEnterCtrl>();

            battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();

            battleHeroEchoAttributeCtrl = Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();

            battleEventCtrl = Facade.GetCtrl<BattleEventCtrl>();

            playerGuideCtrl = Facade.GetCtrl<PlayerGuideCtrl>();

            battleCtrl = Facade.GetCtrl<BattleCtrl>();

            battleResultProxy = Facade.GetProxy<BattleResultProxy>();

            battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();

            battleMonsterGridCtrl = Facade.GetCtrl<BattleMonsterGridCtrl>();
            
            // These fields are only fetched while null, so a reload keeps the instances already
            // held.
            if (battleFrameActionCtrl == null) battleFrameActionCtrl = Facade.GetCtrl<BattleFrameActionCtrl>();
            if (battleGuildChallengeCtrl == null) battleGuildChallengeCtrl = Facade.GetCtrl<BattleGuildChallengeCtrl>();
            if (battleTowerCtrl == null) battleTowerCtrl = Facade.GetCtrl<BattleTowerCtrl>();
            if (battleAttrChangeCtrl == null) battleAttrChangeCtrl = Facade.GetCtrl<BattleAttrChangeCtrl>();

            if (battleTemplateCtrl == null) battleTemplateCtrl = Facade.GetCtrl<BattleTemplateCtrl>();

            if (battleAiCtrl == null) battleAiCtrl = Facade.GetCtrl<BattleAiCtrl>();
            
            if (battleRogueCtrl == null) battleRogueCtrl = Facade.GetCtrl<BattleRogueCtrl>();
            
            if (battleLockStepCtrl == null) battleLockStepCtrl = Facade.GetCtrl<BattleLockStepCtrl>();
            
            if (battleStrategyProxy == null) battleStrategyProxy = Facade.GetProxy<BattleStrategyProxy>();

            if (battleChristmasChallengeCtrl == null) battleChristmasChallengeCtrl = Facade.GetCtrl<BattleChristmasChallengeCtrl>();
            
            if (battleDataProxy == null) battleDataProxy = Facade.GetProxy<BattleDataProxy>();
            
            // Must run after the collaborators are cached, because it replaces the Lua references
            // that every send path uses.
            InitLua();
        }
        
        public override void OnInitialize()
        {
            // Initialization is the same work as a Lua reload.
            this.OnLuaReload();
        }

        /// <summary>
        /// Restores the per-battle defaults between battles. Many dictionaries are replaced with
        /// new instances rather than cleared, so a reference taken earlier by another object keeps
        /// the old contents. It also unregisters the Lua reconnect hook and runs the Lua-side
        /// ResetData.
        /// </summary>
        public override void ResetData()
        {
            // Clears the index swap, so the next InitData keeps the server's group indices unless
            // the flag is set again first.
            BattleDefine.useGroupIndex2 = false;
            round = 0;
            gateId = 0;
            settleGateId = 0;
            result = BattleDefine.BattleResult.none;
            heartBeatId = 0;
            frame = 0;
            roleInfos.Clear();
            pkHeroInfo = null;
            pkRoleAttr.Clear();
            pkRoleList.Clear();
            pkRoleSubAttr.Clear();
            pkRoleSubList.Clear();
            dicPkRoleBaseId.Clear();
            selfLife = 0;
            enemyLife = 0;
            selfLifeEncrypt = 1;
            enemyLifeEncrypt = 1;
            selfMaxLife = 0;
            enemyMaxLife = 0;
            selfMaxLifeEncrypt = 1;
            enemyMaxLifeEncrypt = 1;
            selfShield = 0L;
            enemyShield = 0L;
            selfShieldEncrypt = 1;
            enemyShieldEncrypt = 1;
            selfInitMaxLife = 0;
            enemyInitMaxLife = 0;
            isRobot = false;
            surrender = false;
            monsterLev = 1;
            roundTime = 0;
            roundTimeSec = 0;
            dicRoundConfig.Clear();
            bossWeightList = null;
            opDatas.Clear();
            isFastForward = false;
            isContinueReconnect = false;
            curGateId = 0;
            randomBossId = 0;
            randomEliteId = 0;
            randomBossIdList.Clear();
            dicGroupAtkGrid.Clear();
            dicGroupReverseGrid.Clear();
            gridTrapSetList.Clear();
            selfArenaLevelScore = 0;
            oppositeArenaLevelScore = 0;
            arenaMinLevelScore = 0;
            arenaMinLevel = 0;
            arenaAverageLevel = 0;
            pvpShowMonsterLevel = 0;
            isShowFingerTips = false;
            isShowingCardFinger = false;
            allowShowMergeGuideTips = false;
            isShowingMergeGuideTips = false;
            selfBattleNum = 0;
            pkBattleNum = 0;
            roleHeroList.Clear();
            mergeCount.Clear();
            summonDoorEntitys.Clear();
            dicVirtualComboHeroEntity.Clear();
            virtualComboHeroEntitys.Clear();
            // Replaced rather than cleared, so both group keys exist again before InitData adds
            // mount entries for them.
            dicGroupIndexMountSkillDatas = new Dictionary<int, List<GroupIndexMountSkillInfo>>
            {
                [1] = new List<GroupIndexMountSkillInfo>(),
                [2] = new List<GroupIndexMountSkillInfo>()
            };
            dicGroupIndexEchoAttrList = new Dictionary<int, List<ScBaseAttr>>
            {
                [1] = new List<ScBaseAttr>(),
                [2] = new List<ScBaseAttr>()
            };
            dicGroupIndexRampartSkillDatas = new Dictionary<int, List<RampartSkillInfo>>
            {
                [1] = new List<RampartSkillInfo>(),
                [2] = new List<RampartSkillInfo>()
            };
            initHeroLev = 1;
            lastLineId = 0;
            lastLineId2 = 0;
            dicGroupIndexSpecArg = new Dictionary<int, Dictionary<string, object>>
            {
                [1] = new Dictionary<string, object>(),
                [2] = new Dictionary<string, object>()
            };
            singleLoseGate = 0;
            // Clears the per-group column lines and the special route counter together.
            dicGroupIndexChangeLine.ResetData();
            changeLineFrame = new Dictionary<int, int>
            {
                [1] = 0,
                [2] = 0
            };
            dicSaveSpecLine.Clear();
            dicGroupIndexKingHpRatio = new Dictionary<int, int>
            {
                [1] = 0,
                [2] = 0
            };
            dicGroupIndexMonsterHpRatio = new Dictionary<int, long>
            {
                [1] = 0,
                [2] = 0
            };
            dicGroupIndexMonsterAtkRatio = new Dictionary<int, int>
            {
                [1] = 0,
                [2] = 0
            };
            dicGroupIndexCareerNumDmg = new Dictionary<int, int>
            {
                [1] = 0,
                [2] = 0
            };
            dicGroupIndexHeroQualityDmgRatio = new Dictionary<int, Dictionary<int, int>>
            {
                [1] = new Dictionary<int, int>(),
                [2] = new Dictionary<int, int>()
            };
            dicDragonOverNum = new Dictionary<int, int>();
            dicForgetDragon = new Dictionary<int, int>();
            dicAngelPossessId = new Dictionary<int, int>();
            dicGroupIndexMonsterExtraGrids = new Dictionary<int, Dictionary<int, FifoMap<int, BattleBaseEntity>>>()
            {
                [BattleDefine.GroupIndex.player_1] = new Dictionary<int, FifoMap<int, BattleBaseEntity>>(),
                [BattleDefine.GroupIndex.player_2] = new Dictionary<int, FifoMap<int, BattleBaseEntity>>()
            };
            arySingleMissionVoiceTag.Clear();
            dicGroupIndexHeroControlTime = new Dictionary<int, Dictionary<int, int>>
            {
                [BattleDefine.GroupIndex.player_1] = new Dictionary<int, int>(),
                [BattleDefine.GroupIndex.player_2] = new Dictionary<int, int>()
            };
            battleStopFrame = new Dictionary<int, int>
            {
                [1] = -1,
                [2] = -1
            };

            dicGroupIndexRampartSkillDatas = new Dictionary<int, List<RampartSkillInfo>>
            {
                [1] = new List<RampartSkillInfo>(),
                [2] = new List<RampartSkillInfo>()
            };
            dicGroupIndexRampartAllSkillDatas = new Dictionary<int, List<RampartAllSkill>>
            {
                [1] = new List<RampartAllSkill>(),
                [2] = new List<RampartAllSkill>()
            };
            dicGroupIndexEnergyAtkDatas = new Dictionary<int, Dictionary<HeroEnum.Career, BattleEnergyAtkData>>
            {
                [1] = new Dictionary<HeroEnum.Career, BattleEnergyAtkData>(),
                [2] = new Dictionary<HeroEnum.Career, BattleEnergyAtkData>()
            };
            dicGroupIndexWeaponEnergy = new Dictionary<int, int>
            {
                [1] = 0,
                [2] = 0,
            };
            dicGroupIndexDefSkill = new Dictionary<int, Dictionary<int, int>>
            {
                [1] = new Dictionary<int, int>(),
                [2] = new Dictionary<int, int>()
            };

            dicGroupIndexBDCareer = new Dictionary<int, Dictionary<int, bool>>
            {
                [1] = new Dictionary<int, bool>(),
                [2] = new Dictionary<int, bool>()
            };
            dicGroupIndexHeroStarDmgRatio = new Dictionary<int, Dictionary<int, List<ScBaseKeyVal>>>
            {
                [1] = new Dictionary<int, List<ScBaseKeyVal>>(),
                [2] = new Dictionary<int, List<ScBaseKeyVal>>()
            };
            canDropBigBox = false;
            robotCanStrength = true;
            useOldTreasureBearSkillTimes = 0;

            rangedMonsterCount = 0;

            weekChallengeBossEntity = null;
            weekChallengeBossReduceHpScore = null;
            
            // The counts are only cleared when an Add happened in this battle. In that case both
            // group dictionaries are cleared, not just the one that was used.
            if(isCalCreatingBaseIdUnitNum) {
                isCalCreatingBaseIdUnitNum = false;
                
                dicCreatingBaseIdUnitNum[1].Clear();
                dicCreatingBaseIdUnitNum[2].Clear();
            }
            
            rampartCenterEntity.Clear();
            // Must run before ResetDataLua so the Lua side stops reconnect handling before its
            // state is reset.
            UnRegisterOverReconnect();
            ResetDataLua();
        }

        protected override void __initProxy()
        {
            base.__initProxy();
        }

        /// <summary>
        /// Builds a fresh Lua table with op, opIndex and idShort and sends it as message 16507.
        /// SendMyHeroOp, SendMyCommonOp and CheckReSendOp all send through here, so a resent
        /// operation carries its original index.
        /// </summary>
        private void SendMsg16507(PvpOperateData data)
        {
            LuaTable arg = ctx.LuaState.NewTable(0, 0);
            arg["op"] = data.op;
            arg["opIndex"] = data.opIndex;
            arg["idShort"] = data.idShort;
            sendMsgFunc.Call(instanceTable, 16507, arg);
        }

        public void SendMsg16516(bool isPause)
        {
            LuaTable arg = ctx.LuaState.NewTable(0, 0);
            // The pause flag is encoded as 1 for paused and 2 for resumed, not as a boolean.
            arg["pause"] = isPause ? 1 : 2;
            sendMsgFunc.Call(instanceTable, 16516, arg);
        }
        
        /// <summary>
        /// Passes the three values straight to Lua as positional arguments. GateStart uses it to
        /// send the per-settle-gate report.
        /// </summary>
        public void SendMsg16528(int level_id, string uuid, string report) {
            sendMsgFunc.Call(instanceTable, 16528, level_id, uuid, report);
        }

        public void SendMsg16515()
        {
            // Messages 16515, 16532, 16533, 16503, 16500 and 16910 carry no payload and share
            // SendMsgSimpleInner.
            SendMsgSimpleInner(16515);
        }

        /// <summary>
        /// Runs before InitData. For a tower battle it sets the tower round to continue from, then
        /// copies the three role adjustment ratios so they are in place early.
        /// </summary>
        public void InitPreData(Sc16502 data)
        {
            if (battleProxy.IsSingleTower())
            {
                // The first extra argument holds the last finished layer. For example, val 4 makes
                // the tower resume at round 5, and a missing argument starts it at round 1.
                var layer = data.extra_args.Count > 0 ? data.extra_args[0] : null;
                if (layer != null)
                {
                    battleTowerCtrl.lastRoundId = (int)layer.val + 1;
                }
                else
                {
                    battleTowerCtrl.lastRoundId = 1;
                }
            }
            
            // Keyed by each role's server index. InitData writes the same three values again after
            // any index swap.
            foreach (ScArenaRoleInfo roleInfo in data.role_infos)
            {
                int index = roleInfo.index;
                dicGroupIndexKingHpRatio[index] = roleInfo.fix_king_hp;
                dicGroupIndexMonsterHpRatio[index] = roleInfo.fix_mon_hp;
                dicGroupIndexMonsterAtkRatio[index] = roleInfo.fix_mon_atk;
            }
        }

        /// <summary>
        /// Copies the report into a Lua table and hands it to Lua's Send16509FromCS, not the cached
        /// SendMsg. Only the fields assigned here reach Lua.
        /// </summary>
        public void SendMsg16509(SendData16509 sendData)
        {
            LuaTable arg = ctx.LuaState.NewTable(0, 0);
            arg["levelId"] = sendData.levelId;
            arg["time"] = sendData.time;
            arg["result"] = sendData.result;
            arg["md5"] = sendData.opMd5;
            arg["version"] = sendData.version;
            arg["frames"] = sendData.frames;
            arg["uuid"] = sendData.uuid;
            arg["id_short"] = sendData.id_short;
            arg["rounds"] = sendData.rounds;
            arg["gate"] = sendData.gate;
            arg["kill_num"] = sendData.kill_num;
            arg["kill_monster_hp_rate"] = sendData.kill_monster_hp_rate;
            arg["boss_kill_num"] = sendData.boss_kill_num;
            arg["hp_rate"] = sendData.hp_rate;

            // is_gm is 3 when the cheat flag is set, 1 when debug actions are in use, and 0
            // otherwise. The cheat flag wins when both are set, which is why CheckCheat must run
            // before this call.
            int is_gm = 0;
            if (BattleDefine.isCheat)
            {
                is_gm = 3;
            }
            else if (BattleDefine.isUseDebugAction)
            {
                is_gm = 1;
            }

            arg["is_gm"] = is_gm;
            arg["spawn_gate"] = sendData.spawn_gate;
            arg["extra"] = sendData.extra;
            arg["report"] = sendData.report;
            arg["misc"] = sendData.misc;

            // misc2 is only assigned when a tower win built it, so other modes send no misc2 key
            // at all.
            if (sendData.misc2 != null)
            {
                arg["misc2"] = sendData.misc2;
            }

            // Looks up the Lua instance again on every call instead of using instanceTable.
            LuaFunction getProxyFunc = ((LuaTable) this.ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            LuaTable battlePvpProxyTable = (LuaTable) this.ctx.LuaState["BattlePvpProxy"];
            LuaTable table = getProxyFunc.Invoke<LuaTable, LuaTable>(battlePvpProxyTable);
            LuaFunction sendMsgFunc = battlePvpProxyTable.GetLuaFunction("Send16509FromCS");
            sendMsgFunc.Call(table, arg);
        }

        public void SendMsg16499( LuaTable sendData)
        {
            sendMsgFunc.Call(instanceTable, 16499, sendData);
        }

        public void SendMsg16532()
        {
            SendMsgSimpleInner(16532);
        }
        
        public void SendMsg16533()
        {
            SendMsgSimpleInner(16533);
        }
        
        public void SendMsg16503() {
            SendMsgSimpleInner(16503);
        }

        public void SendMsg16500()
        {
            SendMsgSimpleInner(16500);
        }

        public void SendMsg16910()
        {
            SendMsgSimpleInner(16910);
        }

        private void SendMsgSimpleInner(int protoId)
        {
            // Calls Lua SendMsg with just the message id after the instance.
            sendMsgFunc.Call(instanceTable, protoId);
        }

        public int GetHeartBeatId()
        {
            // Pre-increment, so the first id after a reset is 1 and ids never repeat within a
            // battle.
            heartBeatId++;
            return heartBeatId;
        }

        public int GetOpIndex(string idShort)
        {
            // The indexer throws for an account without an OpData, so this only works after
            // InitData has created the entries. Pre-increment hands out 1 for the first operation
            // of a battle.
            OpData opData = opDatas[idShort];
            return ++opData.opIndex;
        }

        void AddSendData(string idShort, int opIndex, PvpOperateData data)
        {
            // Keeps the operation under its index in FIFO order until Recv16507 acknowledges it.
            OpData opData = opDatas[idShort];

            opData.sendMsgs.PushBack(opIndex, data);
        }

        public void UnlockOp(string idShort, int opIndex)
        {
            // An acknowledgement for an unknown account is ignored. Removing an index that is
            // already gone is left to FifoMap.
            OpData opData;
            if (!opDatas.TryGetValue(idShort, out opData))
            {
                return;
            }

            opData.sendMsgs.Remove(opIndex);
        }

        /// <summary>
        /// Resends every own operation still waiting for acknowledgement, oldest first. Entries are
        /// not removed here, so an operation can be resent several times until its acknowledgement
        /// arrives.
        /// </summary>
        public void CheckReSendOp()
        {
            string idShort = accountId;
            FifoMap<int, PvpOperateData> map = opDatas[idShort].sendMsgs;
            if (map.Count <= 0)
            {
                return;
            }

            foreach (var kv in map.Items())
            {
                SendMsg16507(kv.Value);
            }
        }

        /// <summary>
        /// Special run type sends nothing. A simulated battle queues the action locally for the
        /// next logic frame. Otherwise the action is encoded, given the next operation index,
        /// recorded as pending and then sent. Recording it before sending lets CheckReSendOp resend
        /// it if the acknowledgement never arrives.
        /// </summary>
        public void SendMyHeroOp(BattleBaseFrameAction data)
        {
            if (BattleDefine.RUN_TYPE == BattleDefine.RunType.Special)
            {
                return;
            }

            if (BattleDefine.isSimulateBattle)
            {
                Facade.GetCtrl<BattleFrameActionCtrl>().AddLocalFrameAction(BattleDefine.logicFrame + 1, data, true);
                return;
            }

            byte[] op = TableSerializer.Encode(data);
            int opIndex = GetOpIndex(accountId);
            string idShort = accountId;

            PvpOperateData innerData = new PvpOperateData();
            innerData.idShort = idShort;
            innerData.opIndex = opIndex;
            innerData.op = op;
            innerData.protoId = 16507;

            AddSendData(idShort, opIndex, innerData);

            SendMsg16507(innerData);
        }

        /// <summary> 允许没有开局帧的前提下发任何帧操作 </summary>
        public void SendMyCommonOp(BattleBaseFrameAction data)
        {
            // The body matches SendMyHeroOp step for step: same early exits, same encoding, same
            // pending record and same message 16507.
            if (BattleDefine.RUN_TYPE == BattleDefine.RunType.Special)
            {
                return;
            }

            if (BattleDefine.isSimulateBattle)
            {
                Facade.GetCtrl<BattleFrameActionCtrl>().AddLocalFrameAction(BattleDefine.logicFrame + 1, data, true);
                return;
            }

            byte[] op = TableSerializer.Encode(data);
            int opIndex = GetOpIndex(accountId);
            string idShort = accountId;

            PvpOperateData innerData = new PvpOperateData();
            innerData.idShort = idShort;
            innerData.opIndex = opIndex;
            innerData.op = op;
            innerData.protoId = 16507;

            AddSendData(idShort, opIndex, innerData);

            SendMsg16507(innerData);
        }

        /// <summary>
        /// After a reconnect, sends 16515 once when a continue-reconnect was requested, which also
        /// clears the request. Otherwise it sends 16532.
        /// </summary>
        public void ReconnectComplete() {
            if (isContinueReconnect) {
                isContinueReconnect = false;
                SendMsg16515();
            } else {
                SendMsg16532();
            }
        }

        /// <summary>
        /// Builds and sends the end-of-battle report. Watching, skill preview, level 600001 and
        /// template battles send nothing. The rest chooses the reported gate, computes the life and
        /// boss percentages, builds a mode-specific report string and misc key/value tables, runs
        /// the cheat checks, and passes everything to SendMsg16509.
        /// </summary>
        public void SendOver() {
            if (BattleDefine.isWatchBattle) {
                return;
            }

            if (BattleDefine.isHeroSkillPreview) {
                return;
            }

            if (battleProxy.levelId == 600001)
            {
                return;
            }
            
            if (battleTemplateCtrl.isUseTemplateBattle) {
                return;
            }
            
            // Reads the outcome from battleProxy rather than from this proxy's result field. The
            // local shadows the field for the rest of the method.
            BattleDefine.BattleResult result = battleProxy.battleResult;
            bool isWin = result == BattleDefine.BattleResult.win;
            // The reported gate depends on the mode. A won single mission reports its last gate,
            // and a tower reports the current gate. Other single or cooperative modes report the
            // first gate that still has monsters left, falling back to the current gate.
            int gate = 0;
            if (battleProxy.IsSingleMode() || battleProxy.IsCooperate())
            {
                SortedDictionary<int, GateElement> dict = battleLevelProxy.GetGateList();
                if (battleProxy.IsSingleMission() && isWin)
                {
                    gate = dict.Last().Value.gateId;
                    gateId = gate;
                }
                else if (battleProxy.IsSingleTower())
                {
                    gate = gateId;
                }
                else
                {
                    // Takes the first entry, in enumeration order, whose remaining monster count
                    // is above zero. For example, counts {1:0, 2:3, 3:5} report gate 2.
                    int missGate = 0;
                    foreach (var kv in battleLevelProxy.aryGateRemainMonsterNum)
                    {
                        int key = kv.Key;
                        int value = kv.Value;
                        if (value > 0)
                        {
                            missGate = key;
                            break;
                        }
                    }

                    if (missGate != 0)
                    {
                        gate = missGate;
                    }
                    else
                    {
                        gate = gateId;
                    }
                }

                // A cooperative win overrides the choice above with the last gate and also stores
                // it in gateId, so spawn_gate matches.
                if (battleProxy.IsCooperate() && isWin)
                {
                    // dict is a SortedDictionary, so the last item by position is the last gate.
                    gate = dict.Last().Value.gateId;
                    gateId = gate;
                }
            }
            else
            {
                gate = gateId;
            }
            
            int settleGate = 0;
            // The settle gate comes from the chosen gate's config and stays 0 when that gate has
            // no element.
            GateElement element = battleLevelProxy.GetGate(gate);
            if (element != null)
            {
                settleGate = element.settleGateId;
            }
            
            BattleFrame[] op = null;
            // Life percentage sent as hp_rate, always 0 on a loss. On a win, the integer division
            // truncates and the result is raised to at least 1. For example, 2340 of 10000 gives
            // 23, and 5 of 10000 gives 0, which is raised to 1.
            int hppRate = isWin ? Mathf.Max((int)Mathf.Floor(this.GetSelfLife() * 100 / this.GetSelfMaxLife()), 1) : 0;

            int bossRate = 0;
            string report = null;
            string extraReport = null;
            LuaTable misc = ctx.LuaState.NewTable(0, 0);
            LuaTable misc2 = null;
            // bossRate is only filled for single missions. A win reports 100, and a loss reports
            // the killed share of total monster life as a floored percentage. For example, 7500
            // killed of 10000 gives 75.
            if (battleProxy.IsSingleMission())
            {
                report = battleReportCtrl.BuildSinlgeMissionBattleData(hppRate);
                if (isWin)
                {
                    bossRate = 100;
                }
                else
                {
                    bossRate = (int) Mathf.Floor((battleLevelProxy.missionKillMonsterTotalHp) * 100 /
                                                   (battleLevelProxy.totalMonsterHp));
                }
            }
            else if (battleProxy.IsArenaPvp() || battleProxy.IsMinePvp() || battleProxy.IsGuildPvp() ||
                     battleProxy.IsCrossPvp())
            {
                // The PvP-style modes send the enemy's remaining life under key 1 and its maximum
                // life under key 2. They also notify the AI and report controllers of the outcome.
                report = battleReportCtrl.BuildPvpBattleData();
                LuaTable element0 = ctx.LuaState.NewTable(0, 0);
                element0["key"] = 1;
                element0["val"] = GetEnemyLife();
                misc[1] = element0;
                LuaTable element1 = ctx.LuaState.NewTable(0, 0);
                element1["key"] = 2;
                element1["val"] = GetEnemyMaxLife();
                misc[2] = element1;

                battleAiCtrl.AreanPvpEndReport(result);
                
                //战斗结束时的上报数据
                battleReportCtrl.AreanPvpEndResultReport(result);
            }
            else if (battleProxy.IsCooperate())
            {
                report = battleReportCtrl.BuildCooperateBattleData(gate);
                extraReport = battleReportCtrl.ReportCooperateExtraData();
            }
            else if (battleProxy.IsSingleGoldDungeon())
            {
                report = battleReportCtrl.BuildSingleGoldDungeonBattleData(hppRate);
            }
            else if (battleProxy.IsSingleGuildChallenge())
            {
                // Guild challenge sends its damage count under key 1 and the reached level under
                // key 2.
                report = battleReportCtrl.BuildSingleGuildChallengeBattleData();
                
                LuaTable element0 = ctx.LuaState.NewTable(0, 0);
                element0["key"] = 1;
                element0["val"] = battleResultProxy.GetGuildChallengeDmgCount();
                
                LuaTable element1 = ctx.LuaState.NewTable(0, 0);
                element1["key"] = 2;
                element1["val"] = battleGuildChallengeCtrl.currentLevel;
                
                misc[1] = element0;
                misc[2] = element1;
            }
            else if (battleProxy.IsSingleChristmasChallenge())
            {
                // Christmas challenge reuses the guild challenge report builder. It sends the
                // score under key 1, the damage count as a string under key 2 and the level under
                // key 3.
                report = battleReportCtrl.BuildSingleGuildChallengeBattleData();
                LuaTable element0 = ctx.LuaState.NewTable(0, 0);
                element0["key"] = 1;
                element0["val"] = battleChristmasChallengeCtrl.GetChristmasChallengeScore();
                
                LuaTable element1 = ctx.LuaState.NewTable(0, 0);
                element1["key"] = 2;
                element1["val"] = battleResultProxy.GetChristmasChallengeDmgCount().ToString();
                
                LuaTable battleLevel = ctx.LuaState.NewTable(0, 0);
                battleLevel["key"] = 3;
                battleLevel["val"] = battleChristmasChallengeCtrl.currentLevel;
                
                misc[1] = element0;
                misc[2] = element1;
                misc[3] = battleLevel;
            }
            else if (battleProxy.IsSingleWeekChallenge())
            {
                // Weekly challenge reports the settle gate as both gate and rounds, replacing
                // whatever was chosen above.
                gate = settleGateId;
                settleGate = settleGateId;
                report = battleReportCtrl.BuildSinlgeWeekChallengeBattleData(gate);
                int score = battleProxy.GetWeekChallengeScore();
                LuaTable element0 = ctx.LuaState.NewTable(0, 0);
                element0["key"] = 1;
                element0["val"] = battleProxy.GetWeekChallengeScore();
                misc[1] = element0;
                LuaTable element1 = ctx.LuaState.NewTable(0, 0);
                element1["key"] = 2;
                element1["val"] = battleResultProxy.totalDmg;
                misc[2] = element1;
            }
            else if (battleProxy.IsSingleTower())
            {
                // Tower reports the settle gate from the config lookup as its gate. On a win it
                // also collects the inheritance data that InitFinalData reads at the start of the
                // next tower battle.
                gate = settleGate;
                report = battleReportCtrl.BuildSinlgeTowerBattleData(gate);
                var inheritData = battleTowerCtrl.towerInheritData;
                if (isWin)
                {
                    // Defence skills 2001 and 2002 get an empty entry first, because the loops
                    // below append their grids at Count + 1. Without this reset, each won battle
                    // would add to the previous battle's list.
                    foreach (ScKingSkillInfo skillInfo in battleProxy.enterData.role_infos[groupIndex - 1].station.def_skill)
                    {
                        int skillId = skillInfo.skill_id;
                        if (skillId == 2001 || skillId == 2002)
                        {
                            inheritData[skillId] = new DynamicValueInfo(new Dictionary<int, long>() { });
                        }
                    }

                    // misc is rebuilt from scratch. It holds keys 100001 to 100003, then optional
                    // 100004, then one entry per held mount, then 71002. index tracks the last
                    // filled slot so the Lua array stays contiguous.
                    misc = ctx.LuaState.NewTable(0, 0);
                    {
                        LuaTable element1 = ctx.LuaState.NewTable(0, 0);
                        element1["key"] = 100001;
                        // Life change against the start of this battle, usually zero or negative.
                        // For example, ending at 7000 from a starting maximum of 10000 sends
                        // -3000, which InitFinalData adds to the next battle's maximum.
                        element1["val"] = (int)(GetSelfLife() - selfInitMaxLife);

                        LuaTable element2 = ctx.LuaState.NewTable(0, 0);
                        element2["key"] = 100002;
                        // Accumulated shield loss recorded by ChangeSelfLife during tower battles,
                        // added back to the shield next time.
                        element2["val"] = ConfigUtils.GetParamInt(inheritData, 100002, 0);

                        LuaTable element3 = ctx.LuaState.NewTable(0, 0);
                        element3["key"] = 100003;
                        // Wall damage immunity change carried into the next battle, where
                        // InitFinalData adds it to the spec attribute.
                        element3["val"] = ConfigUtils.GetParamInt(inheritData, 100003, 0);
                        misc[1] = element1;
                        misc[2] = element2;
                        misc[3] = element3;
                        int index = 3;
                        if (inheritData.ContainsKey(100004))
                        {
                            LuaTable element4 = ctx.LuaState.NewTable(0, 0);
                            element4["key"] = 100004;
                            element4["val"] = ConfigUtils.GetParamInt(inheritData, 100004, 0);
                        
                            index++;
                            misc[index] = element4;
                        }
                        // Mount entries follow the config's mount id order, and only mounts that
                        // have inheritance data are sent.
                        foreach (int mountId in DT.SkinData.data_get_mount_ids)
                        {
                            if(!inheritData.ContainsKey(mountId)) continue;
                            LuaTable element5 = ctx.LuaState.NewTable(0, 0);
                            element5["key"] = mountId;
                            element5["val"] = ConfigUtils.GetParamInt(inheritData, mountId, 0);
                            index++;
                            misc[index] = element5;
                        }

                        // The old treasure skill count is lowered by one when the role strategy
                        // entity still has skill 71002. For example, three uses with the skill
                        // still present send 2. The entity is only looked up when the count is
                        // positive.
                        BattleRoleStrategyEntity roleStrategyEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                        int loseType = 71002;
                        int loseValue = useOldTreasureBearSkillTimes;
                        if (loseValue > 0)
                        {
                            GeometryEntitySkill skill = roleStrategyEntity.GetSkillById(loseType);
                            if (skill != null)
                            {
                                loseValue--;
                            }
                        }
                        index++;
                        LuaTable element6 = ctx.LuaState.NewTable(0, 0);
                        element6["key"] = loseType;
                        element6["val"] = loseValue;
                        misc[index] = element6;
                        
                        // Only live strategy entities with a non-zero defence id are read. Each
                        // recognised defence type stores its state in inheritData as a dictionary
                        // keyed from 1 upward.
                        foreach (var kv in battleStrategyProxy.strategyEntitys.Items())
                        {
                            StrategyEntityElement strategyElement = kv.Value;
                            int type = strategyElement.defenseId;
                            BattleBaseEntity entity = strategyElement.entity;
                            if (type != 0 && entity != null
                                          && !entity.removed)
                            {
                                StrategyEntityData entityData = entity.entityData as StrategyEntityData;
                                // Type 1002 stores the remaining cooldown of skill 60033 under the
                                // entity's sort index. It is skipped when the sort index is 0 or
                                // the skill is missing.
                                if (type == 1002)
                                {
                                    DynamicValueInfo dynamicValueInfo;
                                    if (!inheritData.TryGetValue(type, out dynamicValueInfo))
                                    {
                                        dynamicValueInfo = new DynamicValueInfo();
                                        dynamicValueInfo.SetDictionary(new Dictionary<int, long>());
                                    }
                                    Dictionary<int, long> arg = dynamicValueInfo.GetIntLongDictionary();
                                    int sortIndex = entityData.sortIndex;
                                    GeometryEntitySkill skill = entity.GetSkillById(60033);
                                    if (skill != null && sortIndex != 0)
                                    {
                                        arg[sortIndex] = skill.coolingTime;
                                        inheritData[type] = dynamicValueInfo;
                                    }
                                }
                                else if (type == 2001)
                                {
                                    DynamicValueInfo dynamicValueInfo;
                                    if (!inheritData.TryGetValue(type, out dynamicValueInfo))
                                    {
                                        dynamicValueInfo = new DynamicValueInfo();
                                        dynamicValueInfo.SetDictionary(new Dictionary<int, long>());
                                    }
                                    Dictionary<int, long> arg = dynamicValueInfo.GetIntLongDictionary();
                                    int sortIndex = entity.curGrid;
                                    arg[arg.Count + 1] = sortIndex;
                                    inheritData[type] = dynamicValueInfo;
                                }
                                else if (type == 2002)
                                {
                                    DynamicValueInfo dynamicValueInfo;
                                    if (!inheritData.TryGetValue(type, out dynamicValueInfo))
                                    {
                                        dynamicValueInfo = new DynamicValueInfo();
                                        dynamicValueInfo.SetDictionary(new Dictionary<int, long>());
                                    }
                                    // Type 2002 packs grid and passive count into one value as
                                    // grid * 1000 + count. For example, grid 35 with count 12
                                    // gives 35012. When both passives exist, 6004102's count
                                    // replaces 6004101's.
                                    int extraAddDamageRatio = 0;
                                    Passive passive = entity.GetPassive(6004101);
                                    if (passive != null)
                                    {
                                        extraAddDamageRatio = passive.condition.count;
                                    }
                                    passive = entity.GetPassive(6004102);
                                    if (passive != null)
                                    {
                                        extraAddDamageRatio = passive.condition.count;
                                    }
                                    
                                    int sortIndex = entity.curGrid * 1000 + extraAddDamageRatio;
                                    Dictionary<int, long> arg = dynamicValueInfo.GetIntLongDictionary();
                                    arg[arg.Count + 1] = sortIndex;
                                    inheritData[type] = dynamicValueInfo;
                                }
                                else if (type == 3005)
                                {
                                    // Type 3005 stores only skill 60071's remaining cooldown, in
                                    // slot 1.
                                    DynamicValueInfo dynamicValueInfo;
                                    if (!inheritData.TryGetValue(type, out dynamicValueInfo))
                                    {
                                        dynamicValueInfo = new DynamicValueInfo();
                                        dynamicValueInfo.SetDictionary(new Dictionary<int, long>());
                                    }
                                    
                                    GeometryEntitySkill skill = entity.GetSkillById(60071);
                                    if (skill != null)
                                    {
                                        Dictionary<int, long> arg = dynamicValueInfo.GetIntLongDictionary();
                                        arg[1] = skill.coolingTime;
                                        inheritData[type] = dynamicValueInfo;
                                    }
                                }
                            }
                        }

                        // Event types come from each event's defenseId parameter. Each branch also
                        // checks the event's class, and most check that its counters are non-zero.
                        foreach (var kv in battleEntityProxy.eventList.Items())
                        {
                            EventBase eventBase = kv.Value;
                            int type = eventBase.GetParamInt("defenseId");
                            // Type 1003 stores the event's interval time in slot 1, but only when
                            // it has a non-zero needIntervalTime.
                            if (type == 1003 && eventBase.needIntervalTime != 0 && eventBase is RoleStrategyAddBuffEvent)
                            {
                                DynamicValueInfo dynamicValueInfo;
                                if (!inheritData.TryGetValue(type, out dynamicValueInfo))
                                {
                                    dynamicValueInfo = new DynamicValueInfo();
                                    dynamicValueInfo.SetDictionary(new Dictionary<int, long>());
                                }
                                
                                Dictionary<int, long> arg = dynamicValueInfo.GetIntLongDictionary();
                                arg[1] = eventBase.intervalTime;
                                inheritData[type] = dynamicValueInfo;
                            }
                            else if (type == 2004 && 
                                     eventBase is BaseLifeChangeEvent && eventBase.curCount != 0 && eventBase.reduceLife != 0L)
                            {
                                // Type 2004 stores the current count in slot 1 and the life
                                // reduction, cast to int, in slot 2.
                                DynamicValueInfo dynamicValueInfo;
                                if (!inheritData.TryGetValue(type, out dynamicValueInfo))
                                {
                                    dynamicValueInfo = new DynamicValueInfo();
                                    dynamicValueInfo.SetDictionary(new Dictionary<int, long>());
                                }
                                Dictionary<int, long> arg = dynamicValueInfo.GetIntLongDictionary();
                                arg[1] = eventBase.curCount;
                                arg[2] = (int) eventBase.reduceLife;
                                inheritData[type] = dynamicValueInfo;
                            }
                            else if (type == 2005 &&
                                     eventBase is TriggerSkillEvent && eventBase.timeCount != 0)
                            {
                                // Type 2005 stores the trigger event's timeCount in slot 1 when it
                                // is non-zero.
                                DynamicValueInfo dynamicValueInfo;
                                if (!inheritData.TryGetValue(type, out dynamicValueInfo))
                                {
                                    dynamicValueInfo = new DynamicValueInfo();
                                    dynamicValueInfo.SetDictionary(new Dictionary<int, long>());
                                }
                                Dictionary<int, long> arg = dynamicValueInfo.GetIntLongDictionary();
                                arg[1] = eventBase.timeCount;
                                inheritData[type] = dynamicValueInfo;
                            }
                            else if (type == 4003 && eventBase is BaseLifeChangeEvent)
                            {
                                // Type 4003 stores the next trigger life, cast to int, in slot 1.
                                DynamicValueInfo dynamicValueInfo;
                                if (!inheritData.TryGetValue(type, out dynamicValueInfo))
                                {
                                    dynamicValueInfo = new DynamicValueInfo();
                                    dynamicValueInfo.SetDictionary(new Dictionary<int, long>());
                                }
                                Dictionary<int, long> arg = dynamicValueInfo.GetIntLongDictionary();
                                arg[1] = (int) eventBase.nextTriggerLife;
                                inheritData[type] = dynamicValueInfo;
                            }
                            else if (type == 2003 && eventBase is BaseLifeChangeEvent)
                            {
                                // Type 2003 stores the release count in slot 1 and the
                                // again-release count in slot 2.
                                DynamicValueInfo dynamicValueInfo;
                                if (!inheritData.TryGetValue(type, out dynamicValueInfo))
                                {
                                    dynamicValueInfo = new DynamicValueInfo();
                                    dynamicValueInfo.SetDictionary(new Dictionary<int, long>());
                                }
                                Dictionary<int, long> arg = dynamicValueInfo.GetIntLongDictionary();
                                arg[1] = eventBase.elvesReleaseCount;
                                arg[2] = eventBase.againReleaseCount;
                                inheritData[type] = dynamicValueInfo;
                            }
                            else if (type == 1004 && eventBase is BaseLifeChangeEvent)
                            {
                                // Type 1004 stores the event's current shield, cast to int, in
                                // slot 1.
                                DynamicValueInfo dynamicValueInfo;
                                if (!inheritData.TryGetValue(type, out dynamicValueInfo))
                                {
                                    dynamicValueInfo = new DynamicValueInfo();
                                    dynamicValueInfo.SetDictionary(new Dictionary<int, long>());
                                }
                                Dictionary<int, long> arg = dynamicValueInfo.GetIntLongDictionary();
                                arg[1] = (int) eventBase.curShield;
                                inheritData[type] = dynamicValueInfo;
                            }
                            else if(type == 2001 && eventBase is RampartStrategyEvent
                                    && eventBase.curAddLandmineTimes != 0)
                            {
                                // Type 2001 events append three values after any grids the entity
                                // loop added: -1, then the added-landmine count, then the landmine
                                // update time.
                                DynamicValueInfo dynamicValueInfo;
                                if (!inheritData.TryGetValue(type, out dynamicValueInfo))
                                {
                                    dynamicValueInfo = new DynamicValueInfo();
                                    dynamicValueInfo.SetDictionary(new Dictionary<int, long>());
                                }
                                Dictionary<int, long> arg = dynamicValueInfo.GetIntLongDictionary();
                                int argCount = arg.Count;
                                arg[argCount + 1] = -1;
                                arg[argCount + 2] = eventBase.curAddLandmineTimes;
                                arg[argCount + 3] = eventBase.updateAddLandmineTime;
                                inheritData[type] = dynamicValueInfo;
                            }
                            else if (type == 4004 && eventBase is PhoenixEvent)
                            {
                                // Type 4004 stores 1 only when the phoenix event is running and
                                // has not revived again. In every other state it stores 0.
                                PhoenixEvent phoenixEvent = eventBase as PhoenixEvent;
                                DynamicValueInfo dynamicValueInfo;
                                if (!inheritData.TryGetValue(type, out dynamicValueInfo))
                                {
                                    dynamicValueInfo = new DynamicValueInfo();
                                    dynamicValueInfo.SetDictionary(new Dictionary<int, long>());
                                }
                                Dictionary<int, long> arg = dynamicValueInfo.GetIntLongDictionary();
                                if (phoenixEvent.isRunning)
                                {
                                    if (phoenixEvent.reviveAgain)
                                    {
                                        arg[1] = 0;
                                    }
                                    else
                                    {
                                        arg[1] = 1;
                                    }
                                }
                                else
                                {
                                    arg[1] = 0;
                                }

                                inheritData[type] = dynamicValueInfo;
                            }
                        }

                        // misc2 holds one entry per defence id, in config order, that has
                        // inheritance data. Each entry carries key and a list of values 1..Count.
                        // Reading dict[j] for j = 1..Count relies on every entry above using
                        // consecutive keys from 1.
                        misc2 = ctx.LuaState.NewTable(0, 0);
                        int inheritDataIndex = 1;
                        foreach (int i in DT.DefenseData.data_get_defense_ids)
                        {
                            if (inheritData.ContainsKey(i))
                            {
                                LuaTable table = ctx.LuaState.NewTable(0, 0);
                                table["key"] = i;
                                LuaTable table2 = ctx.LuaState.NewTable(0, 0);
                                Dictionary<int, long> dict = inheritData[i].GetIntLongDictionary();
                                // A null dictionary is logged with the defence id and the entry is
                                // still sent, with an empty list.
                                if (dict == null)
                                {
                                   PrintUtils.LogErrorFormat("有大问题 {0}", i);
                                }
                                else
                                {
                                    for (int j = 1; j <= dict.Count; j++)
                                    {
                                        LuaTableUtils.SetLuaTableInt(table2, j, dict[j]);
                                    }
                                }
                                table["list"] = table2;
                                misc2[inheritDataIndex] = table;
                                inheritDataIndex++;
                            }
                        }
                    }
                }
            }
            
            PrintUtils.LogTable("report", report);

            // Must run before SendMsg16509 reads the cheat flag into is_gm.
            CheckCheat();
            
            SendData16509 sendData = new SendData16509();
            sendData.levelId = battleProxy.levelId;
            sendData.time = battleProxy.battleLastTime;
            sendData.result = (int) result;
            sendData.op = op;
            sendData.opMd5 = battleProxy.opMd5;
            sendData.version = 1046;
            sendData.frames = BattleDefine.logicFrame;
            sendData.uuid = battleProxy.enterData.uuid;
            sendData.id_short = accountId;
            // rounds carries the settle gate, gate carries the chosen gate, and spawn_gate carries
            // the gateId field. These can differ except where the code above synced gateId to
            // gate.
            sendData.rounds = settleGate;
            sendData.gate = gate;
            sendData.kill_num = battleProxy.killMonsterCount;
            sendData.kill_monster_hp_rate = bossRate;
            sendData.boss_kill_num = battleProxy.killBossCount;
            sendData.hp_rate = hppRate;
            sendData.report = report;
            sendData.spawn_gate = gateId;
            sendData.extra = extraReport;
            sendData.misc = misc;
            sendData.misc2 = misc2;
            SendMsg16509(sendData);
        }

        /// <summary>
        /// Client-side plausibility checks on the battle's resources. Debug builds skip them. Hard
        /// failures set BattleDefine.isCheat, which later turns into is_gm 3, while softer signs
        /// are only logged. CheckDataConfig always runs at the end.
        /// </summary>
        public void CheckCheat()
        {
            if (DebugUtils.IS_DEBUG)
            {
                return;
            }
            // Index 1 is the resource spent on buying heroes and index 2 the resource spent on
            // rogue picks, as recorded by the report controller.
            int buyHeroUseSp = battleReportCtrl.spUseData[1];
            int buyRogueUseSp = battleReportCtrl.spUseData[2];
            int existSp = battleProxy.GetExistSp();
            int useRogueNum = battleRogueCtrl.useRogueDataList.Count;
            // Negative spending or a balance below -1000 counts as tampering in every mode.
            if (buyHeroUseSp < 0 || buyRogueUseSp < 0 || existSp < -1000)
            {
                BattleDefine.isCheat = true;
                PrintUtils.LogErrorFormat("该玩家开挂修改银币 buyHeroUseSp:{0} buyRogueUseSp:{1} existSp:{2} useRogueNum:{3}",
                    buyHeroUseSp, buyRogueUseSp, existSp, useRogueNum);
            }

            // For single missions, a total above 50000 is flagged, while more than 20 rogue uses
            // is only logged.
            if (battleProxy.IsSingleMission())
            {
                if (buyHeroUseSp + buyRogueUseSp + existSp > 50000)
                {
                    BattleDefine.isCheat = true;
                    PrintUtils.LogErrorFormat("该玩家开挂修改银币 buyHeroUseSp:{0} buyRogueUseSp:{1} existSp:{2} useRogueNum:{3}",
                        buyHeroUseSp, buyRogueUseSp, existSp, useRogueNum);
                }

                if (useRogueNum > 20)
                {
                    PrintUtils.LogErrorFormat("该玩家疑似开挂 buyHeroUseSp:{0} buyRogueUseSp:{1} existSp:{2} useRogueNum:{3}",
                        buyHeroUseSp, buyRogueUseSp, existSp, useRogueNum);
                }
            }

            // The extra checks run only for won single missions other than level 1001.
            if (battleProxy.IsSingleMission() && battleProxy.battleResult == BattleDefine.BattleResult.win && battleProxy.levelId != 1001)
            {
                ScMissionLevel data = battleProxy.battleMissionData;
                // A first clear means no gate reached and no failure recorded before.
                // isIncreaseChapter is true when the player's highest chapter is already past this
                // mission's chapter.
                bool isAllFirstClear = data.gate_max == 0 && data.failed == 0;
                bool isIncreaseChapter = battleProxy.currentMaxMissionData.chapter_id > data.chapter_id;
                int totalHeroBuyCount = this.battleReportCtrl.totalHeroBuyCount;
                int totalMergeCount = this.battleReportCtrl.totalMergeCount;
                int rogueBuyCount = this.battleReportCtrl.rogueBuyCount;
                // First clears of the current chapter with very few purchases are only logged.
                // Fifteen or fewer hero buys with four or fewer rogue buys, or hero spending of
                // 100 or less, both count.
                if (isAllFirstClear && !isIncreaseChapter)
                {
                    if (totalHeroBuyCount <= 15 && rogueBuyCount <= 4)
                    {
                        PrintUtils.LogErrorFormat("该玩家疑似开挂 totalPlaceHeroCount:{0} totalMergeCount:{1} rogueBuyCount:{2}",
                            totalHeroBuyCount, totalMergeCount, rogueBuyCount);
                    }else if (buyHeroUseSp <= 100)
                    {
                        PrintUtils.LogErrorFormat("该玩家疑似开挂 buyHeroUseSp:{0} buyRogueUseSp:{1} existSp:{2} useRogueNum:{3}",
                            buyHeroUseSp, buyRogueUseSp, existSp, useRogueNum);
                    }
                }

                // A lower ceiling of 25000 applies to won single missions, checked only when
                // nothing was flagged yet.
                if (!BattleDefine.isCheat && buyHeroUseSp + buyRogueUseSp + existSp > 25000)
                {
                    BattleDefine.isCheat = true;
                    PrintUtils.LogErrorFormat("该玩家开挂修改银币 buyHeroUseSp:{0} buyRogueUseSp:{1} existSp:{2}", buyHeroUseSp, buyRogueUseSp, existSp);
                }

                if (!BattleDefine.isCheat && !isIncreaseChapter)
                {
                    // Compares logical battle time with wall-clock time since entry, both in whole
                    // seconds. For example, 600 logical seconds played in 250 real seconds is
                    // under half and sets the cheat flag.
                    int accumulatedTime = this.battleLockStepCtrl.GetAccumulatedTime() / 1000;
                    long realTime = (Utils.GetTimeInMillisecond() - this.battleEnterCtrl.enterBattleTime) / 1000;
                    if (realTime > 0 && realTime < accumulatedTime / 2)
                    {
                        BattleDefine.isCheat = true;
                        PrintUtils.LogErrorFormat("该玩家开挂加速 realTime:{0} totalTime:{1}", realTime, accumulatedTime);
                    }
                }
            }

            this.CheckDataConfig();
        }


        /// <summary>
        /// 检查内容:
        /// 1.其他字段
        /// </summary>
        public void CheckDataConfig()
        {
            // Compares the loaded tables with snapshots kept in BattleDefine. It checks skill
            // levels, fourteen chess constants and hero data, and stops each table's scan at its
            // first mismatch. Any mismatch sets the cheat flag at the end. Debug builds, and
            // battles already flagged, skip it.
            if(DebugUtils.IS_DEBUG)
            {
                return;
            }

            if(BattleDefine.isCheat)
            {
                return;
            }

            bool flag = false;
            var skillDataDict = DT.SkillData.data_skill_lev;
            // Each skill level that has a snapshot is compared field by field against the live
            // value times pureSkillDataEncrypt. Only the first differing field matters, and it
            // logs every field of that skill before the scan stops.
            foreach (var kv in skillDataDict)
            {
                int key = kv.Key;
                SkillLevInfo skill = kv.Value;
                Dictionary<string, int> encryptData;
                if (BattleDefine.pureSkillData.TryGetValue(key, out encryptData))
                {
                    bool isNormal = true;
                    if (isNormal
                        && encryptData["init_cooling_time"] !=
                        skill.cooling_time * BattleDefine.pureSkillDataEncrypt)
                    {
                        isNormal = false;
                    }
                    else if (isNormal && encryptData["init_interval_time"] !=
                             skill.interval_time * BattleDefine.pureSkillDataEncrypt)
                    {
                        isNormal = false;
                    }
                    else if (isNormal && encryptData["init_append_crit"] !=
                             skill.append_crit * BattleDefine.pureSkillDataEncrypt)
                    {
                        isNormal = false;
                    }
                    else if (isNormal && encryptData["init_dmg_factor"] !=
                             skill.dmg_factor * BattleDefine.pureSkillDataEncrypt)
                    {
                        isNormal = false;
                    }
                    else if (isNormal && encryptData["init_dmg_append"] !=
                             skill.dmg_append * BattleDefine.pureSkillDataEncrypt)
                    {
                        isNormal = false;
                    }
                    else if (isNormal && encryptData["init_final_dmg_append"] !=
                             skill.final_dmg_append * BattleDefine.pureSkillDataEncrypt)
                    {
                        isNormal = false;
                    }
                    else if (isNormal && encryptData["init_target_num"] !=
                             skill.target_num * BattleDefine.pureSkillDataEncrypt)
                    {
                        isNormal = false;
                    }
                    else if (isNormal && encryptData["init_atk_num"] !=
                             skill.atk_num * BattleDefine.pureSkillDataEncrypt)
                    {
                        isNormal = false;
                    }
                    else if (isNormal && encryptData["init_bullet_num"] !=
                             skill.bullet_num * BattleDefine.pureSkillDataEncrypt)
                    {
                        isNormal = false;
                    }
                    else if (isNormal && encryptData["init_geometry_atk_range"] !=
                             skill.geometry_atk_range.radius * BattleDefine.pureSkillDataEncrypt)
                    {
                        isNormal = false;
                    }
                    else if (isNormal && encryptData["init_geometry_dmg_range"] !=
                             skill.geometry_dmg_range.radius * BattleDefine.pureSkillDataEncrypt)
                    {
                        isNormal = false;
                    }

                    if (!isNormal)
                    {
                        flag = true;
                        string arg = "skillIdLevelKey:" + key.ToString();
                        arg = arg + " cooling_time:" + skill.cooling_time.ToString();
                        arg = arg + " interval_time:" + skill.interval_time.ToString();
                        arg = arg + " append_crit:" + skill.append_crit.ToString();
                        arg = arg + " dmg_factor:" + skill.dmg_factor.ToString();
                        arg = arg + " dmg_append:" + skill.dmg_append.ToString();
                        arg = arg + " final_dmg_append:" + skill.final_dmg_append.ToString();
                        arg = arg + " target_num:" + skill.target_num.ToString();
                        arg = arg + " atk_num:" + skill.atk_num.ToString();
                        arg = arg + " bullet_num:" + skill.bullet_num.ToString();
                        arg = arg + " geometry_atk_range:" + skill.geometry_atk_range.radius.ToString();
                        arg = arg + " geometry_dmg_range:" + skill.geometry_dmg_range.radius.ToString();
                        PrintUtils.LogError("该玩家开挂修改配置" + arg);
                        break;
                    }
                }

                // flag carries over between tables, so after a skill mismatch the later tables
                // stop at their first entry.
                if (flag)
                {
                    break;
                }
            }

            List<int> checkDatas = new List<int>();
            checkDatas.Add(107);
            checkDatas.Add(206);
            checkDatas.Add(204);
            checkDatas.Add(201);
            checkDatas.Add(402);
            checkDatas.Add(401);
            checkDatas.Add(502);
            checkDatas.Add(501);
            checkDatas.Add(602);
            checkDatas.Add(601);
            checkDatas.Add(702);
            checkDatas.Add(701);
            checkDatas.Add(108);
            checkDatas.Add(20);

            // For array-of-array constants only the first inner list is compared, and for plain
            // array constants only the first element. A type mismatch between the config and the
            // snapshot counts as a failure too.
            foreach (var checkData in checkDatas)
            {
                DynamicValueInfo databasic = DT.BattleData.data_chess_const[checkData];
                DynamicValueInfo dataEncrypt = BattleDefine.battleChessEncryptData[checkData];
                if (databasic.IsArrayArrayInt())
                {
                    if (dataEncrypt.IsArrayInt())
                    {
                        List<int> eachData = databasic.GetArrayArrayInt()[0];
                        List<int> encryptData = dataEncrypt.GetArrayInt();
                        for (int i = 0; i < eachData.Count; i++)
                        {
                            // The snapshot is divided back by battleDataEncrypt with integer
                            // division before the comparison.
                            if (eachData[i] != encryptData[i] / BattleDefine.battleDataEncrypt)
                            {
                                flag = true;
                                PrintUtils.LogErrorFormat(
                                    "该玩家开挂修改配置 BattleDataChessConstId:{0} index{1} eachData:{2}",
                                    checkData, i + 1, eachData[i]);
                                break;
                            }
                        }
                    }
                    else
                    {
                        flag = true;
                        PrintUtils.LogErrorFormat(
                            "该玩家开挂修改配置 BattleDataChessConstId:{0} eachDataType:{1} eachEncryptDataType:{2}",
                            checkData, databasic.type, dataEncrypt.type);
                        break;
                    }
                }
                else if (databasic.IsArrayInt())
                {
                    if (dataEncrypt.IsInt())
                    {
                        int eachData = databasic.GetArrayInt()[0];
                        int encryptData = dataEncrypt.GetInt();
                        if (eachData != encryptData / BattleDefine.battleDataEncrypt)
                        {
                            flag = true;
                            PrintUtils.LogErrorFormat("该玩家开挂修改配置 BattleDataChessConstId:{0} eachData:{1}",
                                checkData, eachData);
                            break;
                        }
                    }
                    else
                    {
                        flag = true;
                        PrintUtils.LogErrorFormat(
                            "该玩家开挂修改配置 BattleDataChessConstId:{0} eachDataType:{1} eachEncryptDataType:{2}",
                            checkData, databasic.type, dataEncrypt.type);
                        break;
                    }
                }

                if (flag)
                {
                    break;
                }
            }

            // Each hero is compared on hero_dmg_rate and on the second column of every
            // star_atk_factor row. The dmg rate mismatch breaks out of the hero scan, while the
            // star factor break only leaves the inner row loop.
            foreach (var kv in DT.HeroData.data_get_base)
            {
                int heroId = kv.Key;
                HeroInfo heroInfo = kv.Value;
                Dictionary<string, DynamicValueInfo> encryptData;
                if (BattleDefine.pureHeroData.TryGetValue(heroId, out encryptData))
                {
                    if (heroInfo.hero_dmg_rate !=
                        encryptData["init_hero_dmg_rate"].GetInt() / BattleDefine.pureHeroDataEncrypt)
                    {
                        flag = true;
                        PrintUtils.LogErrorFormat("该玩家开挂修改配置 heroId:{0} hero_dmg_rate:{1} init_hero_dmg_rate:{2}", heroId,
                            heroInfo.hero_dmg_rate,
                            ConfigUtils.GetParamInt(encryptData, "init_hero_dmg_rate", 0) /
                            BattleDefine.pureHeroDataEncrypt);
                        break;
                    }

                    List<List<int>> eachData = encryptData["init_star_atk_factor"].GetArrayArrayInt();
                    for (int i = 0; i < heroInfo.star_atk_factor.Length; i++)
                    {
                        if (heroInfo.star_atk_factor[i][1] != eachData[i][1])
                        {
                            flag = true;
                            PrintUtils.LogErrorFormat("该玩家疑似开挂修改配置 heroId:{0} step:{1} hero_dmg_rate:{2} init_hero_dmg_rate:{3}", heroId, i,
                                heroInfo.star_atk_factor[i][1],
                                eachData[i][1]);
                            break;
                        }
                    }
                }
            }

            if (flag)
            {
                BattleDefine.isCheat = true;
            }
        }

        /// <summary>
        /// Runs after InitData, once the role and life values are in place. It records the self
        /// wall damage immunity first. Guild PvP then applies the opponent's expected life, and a
        /// tower battle restores everything SendOver saved from the previous tower battle.
        /// </summary>
        public void InitFinalData(Sc16502 data)
        {
            var spec = battleHeroEchoAttributeCtrl.GetSpecAttr(1034, groupIndex);
            battleDataProxy.SetOriginWallDamageImmunity(groupIndex, spec);
            if (battleProxy.IsGuildPvp())
            {
                // Enemy life is only applied when both extra arguments exist and are positive. The
                // maximum is set before the life, so the life setter clamps against the new
                // maximum.
                var expectedLife = data.extra_args.Count > 0 ? data.extra_args[0] : null;
                var totalLife = data.extra_args.Count > 1 ? data.extra_args[1] : null;
                if (expectedLife != null && expectedLife.val > 0 && totalLife != null && totalLife.val > 0)
                {
                    SetEnemyMaxLife(totalLife.val);
                    SetEnemyLife(expectedLife.val, true);
                }
            } else if (battleProxy.IsSingleTower())
            {
                int shieldAdd = 0;
                int overLifeAdd = 0;
                int shieldWallAdd = 0;
                int holyShieldNum = 0;
                Dictionary<int, DynamicValueInfo> inheritData = new Dictionary<int, DynamicValueInfo>();
                // Keys 100001 to 100004 feed life, shield, wall immunity and holy shield. Any
                // other key is kept as a plain int in the inheritance data.
                foreach (ScBaseExtraAttr attr in data.extra_args)
                {
                    if (attr.key == 100001)
                    {
                        shieldAdd = (int)attr.val;
                    } else if (attr.key == 100002)
                    {
                        overLifeAdd = (int) attr.val;
                    } else if (attr.key == 100003)
                    {
                        shieldWallAdd = (int)attr.val;
                    } else if (attr.key == 100004)
                    {
                        holyShieldNum = (int)attr.val;
                    }
                    else
                    {
                        PrintUtils.LogColorFormat("towerInheritData key {0} val {1}", attr.key, attr.val);
                        inheritData[attr.key] = new DynamicValueInfo((int) attr.val);
                    }
                }

                // Life starts at maximum plus the carried change. For example, 10000 plus -3000
                // starts at 7000. A positive carry is clamped back to the maximum by SetSelfLife,
                // and the floor of 1 keeps the battle from starting at zero.
                long newLife = GetSelfMaxLife() + shieldAdd;
                if (newLife <= 0)
                {
                    newLife = 1;
                }
                SetSelfLife(newLife);

                // Shield starts from its current value plus the carried loss, never below zero.
                // For example, 500 plus -200 starts at 300.
                long newShield = GetSelfShield();
                newShield += overLifeAdd;
                if (newShield < 0)
                {
                    newShield = 0;
                }

                SetSelfShield(newShield);
                // The carried wall immunity change is added to the current spec attribute and
                // floored at zero.
                KvData.AttrNameToId attrName = KvData.AttrNameToId.wall_damage_immunity;
                spec = battleHeroEchoAttributeCtrl.GetSpecAttr((int)attrName, groupIndex);
                spec += shieldWallAdd;
                if (spec < 0)
                {
                    spec = 0;
                }
                battleHeroEchoAttributeCtrl.SetSpecAttr((int)attrName, spec, groupIndex);
                // The plain values are stored back so the next SendOver and ChangeSelfLife
                // continue from them.
                inheritData[100001] = new DynamicValueInfo(shieldAdd);
                inheritData[100002] = new DynamicValueInfo(overLifeAdd);
                inheritData[100003] = new DynamicValueInfo(shieldWallAdd);
                if (holyShieldNum != 0)
                {
                    inheritData[100004] = new DynamicValueInfo(holyShieldNum);
                }
                // Each list argument becomes a dictionary keyed from 1. For example, [35, 41]
                // becomes {1: 35, 2: 41}, the shape SendOver's misc2 loop expects.
                foreach (ScBaseExtraAttr attr in data.extra_args2)
                {
                    Dictionary<int, long> arg = new Dictionary<int, long>();
                    for (int i = 0; i < attr.list.Count; i++)
                    {
                        arg[i + 1] = attr.list[i];                        
                    }
                    inheritData[attr.key] = new DynamicValueInfo(arg);
                }
                
                PrintUtils.LogTable("towerInheritData", inheritData);
                // Replaces the tower controller's inheritance data. SendOver and ChangeSelfLife
                // modify this same dictionary later in the battle.
                this.battleTowerCtrl.towerInheritData = inheritData;
                
                BattleRoleStrategyEntity roleStrategyEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                IList<ScKingSkillInfo> skillIds = battleProxy.enterData.role_infos[groupIndex - 1].station.king_skill;
                
                // A king skill with a saved entry resumes with that value as its current cooldown.
                // GetInt means such an entry must hold a plain int.
                foreach (ScKingSkillInfo skillId in skillIds)
                {
                    int skillType = skillId.skill_id;
                    if (inheritData.ContainsKey(skillType))
                    {
                        GeometryEntitySkill skill = roleStrategyEntity.GetSkillById(skillType);
                        if (skill != null)
                        {
                            skill.SetCurrentCoolingTime(inheritData[skillType].GetInt());
                        }
                    }
                }
                
                // With no mount entry above zero, the role strategy entity is unmounted, including
                // when there are no mount entries at all.
                bool isAllZero = true;
                foreach (var mountSkillInfo in this.dicGroupIndexMountSkillDatas[this.groupIndex])
                {
                    if (mountSkillInfo.num > 0)
                        isAllZero = false;
                }

                if (isAllZero)
                {
                    roleStrategyEntity.UnMount();
                }
            }
        }


        /// <summary>
        /// Main entry setup from the server's role list. It assigns self and opponent indices and
        /// accounts, collects attributes, merge counters and career bonuses, sets starting life,
        /// recreates the operation queues, reads mode-specific config and clones the round table.
        /// InitPreData has already run; InitFinalData and ComputeFinalLife are expected after it.
        /// </summary>
        public void InitData(Sc16502 data)
        {
            // Entity ids restart for each battle, except during skill preview.
            if (!BattleDefine.isHeroSkillPreview)
            {
                battleEntityProxy.ResetUniqueId();
            }

            PrintUtils.LogTableColor("进入PVP战斗的角色数据", data.role_infos);
            PrintUtils.LogFormat("BattleDefine.offsetAngle[{0}]", BattleDefine.offsetAngle);
            monsterLev = 1;
            accountId = "";
            int maxLev = 0;
            accountId = "";
            mergeCount.Clear();
            roleHeroList = new Dictionary<int, List<ScArenaHeroInfo>>();
            
            // With the swap flag set, the self role always becomes player_2 and the opponent
            // player_1. This rewrites the role info objects themselves.
            if (BattleDefine.useGroupIndex2)
            {
                foreach (ScArenaRoleInfo roleInfo in data.role_infos)
                {
                    if (roleInfo.is_self == 1)
                    {
                        roleInfo.index = BattleDefine.GroupIndex.player_2;
                    }
                    else
                    {
                        roleInfo.index = BattleDefine.GroupIndex.player_1;
                    }
                }
            }
            
            foreach (ScArenaRoleInfo roleInfo in data.role_infos)
            {
                int index = roleInfo.index;
                // The self role sets groupIndex, accountId and the self hero list. Any other role
                // becomes the opponent, so with more than two roles the last non-self role wins.
                if (roleInfo.is_self == 1)
                {
                    groupIndex = index;
                    accountId = roleInfo.id_short;
                    battleProxy.InitHero(roleInfo.hero_list);
                    selfBattleNum = roleInfo.battle_num;
                    selfArenaLevelScore = roleInfo.score;
                }
                else
                {
                    pkGroupIndex = index;
                    pkAccountId = roleInfo.id_short;
                    pkBattleNum = roleInfo.battle_num;
                    oppositeArenaLevelScore = roleInfo.score;
                    PkRoleElement pkRoleElement = new PkRoleElement();
                    pkRoleElement.id_short = roleInfo.id_short;
                    pkRoleElement.index = index;
                    pkRoleElement.heroList = roleInfo.hero_list;
                    InitPkInfo(pkRoleElement);
                }

                // Echo and gem attributes share one list per group. ResetData recreates both lists
                // so a new battle starts empty.
                foreach (ScBaseAttr attr in roleInfo.echo_attr)
                {
                    dicGroupIndexEchoAttrList[index].Add(attr);
                }

                foreach (ScBaseAttr attr in roleInfo.gem_attr)
                {
                    dicGroupIndexEchoAttrList[index].Add(attr);
                }

                battleLiveHeroDataCtrl.InitData(roleInfo, index);

                roleHeroList[index] = new List<ScArenaHeroInfo>();
                mergeCount[index] = new Dictionary<int, int>();
                Dictionary<int, int> dicCareerNum = new Dictionary<int, int>();
                int dicCareerNums = 0;
                // Counts distinct careers among heroes of quality 4 or higher. For example, three
                // such heroes in careers 1, 1 and 2 give dicCareerNums = 2.
                foreach (ScArenaHeroInfo heroInfo in roleInfo.hero_list)
                {
                    int baseId = heroInfo.base_id;
                    HeroInfo heroConfig = DT.HeroData.data_get_base[baseId];
                    int career = heroConfig.career;
                    if (heroConfig.quality >= 4)
                    {
                        if (dicCareerNum.ContainsKey(career))
                        {
                            dicCareerNum[career] = dicCareerNum[career] + 1;
                        }
                        else
                        {
                            dicCareerNum[career] = 1;
                            dicCareerNums++;
                        }
                    }
                    mergeCount[index][baseId] = 0;
                    roleHeroList[index].Add(heroInfo);
                    dicGroupIndexHeroStarDmgRatio[index][baseId] = heroInfo.star_dmg;
                    foreach (ScSpecAttr scSpecAttr in heroInfo.spec_attr)
                    {
                        // A spec attribute with way 42 sets the hero's nature from its value.
                        if (scSpecAttr.way == 42)
                        {
                            battleChessProxy.SetHeroNature(index, baseId, (HeroEnum.Nature)scSpecAttr.value);
                        }
                    }

                    // Each hero's resources are queued for preload under its base id and group.
                    battleEnterCtrl.AddBattlePreloadResourcePaths(BattleDefine.EntityResourceConfigType.Hero, new Dictionary<string, object>() { { "baseId", baseId }, { "groupIndex", index } });
                }

                // Takes the first listed hero's level for each role and keeps the highest across
                // roles. It picks the PvP life-rate bucket below.
                maxLev = math.max(maxLev, roleInfo.hero_list.Count > 0 ? roleInfo.hero_list[0].lev : 0);
                
                this.dicGroupIndexKingHpRatio[index] = roleInfo.fix_king_hp;
                this.dicGroupIndexMonsterHpRatio[index] = roleInfo.fix_mon_hp;
                this.dicGroupIndexMonsterAtkRatio[index] = roleInfo.fix_mon_atk;
                
                // Uses the first config entry whose career_num equals the distinct count. When
                // none matches, the group's previous value stays.
                foreach (var kv in DT.HeroData.data_career_to_dmg)
                {
                    HeroCareerDamageInfo info = kv.Value;
                    if (info.career_num == dicCareerNums)
                    {
                        this.dicGroupIndexCareerNumDmg[roleInfo.index] = info.damage;
                        break;
                    }
                }
                
                
                if (roleInfo.token == 2)
                {
                    isRobot = true;
                }
                Facade.GetCtrl<BattleAiCtrl>().SetData(roleInfo);
                roleInfos[roleInfo.id_short] = roleInfo;

                // Maps the first skill of each mount's level-1 skin to the mount id. King skills
                // found in this map become mount entries with num 1.
                Dictionary<int, int> skillId2SkillId = new Dictionary<int, int>();
                foreach (var kv in DT.SkinData.data_get_mount)
                {
                    int skinMountId = kv.Key;
                    SkinData.SkinMountSkinInfo info2;
                    if (DT.SkinData.data_get_mount_skin.TryGetValue(Define.ConfigKey(skinMountId, 1), out info2))
                    {
                        if (info2.skill.Length != 0)
                        {
                            skillId2SkillId[info2.skill[0][0]] = skinMountId;
                        }
                    }
                }
                if(roleInfo.station.king_skill != null)
                {
                    foreach (ScKingSkillInfo scKingSkillInfo in roleInfo.station.king_skill)
                    {
                        if (skillId2SkillId.ContainsKey(scKingSkillInfo.skill_id))
                        {
                            this.dicGroupIndexMountSkillDatas[index].Add(new GroupIndexMountSkillInfo()
                            {
                                id = skillId2SkillId[scKingSkillInfo.skill_id],
                                num = 1
                            });
                        }
                    }
                }
                
                // Zero counts as unset. Score and dan keep the minimum over roles, and the average
                // is a running ceiling of pairwise means. For example, dans 5 and 8 give ceil(6.5)
                // = 7.
                arenaMinLevelScore = arenaMinLevelScore == 0 ? roleInfo.score : Mathf.Min(arenaMinLevelScore, roleInfo.score);
                arenaMinLevel = arenaMinLevel == 0 ? roleInfo.dan : Mathf.Min(arenaMinLevel, roleInfo.dan);
                arenaAverageLevel = arenaAverageLevel == 0 ? roleInfo.dan : (int)Mathf.Ceil((arenaAverageLevel + roleInfo.dan) / 2f);
            }
            
            if(DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogColorFormat("useGroupIndex2:{0}, groupIndex:{1}", BattleDefine.useGroupIndex2, groupIndex);
            }

            // PvP picks the first life-rate bucket whose [min, max] range contains maxLev.
            if (battleProxy.IsPvp())
            {
                foreach (var kv in DT.RobotData.data_hero_level_hp_rate)
                {
                    RobotAiHeroLevelHpRate item = kv.Value;
                    if(maxLev >= item.min && maxLev <= item.max)
                    {
                        battleProxy.pvpUnitHpRate = item.unit_hp_rate;
                        pvpShowMonsterLevel = item.unit_lev_show;
                        break;
                    }
                }
            }

            // Both sides start at the config life. Each maximum is set before its life, and isInit
            // skips the result check while both sides are still being filled.
            long life = battleProxy.config.life;
            SetSelfMaxLife(life);
            SetEnemyMaxLife(life);
            SetSelfLife(life, true);
            SetEnemyLife(life, true);
            result = BattleDefine.BattleResult.none;
            // Fresh queues for both accounts with counter 0, so the first GetOpIndex returns 1.
            opDatas = new Dictionary<string, OpData>();
            opDatas[accountId] = new OpData();
            opDatas[accountId].opIndex = 0;
            opDatas[accountId].sendMsgs = new FifoMap<int, PvpOperateData>();
            opDatas[pkAccountId] = new OpData();
            opDatas[pkAccountId].opIndex = 0;
            opDatas[pkAccountId].sendMsgs = new FifoMap<int, PvpOperateData>();
            // Finger tips show while the player's battle count is at or below chess const 42, and
            // merge guide tips while the arena score is at or below chess const 75.
            isShowFingerTips = RoleManager.Instance.RoleData.battle_num <= DT.BattleData.data_chess_const[42].GetArrayInt()[0];
            allowShowMergeGuideTips = selfArenaLevelScore <= DT.BattleData.data_chess_const[75].GetArrayInt()[0];
            MissionInfo missionInfo = battleProxy.missionConfig;
            isNoobSingleMission = battleProxy.IsSingleMission() && missionInfo != null && missionInfo.chapter_id == 1 && missionInfo.mission_type == 1;
            List<List<int>> data2 = DT.BattleData.data_chess_const[113].GetArrayArrayArrayInt()[0];
            if (isNoobSingleMission && missionInfo.chapter_id == 1)
            {
                noobSingleMissionRateData = data2;
            }

            // Weekly challenge gets a fresh copy of the score table each battle. The gate skill
            // table is built only the first time.
            if (battleProxy.IsSingleWeekChallenge())
            {
                weekChallengeBossReduceHpScore = CloneUtils.Copytab(DT.WeeklyChallengeData.data_get_const["boss_reduce_hp_score"].GetArrayArrayArrayInt()[0]);
                if (dicWeekChallengeBossGateSkillLevel == null)
                {
                    List<List<int>> tempList = DT.WeeklyChallengeData.data_get_const["boss_gate_skill_level"]
                        .GetArrayArrayArrayInt()[0];
                    dicWeekChallengeBossGateSkillLevel = new Dictionary<int, int>();
                    foreach (List<int> inners in tempList)
                    {
                        dicWeekChallengeBossGateSkillLevel[inners[0]] = inners[1];
                    }
                }
            }

            // Tower mounts lose the usage the server reports under their mount id. For example,
            // num 1 minus a transferred 1 gives 0, so InitFinalData unmounts.
            if (battleProxy.IsSingleTower())
            {
                Dictionary<int, long> transferData = new Dictionary<int, long>();
                foreach (ScBaseExtraAttr attr in data.extra_args)
                {
                    transferData[attr.key] = attr.val;
                }
                foreach (GroupIndexMountSkillInfo info in this.dicGroupIndexMountSkillDatas[groupIndex])
                {
                    long num;
                    if (transferData.TryGetValue(info.id, out num))
                    {
                        info.num = (int)(info.num - num);
                    }
                }
            }

            // Copies the level's rounds into dicRoundConfig, so battleLevelProxy's round list must
            // already be loaded.
            InitRoundConfig();
            battleAiCtrl.InitData();
            BattleDefine.isUIOverturn = false;
            BattleDefine.isSelfWaitRevive = false;
        }

        /// <summary>
        /// 初始化对手英雄数据
        /// </summary>
        private void InitPkInfo(PkRoleElement element)
        {
            // Builds a BattleHeroAttr for each opponent hero and registers it in pkRoleAttr,
            // pkRoleList and dicPkRoleBaseId. The hero's initial attributes are also reported to
            // the report controller.
            PrintUtils.LogTableColor("BattlePvpProxy.InitPkInfo", element);
            // An empty id falls back to the opponent account set just before in InitData.
            element.id_short = string.IsNullOrEmpty(element.id_short) ? pkAccountId : element.id_short;
            //此pkHeroInfo只用于保存数据
            pkHeroInfo = element;
            for (int i = 0; i < element.heroList.Count; i++)
            {
                ScArenaHeroInfo heroInfo = element.heroList[i];
                HeroInfo heroConfig = battleConfigProxy.Get_HeroData_data_get_base(heroInfo.base_id);
                BattleHeroAttr heroAttr = new BattleHeroAttr();
                heroAttr.baseId = heroInfo.base_id;
                heroAttr.baseData = heroInfo;
                heroAttr.skillLevs = new Dictionary<int, int>();
                heroAttr.step = 0;
                heroAttr.config = heroConfig;
                heroAttr.nature = (HeroEnum.Nature)heroConfig.character;
                heroAttr.canUpgradeSkills = new List<ScSkillBase>();
                Dictionary<int, int> priority = new Dictionary<int, int>();
                // Skills of type 3 are collected as upgradable. Skills whose rel_type is not 1 are
                // entered in a priority map, with a later skill of the same priority replacing the
                // earlier.
                foreach (ScSkillBase skill in heroInfo.skills)
                {
                    SkillInfo sillConfig = battleConfigProxy.Get_SkillData_data_skill_base(skill.skill_id);
                    AssertExUtils.IsNotNull(sillConfig, "pk英雄,技能配置不存在[技能.{0}]", skill.skill_id); 
                    if (sillConfig.skill_type == 3)
                    {
                        heroAttr.canUpgradeSkills.Add(skill);
                    }

                    if (sillConfig.rel_type != 1)
                    {
                        int exist;
                        bool hasExistSillPriority = priority.TryGetValue(sillConfig.priority, out exist);
                        if (hasExistSillPriority)
                        {
                            AssertExUtils.IsTrue(hasExistSillPriority, "pk英雄,英雄存在相同优先级技能[英雄ID.{0}][技能ID.{1},{2}]", heroInfo.base_id, skill.skill_id, exist);
                        }
                        priority[sillConfig.priority] = skill.skill_id;
                    }

                    heroAttr.skillLevs[skill.skill_id] = skill.skill_lev;
                }

                // Attribute values are multiplied once by a random factor from 1 to 999, and the
                // factor is kept in encryptMultNum. For example, 120 with factor 7 becomes 840.
                // The zero check stops a second call from multiplying again.
                if (heroInfo.encryptMultNum == 0)
                {
                    heroInfo.encryptMultNum = UnityEngine.Random.Range(1, 1000);
                    foreach (ScBaseAttr attr in heroInfo.attr)
                    {
                        string typeName;
                        AssertExUtils.IsTrue(KvData.AttrIdToName.TryGetValue(attr.name, out typeName),"不存在的属性类型[属性ID.{0}]", attr.name);
                        attr.val = attr.val * heroInfo.encryptMultNum;
                    }
                }

                heroAttr.canReplace = true;
                pkRoleAttr[heroInfo.id] = heroAttr;
                pkRoleList.Add(heroInfo.id);
                dicPkRoleBaseId[heroInfo.base_id] = heroInfo.id;
                battleReportCtrl.ReportInitHeroAttr(pkGroupIndex, heroInfo);
            }
        }

        /// <summary>
        /// Each round entry is cloned, so per-battle changes do not reach the level proxy's list. A
        /// duplicate round number keeps the later entry.
        /// </summary>
        private void InitRoundConfig()
        {
            foreach (LevelCounterInfo info in battleLevelProxy.roundList)
            {
                LevelCounterInfo levelCounterInfo = (LevelCounterInfo) info.Clone();
                this.dicRoundConfig[info.round] = levelCounterInfo;
            }
        }

        public void SyncRoleHeroList()
        {
            NotifyEvent("UpdateRoleHeroList");
        }

        /// <summary>
        /// Uses the dictionary indexer, so an id not seen in InitData throws KeyNotFoundException.
        /// </summary>
        public ScArenaRoleInfo GetRoleInfo(string accountId)
        {
            return roleInfos[accountId];
        }

        public BattleHeroAttr GetRoleAttr(int id)
        {
            // The main hero table is checked first, then the sub table. An id found in neither
            // gives null.
            BattleHeroAttr attr;
            if (pkRoleAttr.TryGetValue(id, out attr))
            {
                return attr;
            }

            if (pkRoleSubAttr.TryGetValue(id, out attr))
            {
                return attr;
            }

            return null;
        }
        
        public void Print() {
        }

        public BattleHeroAttr GetRoleAttrByBaseId(int baseId)
        {
            int heroId;
            if (dicPkRoleBaseId.TryGetValue(baseId, out heroId))
            {
                return GetRoleAttr(heroId);
            }
            return null;
        }

        public int GetHeroIdByBaseId(int baseId)
        {
            int heroId;
            if (dicPkRoleBaseId.TryGetValue(baseId, out heroId))
            {
                return heroId;
            }
            return 0;
        }

        /// <summary>
        /// The self index returns battleProxy's entry attributes. Any other index returns the
        /// opponent's attributes.
        /// </summary>
        public Dictionary<int, BattleHeroAttr> GetTeamHeroes(int groupIndex)
        {
            if (this.groupIndex == groupIndex)
            {
                return battleProxy.enterRoleAttr;
            }

            return pkRoleAttr;
        }

        public int GetHeroStarDmgRatio(int groupIndex, int baseId, int star)
        {
            // 100000 is the default when the hero has no star list. Stars are 1-based, so star 3
            // reads element 2.
            int result = 100000;
            List<ScBaseKeyVal> starDmg;
            if (dicGroupIndexHeroStarDmgRatio[groupIndex].TryGetValue(baseId, out starDmg) && starDmg.Count > 0)
            {
                result = starDmg[star - 1].val;
            }

            return result;
        }

        /// <summary>
        /// Damage (negative value) drains the shield first and spills the remainder into life. For
        /// example, shield 300 and value -500 leave shield 0 and take 200 from life. Healing, or
        /// isNoShield, goes straight to life.
        /// </summary>
        public void ChangeSelfLife(long value, bool isNoShield = false)
        {
            var shield = GetSelfShield();
            if (isNoShield)
            {
                shield = 0;
            }
            if (shield > 0 && value < 0)
            {
                var temp = shield + value;
                if (temp >= 0)
                {
                    SetSelfShield(temp);
                }
                else
                {
                    SetSelfShield(0);
                    SetSelfLife(GetSelfLife() + temp);
                }

                // In a tower battle the whole damage amount, including any part that spilled into
                // life, is added to inherit key 100002. SendOver carries that total into the next
                // battle.
                if (battleProxy.IsSingleTower())
                {
                    int damageLife = ConfigUtils.GetParamInt(battleTowerCtrl.towerInheritData, 100002, 0);
                    damageLife += (int)value;
                    battleTowerCtrl.towerInheritData[100002] = new DynamicValueInfo(damageLife);
                }
            }
            else
            {
                SetSelfLife(GetSelfLife() + value);
            }
        }

        /// <summary>
        /// Same shield-then-life rule as ChangeSelfLife, without the tower bookkeeping.
        /// </summary>
        public void ChangeEnemyLife(long value, bool isNoShield = false)
        {
            var shield = GetEnemyShield();
            if (isNoShield)
            {
                shield = 0;
            }
            if (shield > 0 && value < 0)
            {
                var temp = shield + value;
                if (temp >= 0)
                {
                    SetEnemyShield(temp);
                }
                else
                {
                    SetEnemyShield(0);
                    SetEnemyLife(GetEnemyLife() + temp);
                }
            }
            else
            {
                SetEnemyLife(GetEnemyLife() + value);
            }
        }
        
        /// <summary>
        /// Writes self life. Values above the maximum are re-entered as the maximum, and values
        /// below zero become zero. While no result exists, the invincibility check may replace the
        /// value. It then stores the value under a new factor, raises the life-change event with
        /// the delta, refreshes the view, and checks for a result unless initializing.
        /// </summary>
        public void SetSelfLife(long value, bool isInit = false)
        {
            long maxLife = GetSelfMaxLife();
            if (value > maxLife)
            {
                SetSelfLife(maxLife);
                return;
            }
            if (value < 0)
            {
                value = 0;
            }

            bool unbreakable = false;
            if (result == BattleDefine.BattleResult.none)
            {
                value = battleHeroEchoAttributeCtrl.Invincible(groupIndex, value, out unbreakable);
            }

            long oldLife = GetSelfLife();
            selfLifeEncrypt = UnityEngine.Random.Range(1, 1000);
            selfLife = value * selfLifeEncrypt;
            long lifeChange = value - oldLife;
            battleEventCtrl.OnBaseLifeChange(groupIndex, value, maxLife, lifeChange, unbreakable);
            NotifyEvent("RefreshLife");
            if (!isInit)
            {
                CheckResult();
            }

            // Single missions play one life warning per call. A drop from 50 % to 5 % plays the 30
            // % cue now and leaves the 10 % cue for a later call.
            if (battleProxy.IsSingleMission() && result == BattleDefine.BattleResult.none)
            {
                if (!arySingleMissionVoiceTag.Contains(1) && value * 1.0f / maxLife <= 0.3f)
                {
                    CSSoundManager.Instance.PlayVoice(BattleUtils.GetRoleSoundId(BattleUtils
                        .RoleSoundType.thirtyPercentLife), false);
                    arySingleMissionVoiceTag.Add(1);
                }
                else if (!arySingleMissionVoiceTag.Contains(2) && value * 1.0f / maxLife <= 0.1f)
                {
                    CSSoundManager.Instance.PlayVoice(BattleUtils.GetRoleSoundId(BattleUtils
                        .RoleSoundType.tenPercentLige), false);
                    arySingleMissionVoiceTag.Add(2);
                }
            }
        }

        /// <summary>
        /// Same flow as SetSelfLife for the opponent's pkGroupIndex. It also notifies the guide
        /// while it is active, and it has no voice cues.
        /// </summary>
        public void SetEnemyLife(long value, bool isInit = false)
        {
            var maxLife = GetEnemyMaxLife();
            if (value > maxLife)
            {
                SetEnemyLife(maxLife);
                return;
            }
            if (value < 0)
            {
                value = 0;
            }

            if (playerGuideCtrl.IsInGuiding()) {
                Facade.GetCtrl<PlayerGuideEventCtrl>().Trigger("BattleEnemyLifeChange", (int)(value));
            }

            bool unbreakable = false;
            if (result == BattleDefine.BattleResult.none)
            {
                value = battleHeroEchoAttributeCtrl.Invincible(pkGroupIndex, value, out unbreakable);
            }

            long oldLife = GetEnemyLife();
            enemyLifeEncrypt = UnityEngine.Random.Range(1, 1000);
            enemyLife = value * enemyLifeEncrypt;
            long lifeChange = value - oldLife;
            battleEventCtrl.OnBaseLifeChange(pkGroupIndex, value, maxLife, lifeChange,  unbreakable);
            NotifyEvent("RefreshLife");
            if (!isInit)
            {
                CheckResult();
            }
        }

        /// <summary>
        /// Does nothing while the self group's spec arguments hold the level max-life key. A value
        /// of 1 or less sets the maximum to 1 and life to 0. A larger value lowers current life
        /// when it exceeds the new maximum.
        /// </summary>
        public void SetSelfMaxLife(long value)
        {
            if (dicGroupIndexSpecArg[groupIndex].ContainsKey("关卡血量上限"))
            {
                return;
            }
            if(value > 1)
            {
                selfMaxLifeEncrypt = BaseUtils.MathRandom(1, 1000);
                selfMaxLife = value * selfMaxLifeEncrypt;
                long maxLife = GetSelfMaxLife();
                if(GetSelfLife() > maxLife)
                {
                    SetSelfLife(maxLife);
                }
            }
            else
            {
                value = 1;
                selfMaxLifeEncrypt = BaseUtils.MathRandom(1, 1000);
                selfMaxLife = value * selfMaxLifeEncrypt;
                SetSelfLife(0);
            }
            NotifyEvent("RefreshLife");
        }

        /// <summary>
        /// Same rules as SetSelfMaxLife for the opponent, without the spec argument check.
        /// </summary>
        public void SetEnemyMaxLife(long value)
        {
            if (value > 1)
            {
                enemyMaxLifeEncrypt = BaseUtils.MathRandom(1, 1000);
                enemyMaxLife = value * enemyMaxLifeEncrypt;
                long maxLife = GetEnemyMaxLife();
                if (GetEnemyLife() > maxLife)
                {
                    SetEnemyLife(maxLife);
                }
            }
            else
            {
                value = 1;
                enemyMaxLifeEncrypt = BaseUtils.MathRandom(1, 1000);
                enemyMaxLife = value * enemyMaxLifeEncrypt;
                SetEnemyLife(0);
            }
            NotifyEvent("RefreshLife");
        }

        /// <summary>
        /// Each getter divides the stored product by its factor, returning the value given to the
        /// matching setter.
        /// </summary>
        public long GetSelfLife()
        {
            return selfLife / selfLifeEncrypt;
        }

        public long GetEnemyLife()
        {
            return enemyLife / enemyLifeEncrypt;
        }

        /// <summary>
        /// Any index other than the self index is treated as the opponent.
        /// </summary>
        public long GetLife(int groupIndex)
        {
            if (groupIndex == this.groupIndex)
            {
                return GetSelfLife();
            }
            else
            {
                return GetEnemyLife();
            }
        }

        public long GetMaxLife(int groupIndex)
        {
            if (groupIndex == this.groupIndex)
            {
                return GetSelfMaxLife();
            }
            else
            {
                return GetEnemyMaxLife();
            }
        }

        public long GetInitMaxLife(int groupIndex)
        {
            if (groupIndex == this.groupIndex)
            {
                return selfInitMaxLife;
            }
            else
            {
                return enemyInitMaxLife;
            }
        }

        public long GetSelfMaxLife()
        {
            return selfMaxLife / selfMaxLifeEncrypt;
        }
        
        public long GetEnemyMaxLife()
        {
            return enemyMaxLife / enemyMaxLifeEncrypt;
        }

        public long GetSelfShield()
        {
            return selfShield / selfShieldEncrypt;
        }

        public long GetEnemyShield()
        {
            return enemyShield / enemyShieldEncrypt;
        }

        
        /// <summary>
        /// Floors the value at zero, raises the shield-change event with the delta against the old
        /// shield, then stores the new value under a fresh factor.
        /// </summary>
        public void SetSelfShield(long value)
        {
            if (value < 0)
            {
                value = 0;
            }
            
            var shield = GetSelfShield();
            battleEventCtrl.OnBaseShieldChange(groupIndex, value - shield, value);
            selfShieldEncrypt = UnityEngine.Random.Range(1, 1000);
            selfShield = value * selfShieldEncrypt;
            NotifyEvent("RefreshLife");
        }
        
        
        /// <summary>
        /// Opponent counterpart of SetSelfShield.
        /// </summary>
        public void SetEnemyShield(long value)
        {
            if (value < 0)
            {
                value = 0;
            }
            var shield = GetEnemyShield();
            battleEventCtrl.OnBaseShieldChange(pkGroupIndex, value - shield, value);
            enemyShieldEncrypt = UnityEngine.Random.Range(1, 1000);
            enemyShield = value * enemyShieldEncrypt;
            NotifyEvent("RefreshLife");
        }

        /// <summary>
        /// Adds a delta without a zero floor, raising the event with the delta and the resulting
        /// total.
        /// </summary>
        public void ChangeSelfShield(long value)
        {
            var shield = GetSelfShield();
            battleEventCtrl.OnBaseShieldChange(groupIndex, value, shield + value);
            selfShieldEncrypt = BaseUtils.MathRandom(1, 1000);
            selfShield = (shield + value) * selfShieldEncrypt;
            NotifyEvent("RefreshLife");
        }

        /// <summary>
        /// Opponent counterpart of ChangeSelfShield.
        /// </summary>
        public void ChangeEnemyShield(long value)
        {
            var shield = GetEnemyShield();
            battleEventCtrl.OnBaseShieldChange(pkGroupIndex, value, shield + value);
            enemyShieldEncrypt = BaseUtils.MathRandom(1, 1000);
            enemyShield = (shield + value) * enemyShieldEncrypt;
            NotifyEvent("RefreshLife");
        }

        /// <summary>
        /// Only the first result counts. In PvP the result field is written only when isForceEnd is
        /// set; otherwise the loser's life is set to zero and CheckResult decides. A PvP or
        /// single-mode loss also marks surrender.
        /// </summary>
        public void SetBattleResult(BattleDefine.BattleResult result, bool isForceEnd = false)
        {
            if (this.result != BattleDefine.BattleResult.none)
            {
                return;
            }

            if (battleProxy.IsPvp())
            {
                if (isForceEnd)
                {
                    this.result = result;
                }

                if (result == BattleDefine.BattleResult.win)
                {
                    SetEnemyLife(0);
                }
                else if (result == BattleDefine.BattleResult.lose)
                {
                    SetSelfLife(0);
                    surrender = true;
                }
            }
            else if (battleProxy.IsSingleMode())
            {
                this.result = result;
                if (result == BattleDefine.BattleResult.lose)
                {
                    surrender = true;
                }
            }
            else if (battleProxy.IsCooperate())
            {
                this.result = result;
            }
        }

        /// <summary>
        /// PvP and single modes award a win when the enemy reaches zero, even if self life is also
        /// zero, and a loss when only self life is zero. Cooperative battles end only when both
        /// lives are zero. Each call assigns result whenever a condition holds.
        /// </summary>
        private void CheckResult()
        {
            long selfLife = GetSelfLife();
            long enemyLife = GetEnemyLife();

            if (battleProxy.IsPvp() || battleProxy.IsSingleMode())
            {
                if (enemyLife <= 0 && selfLife <= 0)
                {
                    result = BattleDefine.BattleResult.win;
                }
                else if (enemyLife <= 0)
                {
                    result = BattleDefine.BattleResult.win;
                }
                else if (selfLife <= 0)
                {
                    result = BattleDefine.BattleResult.lose;
                }
            }else if (battleProxy.IsCooperate())
            {
                if (enemyLife <= 0 && selfLife <= 0)
                {
                    result = BattleDefine.BattleResult.lose;
                }
            }
        }

        /// <summary>
        /// Runs each logic tick. It advances the round timer, then lowers every positive rampart
        /// skill cooldown by delta for both groups, passing each entry to the tower controller
        /// before notifying the view. A cooldown can end below zero, for example 30 minus 50 gives
        /// -20.
        /// </summary>
        public void UpdateLogic(int delta)
        {
            CheckRoundMaxTime(delta);
            for (int index = BattleDefine.GroupIndex.player_1; index <= BattleDefine.GroupIndex.player_2; index++)
            {
                foreach (var info in dicGroupIndexRampartSkillDatas[index])
                {
                    if(info.coolingTime > 0)
                        info.coolingTime -= delta;
                    battleTowerCtrl.ChangeRampartSkillData(info);
                }
            }
            NotifyEvent("UpdateRampartSkillItems");
        }

        /// <summary>
        /// Counts the round down by deltaTime and notifies only when the shown second changes. For
        /// example, 2500 minus 600 leaves 1900, shown as 2 seconds; reaching zero or below shows 0.
        /// </summary>
        private void CheckRoundMaxTime(int deltaTime)
        {
            if (roundTime <= 0)
            {
                return;
            }
            roundTime -= deltaTime;
            if (roundTime <= 0)
            {
                roundTimeSec = 0;
                NotifyEvent("RefreshRoundCountDown", roundTimeSec);
            }
            else
            {
                int sec = (int)math.ceil((roundTime / 1000f));
                if (sec != roundTimeSec)
                {
                    roundTimeSec = sec;
                    NotifyEvent("RefreshRoundCountDown", roundTimeSec);
                }
            }
        }
        
        /// <summary>
        /// Round type 2 marks a boss round, and a round missing from the table is not one.
        /// </summary>
        private bool IsBossRound()
        {
            LevelCounterInfo info;
            if (dicRoundConfig.TryGetValue(round, out info))
            {
                if (info.round_type == 2)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Round type 3 marks a rest round.
        /// </summary>
        public bool IsRestRound() {
            LevelCounterInfo info;
            if (dicRoundConfig.TryGetValue(round, out info))
            {
                if (info.round_type == 3) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stores the round, arms its timer and calls the mode controller's round start. PvP and
        /// single modes restore the life of every hero on both sides. It then raises the round
        /// events and refreshes both groups' monster lines. An unknown round is asserted and
        /// abandoned after the round number is already stored.
        /// </summary>
        public void RoundStart(int round)
        {
            PrintUtils.LogFormat("回合[{0}]开始了", round);
            this.round = round;
            LevelCounterInfo info;
            bool hasRound = dicRoundConfig.TryGetValue(round, out info);
            AssertExUtils.IsTrue(hasRound, "无法找到回合[{0}]的数据", round);
            if (!hasRound)
            {
                return;
            }
            
            PrintUtils.LogTable("当前回合数据", info);

            if (playerGuideCtrl.IsInGuiding()) {
                Facade.GetCtrl<PlayerGuideEventCtrl>().Trigger("BattleReachRound", round);
            }

            // A max_time of 0 disables the timer. Otherwise it is milliseconds, so 45500 shows as
            // 46 seconds.
            roundTime = info.max_time == 0 ? -1 : info.max_time;
            if (info.max_time == 0)
            {
                roundTimeSec = 0;
            }
            else
            {
                roundTimeSec = (int)math.ceil(((float)info.max_time) / 1000);
            }

            if (battleProxy.IsSingleGuildChallenge())
            {
                battleGuildChallengeCtrl.RoundStart(round);
            }
            else if (battleProxy.IsSingleTower())
            {
                battleTowerCtrl.RoundStart(round);
            }
            else if (battleProxy.IsSingleChristmasChallenge())
            {
                battleChristmasChallengeCtrl.RoundStart(round);
            }

            if (battleProxy.IsPvp() || battleProxy.IsSingle())
            {
                // Heroes of both sides are gathered into one pooled list, which goes back to the
                // pool after use.
                List<BattleHeroEntity> teamHeroEntitys = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, teamHeroEntitys);
                battleEntityProxy.GetHeroListByGroupIndex(pkGroupIndex, teamHeroEntitys);
                foreach (var heroEntity in teamHeroEntitys)
                {
                    heroEntity.RecoverHp();
                }
                FindHeroEntityPool.Release(teamHeroEntitys);
            }

            NotifyEvent("RefreshRoundCountDown", roundTimeSec);
            if (battleProxy.IsPvp())
            {
                battlePvpCtrl.RemovePvpForceToNextRoundEvent();
            }

            NotifyEvent("OnRoundStart", round);
            battleEventCtrl.OnRoundStart(round);
            MapEffect.Instance.CleanMosterEnterEffect();
            // The view's last-shown lines are reset, keyed 0 and 1.
            battleLevelProxy.dicGroupIndexlastShowLineIds =
                new Dictionary<int, List<int>>() { { 0, new List<int>() }, { 1, new List<int>() } };

            battleLevelProxy.RefreshMonsterLine(BattleDefine.GroupIndex.player_1);
            battleLevelProxy.RefreshMonsterLine(BattleDefine.GroupIndex.player_2);

            if (battleProxy.IsCooperate())
            {
                AssetUnloadManager.Instance.DoUnloadInBattle(round);

                if (round == 4)
                {
                    // Round 4 of a cooperative battle sets the last-boss flag.
                    BattleDefine.isInLastBoss = true;
                }
            }
        }

        /// <summary>
        /// Advances to a wave. When the settle gate changes, it raises the settle event, saves
        /// per-gate damage and, from the second settle gate on, sends the interim report for single
        /// and cooperative modes. It then raises the gate events and runs the mode-specific gate
        /// hooks.
        /// </summary>
        public void GateStart(int gateId, int settleGateId)
        {
            if (!BattleDefine.isHeroSkillPreview)
            {
                PrintUtils.LogFormat("波次[{0}]开始了", gateId);
            }

            this.gateId = gateId;
            // The change is detected against the previous settle gate before the field is
            // overwritten, so the order of these lines matters.
            bool isSettle = this.settleGateId != settleGateId;
            this.settleGateId = settleGateId;

            if (isSettle)
            {
                battleEventCtrl.OnSettleGate(settleGateId);
                battleResultProxy.SaveHeroDmgDataOnGate(BattleDefine.GroupIndex.player_1, settleGateId);
                if (battleProxy.IsPvp() || battleProxy.IsCooperate())
                {
                    battleResultProxy.SaveHeroDmgDataOnGate(BattleDefine.GroupIndex.player_2, settleGateId);

                    if (battleProxy.IsEasterEggCooperate() && settleGateId == battleLevelProxy.maxSettleGateId && groupIndex == BattleDefine.GroupIndex.player_1)
                    {
                        Facade.GetProxy<EasterEggActivityProxy>().Send16598();
                    }
                }
                // Single modes, except skill preview, also re-run the config check and reset
                // per-round damage after sending the report.
                if (settleGateId != 1 && battleProxy.IsSingle() && !BattleDefine.isHeroSkillPreview)
                {
                    string report = battleReportCtrl.BuildSinlgeRoundBattleData(settleGateId);
                    SendMsg16528(battleProxy.levelId, battleProxy.enterData.uuid, report);

                    CheckDataConfig();
                    battleResultProxy.ResetRoundDmgs();
                }
                else if (settleGateId != 1 && battleProxy.IsCooperate())
                {
                    string report = battleReportCtrl.BuildCooperateBattleData(settleGateId);
                    SendMsg16528(battleProxy.levelId, battleProxy.enterData.uuid, report);
                }

                if (gateId == 1 && settleGateId == 1)
                {
                    NotifyEvent("RefreshLifePosition", new object());
                }
            }

            this.settleGateId = settleGateId;
            if (playerGuideCtrl.IsInGuiding()) {
                Facade.GetCtrl<PlayerGuideEventCtrl>().Trigger("BattleReachGate", gateId);
            }
            battleEventCtrl.OnGateStart(gateId);
            NotifyEvent("RefreshGate", gateId, settleGateId);

            if (battleProxy.IsSingleMission() && !BattleDefine.isHeroSkillPreview)
            {
                if (gateId == battleLevelProxy.maxGateId)
                {
                    if (!arySingleMissionVoiceTag.Contains(3))
                    {
                        CSSoundManager.Instance.PlayVoice(
                            BattleUtils.GetRoleSoundId(BattleUtils.RoleSoundType.maxGate), false);
                        arySingleMissionVoiceTag.Add(3);
                    }
                }
            }else if (battleProxy.IsSingleWeekChallenge())
            {
                // Weekly challenge sets the boss's skill 822013 to the gate's configured level and
                // restarts its cooldown from the pre-cooldown value. This relies on InitData
                // having built the gate table.
                bool isSuccess = dicWeekChallengeBossGateSkillLevel.TryGetValue(gateId, out int skillLevel);
                if (weekChallengeBossEntity != null && isSuccess)
                {
                    int skillId = 822013;
                    GeometryEntitySkill skill = this.weekChallengeBossEntity.GetSkillById(skillId);
                    if (skill != null)
                    {
                        skill.UpgradeSkillLevel(skillLevel);
                        skill.SetCurrentCoolingTime(skill.GetPreCoolingTime());
                    }
                }
            }else if (battleProxy.IsSingleTower())
            {
                battleTowerCtrl.GateStart(gateId, settleGateId);
            }

            // These single modes unload assets by gate number, while cooperative battles unload by
            // round in RoundStart.
            if (battleProxy.IsSingleMission() || battleProxy.IsSingleGuildChallenge() || battleProxy.IsSingleWeekChallenge())
            {
                AssetUnloadManager.Instance.DoUnloadInBattle(gateId);
            }
        }


        public bool IsMe(int groupIndex)
        {
            return groupIndex == this.groupIndex;
        }

        /// <summary>
        /// Must-play sounds always play. In PvP the camera's height picks the half: near the bottom
        /// of the map only the self side's sounds play, and otherwise only the opponent's. Other
        /// modes play only the self side's sounds.
        /// </summary>
        public bool IsPlaySound(int groupIndex, int soundId)
        {
            if (BattleDefine.DicMustPlaySound.ContainsKey(soundId))
            {
                return true;
            }

            if (battleProxy.IsPvp())
            {
                bool isBottom = GameContext.GetInstance().MainCamera.transform.localPosition.z <=
                                CameraUtils.GetPvpMapTop() - 5;
                bool isSelf = this.groupIndex == groupIndex;
                // isSelf && isBottom is evaluated before ||, so self sounds need the bottom view
                // and opponent sounds need the top view.
                return isSelf && isBottom || !isSelf && !isBottom;
            }

            return this.groupIndex == groupIndex;
        }

        /// <summary>
        /// Requests 16515. The reply arrives in Recv16515, which replays the frames this client
        /// missed.
        /// </summary>
        void Reconnect()
        {
            PrintUtils.LogColor("发送16515重连战斗");
            SendMsg16515();
        }

        public void SettleBattleResult(Sc16510 data, string jsonData, bool isForce)
        {
            battleProxy.strResultData = jsonData;
            SettleBattleResult(data,isForce);
        }
        
        /// <summary>
        /// Applies the server's settlement. A forced settlement does not replace the saved last
        /// result. Result codes -1, 1 and 3 zero self, enemy or both lives in PvP. Single modes
        /// handle -1 and 1, and cooperative battles cast the code to the result enum. Only code 2
        /// is passed on as success.
        /// </summary>
        public void SettleBattleResult(Sc16510 data, bool isForce)
        {
            battleProxy.resultData = data;
            if (!isForce)
            {
                battleProxy.lastBattleResult = data;
                PrintUtils.LogTable("保存最后的战斗结束数据", battleProxy.lastBattleResult);
            }

            bool isSuccess = data.result == 2;
            if (battleProxy.IsPvp())
            {
                if (data.result == -1)
                {
                    SetSelfLife(0);
                }
                else if (data.result == 1)
                {
                    SetEnemyLife(0);
                }
                else if (data.result == 3)
                {
                    SetEnemyLife(0);
                    SetSelfLife(0);
                }
            }
            else if (battleProxy.IsSingleMode())
            {
                if (data.result == -1)
                {
                    SetSelfLife(0);
                }
                else if (data.result == 1)
                {
                    SetEnemyLife(0);
                }
            }
            else if (battleProxy.IsCooperate())
            {
                this.SetBattleResult((BattleDefine.BattleResult)data.result);
            }
            
            NotifyEvent("RefreshLife");
            // The over flag is cleared before the over controller runs, with the next frame time
            // as its moment.
            battleProxy.isBattleOver = false;
            Facade.GetCtrl<BattleOverCtrl>().IsOver(this.battleLockStepCtrl.GetNextFrameTime(), true, isSuccess, isForce);
        }

        public int GetMergeCount(int groupIndex, int baseId)
        {
            int count;
            // An unknown base id reads as 0, but the group must exist in mergeCount.
            if (!mergeCount[groupIndex].TryGetValue(baseId, out count))
            {
                return 0;
            }
            return count;
        }

        private void SetMergeCount(int groupIndex, int baseId, int count)
        {
            mergeCount[groupIndex][baseId] = count;
        }

        public void AddMergeCount(int groupIndex, int baseId, int add)
        {
            // Reads through the indexer, so the base id must already be seeded by InitData.
            mergeCount[groupIndex][baseId] = mergeCount[groupIndex][baseId] + add;
            PrintUtils.LogColorFormat("合成次数 groupIndex {0} baseId {1} count {2}", groupIndex, baseId, mergeCount[groupIndex][baseId]);
        }

        public void SetMonsterLevel(int level)
        {
            this.monsterLev = level;
        }

        public void SetSummonDoor(int groupIndex, BattleBaseEntity entity)
        {
            this.summonDoorEntitys[groupIndex] = entity;
        }

        public BattleBaseEntity GetSummonDoor(int groupIndex)
        {
            BattleBaseEntity door;
            if (!summonDoorEntitys.TryGetValue(groupIndex, out door))
            {
                return null;
            }
            return door;
        }

        public void SetComboHero(int groupIndex, int baseId, int targetBaseId, BattleHeroEntity entity)
        {
            // The key packs base id, target base id and group. For example, 12, 345 and 2 give
            // 1200003452. The target times 10 must stay below the base id's multiplier for keys to
            // stay distinct.
            int key = baseId * 100000000 + targetBaseId * 10 + groupIndex;
            dicVirtualComboHeroEntity[key] = entity;
            virtualComboHeroEntitys.Add(entity);
        }
        
        public BattleHeroEntity GetComboHero(int groupIndex, int baseId, int targetBaseId)
        {
            // Rebuilds the same key as SetComboHero, returning null when nothing was stored.
            int key = baseId * 100000000 + targetBaseId * 10 + groupIndex;
            BattleHeroEntity result;
            if (!dicVirtualComboHeroEntity.TryGetValue(key, out result))
            {
                return null;
            }
            return result;
        }

        public string DumpHero()
        {
            // Lists every opponent base id to hero id pair, then the opponent's name.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append("Pk Hero ");
            foreach (var kv in dicPkRoleBaseId)
            {
                int baseId = kv.Key;
                int heroId = kv.Value;
                builder.AppendFormat("[baseId:{0},heroId:{1}],", baseId, heroId);
            }
            ScArenaRoleInfo roleInfo = GetRoleInfo(pkAccountId);
            if (roleInfo != null)
            {
                builder.AppendFormat("[roleName:%s],", roleInfo.name);
            }
            return builder.ToString();
        }
        
        /// <summary>
        /// 获取从生命线出来的线
        /// </summary>
        /// <param name="groupIndex"></param>
        /// <param name="lineId"></param>
        /// <returns></returns>
        public int GetChangeLine(int groupIndex, int lineId)
        {
            // Only column ids up to 14 are looked up. Larger ids and columns without a changed
            // line return 0.
            if (lineId <= 14)
            {
                int id;
                if (!dicGroupIndexChangeLine.dicLines[groupIndex].TryGetValue(lineId, out id))
                {
                    return 0;
                }
                return id;
            }

            return 0;
        }

        /// <summary>
        /// Recomputes every route column of the group's route config. Each column gets a new line
        /// id, and a route is searched from its old head grid to the tail over the currently
        /// movable grids. A found route is built and recorded. The grids are then re-sorted and the
        /// change frame stamped.
        /// </summary>
        public void SetChangeLine(int groupIndex)
        {
            BattleDefine.RougeConfigElement routeConfig = GetRouteConfig(groupIndex, battleProxy.battleType);
            int min = routeConfig.min;
            int max = routeConfig.max;
            Dictionary<int, DynamicValueInfo> tail = routeConfig.tail;
            Dictionary<int, int> headGrids = routeConfig.headGrids ?? this.battleLevelProxy.enterGrids;
            int pkGroupIndex = groupIndex == BattleDefine.GroupIndex.player_1 ? BattleDefine.GroupIndex.player_2 :BattleDefine.GroupIndex.player_1;
            for (int i = min; i <= max; i++)
            {
                // A column's first line id is group * 100000000 + column * 1000, and later changes
                // add 1. For example, group 1 column 3 starts at 100003000 and next becomes
                // 100003001.
                int oldHeadGrid = headGrids[i];
                int newLineId;
                if (!dicGroupIndexChangeLine.dicLines[groupIndex].TryGetValue(i, out newLineId))
                {
                    newLineId = groupIndex * 100000000 + i * 1000;
                }
                else
                {
                    newLineId++;
                }

                int[][] segs = routeConfig.lineRange[i].range;
                int[][] sbSegs = routeConfig.lineRange[i].sbRange;
                
                HashSet<int> dicPvpCanMoveGrids = battleLevelProxy.GetDicPvpCanMoveGrids(groupIndex);

                List<int> path = FindShortPath(dicPvpCanMoveGrids, oldHeadGrid, tail, segs, sbSegs, true);

                if (path != null)
                {
                    battleLevelProxy.BuildRoute(newLineId, path);
                    SetDicGroupIndexChangeLine(groupIndex, i, newLineId);
                }
            }
            battleMonsterGridCtrl.SetSortGrids(groupIndex, min, max);
            changeLineFrame[groupIndex] = BattleDefine.logicFrame;
            if (battleProxy.IsCooperate())
            {
                // Cooperative battles stamp the other group's frame too, because the columns are
                // shared.
                changeLineFrame[pkGroupIndex] = BattleDefine.logicFrame;
            }
        }

        //设置对应的一列
        void SetDicGroupIndexChangeLine(int groupIndex, int i, int newLineId)
        {
            // Records the column's line and raises the change event. Cooperative and single
            // battles copy the same line id to the other group's column.
            dicGroupIndexChangeLine.dicLines[groupIndex][i] = newLineId;
            battleEventCtrl.OnChangeLine(groupIndex, i, newLineId);
            if (battleProxy.battleType == BattleDefine.BattleType.cooperate ||
                battleProxy.battleType == BattleDefine.BattleType.single)
            {
                var pkGroupIndex = groupIndex == BattleDefine.GroupIndex.player_1 ? BattleDefine.GroupIndex.player_2 : BattleDefine.GroupIndex.player_1;
                dicGroupIndexChangeLine.dicLines[pkGroupIndex][i] = newLineId;
            }
        }

        public int SetSpecLine(int groupIndex, int headGrid, int baseId, int lineId, bool goStraight)
        {
            // A lineId of 0 returns 0 at once. The shorter overloads forward to the full one with
            // an empty blocked-grid dictionary.
            if(lineId == 0) return 0;
            List<int> path = new List<int>();
            return SetSpecLine(groupIndex, headGrid, baseId, lineId, goStraight, out path);
        }

        public int SetSpecLine(int groupIndex, int headGrid, int baseId, int lineId, bool goStraight, out List<int> path)
        {
            if(lineId == 0)
            {
                path = null;
                return 0;
            }
            Dictionary<int, bool> dicNotCanMoveGrids = new Dictionary<int, bool>();
            return SetSpecLine(groupIndex, headGrid, baseId, lineId, goStraight, out path, dicNotCanMoveGrids);
        }

        public int SetSpecLine(int groupIndex, int headGrid, int baseId, int lineId, bool goStraight, out List<int> path, Dictionary<int, bool> dicNotCanMoveGrids = null, bool isReverse = false)
        {
            // Searches a route from headGrid using the column's ranges, with the given grids made
            // unpassable only for this search. It always takes the next special id and builds a
            // route under it, even when the search fails.
            if (lineId == 0)
            {
                path = null;
                return 0;
            }
            HashSet<int> dicPvpCanMoveGrids = battleLevelProxy.GetDicPvpCanMoveGrids(groupIndex);
            HashSet<int> dicGridsToRemove = new HashSet<int>();
            // The blocked grids are removed from the shared movable set itself. The removal is
            // undone below, after FindShortPath has run.
            if(dicNotCanMoveGrids != null)
            {
                foreach (var kv in dicNotCanMoveGrids)
                {
                    int grid = kv.Key;
                    if (dicPvpCanMoveGrids.Contains(grid))
                    {
                        dicGridsToRemove.Add(grid);
                        dicPvpCanMoveGrids.Remove(grid);
                    }
                }
            }

            HashSet<int> realCanMoveGrids = dicPvpCanMoveGrids;
            BattleDefine.RougeConfigElement routeConfig = GetRouteConfig(groupIndex, battleProxy.battleType);
            int[][] segs = routeConfig.lineRange[lineId].range;
            int[][] sbSegs = routeConfig.lineRange[lineId].sbRange;
            int newLineId = dicGroupIndexChangeLine.dicSpec["specId"] + 1;
            path = FindShortPath(realCanMoveGrids, headGrid, routeConfig.tail, segs, sbSegs, goStraight);

            // Grids that were removed are added back. Grids that were never in the set get a
            // Remove, which leaves the set as it was.
            if (dicNotCanMoveGrids != null)
            {
                //数据做安全回滚
                foreach (var kv in dicNotCanMoveGrids)
                {
                    int grid = kv.Key;
                    if (dicGridsToRemove.Contains(grid))
                    {
                        dicPvpCanMoveGrids.Add(grid);
                    }
                    else
                    {
                        dicPvpCanMoveGrids.Remove(grid);
                    }
                }
            }
            
            // When no route exists, the route is just the head grid, so the unit stays where it
            // is.
            if (path == null)
            {
                path = new List<int>() {headGrid};
            }
            dicGroupIndexChangeLine.dicSpec["specId"] = newLineId;
            battleLevelProxy.BuildRoute(newLineId, path);
            return newLineId;
        }

        public int SetSpecReverseLine(int groupIndex, List<int> path, int baseId, int lineId)
        {
            // Builds the given path under the next special id without searching.
            int newLineId = dicGroupIndexChangeLine.dicSpec["specId"];
            newLineId++;
            dicGroupIndexChangeLine.dicSpec["specId"] = newLineId;
            battleLevelProxy.BuildRoute(newLineId, path);
            return newLineId;
        }

        //被强制赋值一个使用某个defElem, 获得这个defElem的线
        public void CopGetChangeLine(int groupIndex, int grid, out int? lineId, out int index)
        {
            // Returns the first column, from min to max, whose current line passes through grid,
            // with its line id. With no match, lineId is null and index 0. Every column in the
            // range needs an entry in dicLines, because the indexer is used.
            BattleDefine.RougeConfigElement routeconfig = GetRouteConfig(groupIndex, battleProxy.battleType);
            int min = routeconfig.min;
            int max = routeconfig.max;
            for (int i = min; i <= max; i++)
            {
                int tempLine = dicGroupIndexChangeLine.dicLines[groupIndex][i];
                if (battleLevelProxy.LineExistGrid(tempLine, grid))
                {
                    lineId = tempLine;
                    index = i;
                    return;
                }
            }
            lineId = null;
            index = 0;
        }

        public BattleDefine.RougeConfigElement GetRouteConfig(int groupIndex, BattleDefine.BattleType battleType)
        {
            // Gold dungeon battles always use the gold dungeon route table, whatever type is
            // passed.
            if (battleProxy.IsSingleGoldDungeon()) {
                battleType = BattleDefine.BattleType.goldDungeon;
            }
            return BattleDefine.routeConfig[battleType][groupIndex];
        }

        /// <summary>
        /// 寻找线路
        /// </summary>
        /// <param name="dicPvpCanMoveGrids"></param>
        /// <param name="head"></param>
        /// <param name="tail"></param>
        /// <param name="range"></param>
        /// <param name="goStraight">是否直线行走</param>
        /// <returns></returns>
        private List<int> FindShortPath(HashSet<int> dicPvpCanMoveGrids, int head, Dictionary<int, DynamicValueInfo> tail, int[][] range, int[][] sbRange, bool goStraight, int cantMoveGrid = 0, int canMoveGrid = 0)
        {
            // Breadth-first search over paths. tail maps a grid either to an int exit grid,
            // appended when movable, or to true when the grid itself ends the route. In straight
            // mode each path follows the first free straight neighbour, growing that same list in
            // place. Once no straight step exists, straight mode stays off and every free
            // neighbour in range gets a copied path. It returns the first path to reach the tail,
            // or null.
            Queue<List<int>> queue = new Queue<List<int>>();
            Dictionary<int, bool> gridMark = new Dictionary<int, bool>();
            Dictionary<int, bool> allMark = new Dictionary<int, bool>();
            // A head that is already an int exit value, or already a true endpoint, returns a
            // one-grid path without searching.
            foreach (var kv in tail)
            {
                if (kv.Value.IsInt() && head == kv.Value.GetInt())
                {
                    return new List<int>(){head};
                }

                int index = kv.Key;
                DynamicValueInfo info = kv.Value;
                if (info.IsBool() && info.GetBool())
                {
                    if (index == head)
                    {
                        return new List<int>(){index};
                    }
                }
            }

            //进行广度优先遍历
            queue.Enqueue(new List<int>(){head});

            while (queue.Count > 0)
            {
                List<int> paths = queue.Dequeue();
                int endGrid = paths[paths.Count - 1];
                DynamicValueInfo grid;
                bool hasEndGrid = tail.TryGetValue(endGrid, out grid);
                // An int exit is only taken when that exit grid is movable; otherwise the search
                // keeps expanding past this grid. For example, tail {98: 106} with 106 free turns
                // a path ending at 98 into one ending 98, 106.
                if (hasEndGrid && grid.IsInt() && dicPvpCanMoveGrids.Contains(grid.GetInt()))
                {
                    paths.Add(grid.GetInt());
                    return paths;
                }

                if (hasEndGrid && grid.IsBool() && grid.GetBool())
                {
                    return paths;
                }

                ColRow colRow = battleLevelProxy.GetGridColRow(endGrid);
                //直行
                if (goStraight)
                {
                    List<int> newGrids = BattleUtils.GetRangeGridsCR(colRow, sbRange);
                    bool hasNewPath = false;

                    gridMark[endGrid] = true;
                    foreach (int grid2 in newGrids)
                    {
                        if (!gridMark.ContainsKey(grid2))
                        {
                            // cantMoveGrid is refused even when movable, and canMoveGrid is
                            // accepted even when not movable. Previews use this to show the route
                            // as if one grid were locked and another opened.
                            if (dicPvpCanMoveGrids.Contains(grid2) && grid2 != cantMoveGrid || grid2 == canMoveGrid)
                            {
                                paths.Add(grid2);
                                queue.Enqueue(paths);
                                hasNewPath = true;
                                break;
                            }
                        }
                    }

                    // goStraight is the method parameter, so one failed straight step turns
                    // straight mode off for every path still in the queue.
                    goStraight = hasNewPath;
                }

                //拐弯
                if (!goStraight)
                {
                    // allMark stops a grid from being expanded twice in turning mode, which keeps
                    // the search finite.
                    if (!allMark.ContainsKey(endGrid))
                    {
                        allMark[endGrid] = true;
                        List<int> newGrids = BattleUtils.GetRangeGridsCR(colRow, range);
                        foreach (int newGridInfo in newGrids)
                        {
                            if (!allMark.ContainsKey(newGridInfo))
                            {
                                if (dicPvpCanMoveGrids.Contains(newGridInfo) && newGridInfo != cantMoveGrid|| newGridInfo == canMoveGrid)
                                {
                                    List<int> newPath = new List<int>(paths);
                                    newPath.Add(newGridInfo);
                                    queue.Enqueue(newPath);
                                }
                            }
                        }
                    }
                }
            }


            return null;
        }

        /// <summary>
        /// Tells whether a route still exists after newAtkGrid becomes unpassable. It temporarily
        /// marks that grid unmovable, tries each configured head in order, then restores its
        /// previous state. A newAtkGrid of 0 tests the current layout unchanged.
        /// </summary>
        public bool HasPath(int groupIndex, int newAtkGrid)
        {
            HashSet<int> pvpCanMoveGrids = battleLevelProxy.GetDicPvpCanMoveGrids(groupIndex);
            bool hasNewAtkGrid = pvpCanMoveGrids.Contains(newAtkGrid);
            if (newAtkGrid != 0)
            {
                battleLevelProxy.SetDicPvpCanMoveGrids(groupIndex, newAtkGrid, false);
            }

            HashSet<int> temp = battleLevelProxy.GetDicPvpCanMoveGrids(groupIndex);
            var routeConfig = GetRouteConfig(groupIndex, battleProxy.battleType);
            List<int> path = null;
            for (int i = 0; i < routeConfig.hasPathHeads.Length; i++)
            {
                int head = routeConfig.hasPathHeads[i];
                int defineNumber = i + 1;
                if (battleProxy.IsCooperate())
                {
                    // Heads map to line range i + 1. In cooperative battles player_2 uses ranges
                    // shifted by 7, so its first head reads range 8.
                    defineNumber = groupIndex == BattleDefine.GroupIndex.player_1
                        ? defineNumber
                        : defineNumber + 7;
                }

                int[][] segs = routeConfig.lineRange[defineNumber].range;
                int[][] sbSegs = routeConfig.lineRange[defineNumber].sbRange;
                path = FindShortPath(temp, head, routeConfig.tail, segs, sbSegs, false);
                if (path != null)
                {
                    break;
                }
            }

            if (newAtkGrid != 0)
            {
                battleLevelProxy.SetDicPvpCanMoveGrids(groupIndex, newAtkGrid, hasNewAtkGrid);
            }

            return path != null;
        }

        /// <summary>
        /// Finds a boss route on a copy of the movable grids, so the shared set is left untouched.
        /// It repeatedly drops any grid that has neither grid − 1 nor grid + 1 movable, or neither
        /// grid − 8 nor grid + 8 movable, until a pass drops nothing. It then searches with
        /// four-way steps to the fixed tail map. Without a route it falls back to SetSpecLine.
        /// </summary>
        public int SetBossLine(int groupIndex, int headGrid, int baseId, int tempRouteIndex, out List<int> path)
        {
            HashSet<int> dicPvpCanMoveGrids = CloneUtils.Copytab(battleLevelProxy.GetDicPvpCanMoveGrids(groupIndex));
            Dictionary<int, int> barriers = battleLevelProxy.GetDicBarrierGrids(groupIndex);
            bool hasNew = false;
            HashSet<int> gridsToRemove = new HashSet<int>();
            while (!hasNew)
            {
                hasNew = true;

                foreach (int grid in dicPvpCanMoveGrids)
                {
                    if (!dicPvpCanMoveGrids.Contains(grid - 1) && !dicPvpCanMoveGrids.Contains(grid + 1))
                    {
                        gridsToRemove.Add(grid);
                        hasNew = false;
                    }

                    if (!dicPvpCanMoveGrids.Contains(grid - 8) && !dicPvpCanMoveGrids.Contains(grid + 8))
                    {
                        gridsToRemove.Add(grid);
                        hasNew = false;
                    }
                }

                // Removal happens after the scan, because changing the HashSet while enumerating
                // it would throw.
                foreach (int grid in gridsToRemove)
                {
                    dicPvpCanMoveGrids.Remove(grid);
                }
                gridsToRemove.Clear();
            }
            int[][] segs = new [] {new[] { 0, 1 }, new[] { 1, 0 }, new[] { 0, -1 }, new[] { -1, 0 }};
            int[][] sbSegs = new [] {new[] { 0, 1 }, new[] { 1, 0 }};

            Dictionary<int, DynamicValueInfo> tail = new Dictionary<int, DynamicValueInfo>
            {
                [98] = new DynamicValueInfo(106), [99] = new DynamicValueInfo(107), [100] = new DynamicValueInfo(108),
                [101] = new DynamicValueInfo(109), [102] = new DynamicValueInfo(110), [103] = new DynamicValueInfo(111),
                [104] = new DynamicValueInfo(112)
            };
            int specId = dicGroupIndexChangeLine.dicSpec["specId"];
            specId++;
            // goStraight is false, so sbSegs never comes into play here.
            path = FindShortPath(dicPvpCanMoveGrids, headGrid, tail, segs, sbSegs, false);
            PrintUtils.LogTable("path", path);
            // The special id is only consumed when a route is found; the fallback takes its own id
            // inside SetSpecLine.
            if (path != null)
            {
                dicGroupIndexChangeLine.dicSpec["specId"] = specId;

                battleLevelProxy.BuildRoute(specId, path);

                return specId;
            }
            else
            {
                return SetSpecLine(groupIndex, headGrid, baseId, tempRouteIndex, false);
            }
        }

        /// <summary>
        /// Routes an NPC from curGrid to endGrid. A movable end grid is the only target. Otherwise
        /// the end grid and its four neighbours all count as targets. A found route gets the next
        /// special id; with no route, path stays null and the entity's own route index is returned.
        /// </summary>
        public int SetSingleCustomizedRoute(int groupIndex, BattleNpcEntity entity, int curGrid, int endGrid, out List<int> path)
        {
            path = null;
            Dictionary<int, DynamicValueInfo> endLines = new Dictionary<int, DynamicValueInfo>();
            HashSet<int> dicPvpCanMoveGrids = battleLevelProxy.GetDicPvpCanMoveGrids(groupIndex);
            if (dicPvpCanMoveGrids.Contains(endGrid))
            {
                endLines = new Dictionary<int, DynamicValueInfo> {[endGrid] = new DynamicValueInfo(true)};
            }
            else
            {
                int[][] offsets = new[]{new[] { 0, 1 }, new[] { -1, 0 }, new[] { 1, 0 }, new[] { 0, -1 }, new[] { 0, 0 }};
                List<int> aroundGrids = BattleUtils.GetRangeGrids(endGrid, offsets);
                foreach (int grid in aroundGrids)
                {
                    endLines[grid] = new DynamicValueInfo(true);
                }
            }
            int tempRouteIndex = entity.GetEntityData().tempRouteIndex;
            BattleDefine.RougeConfigElement routeConfig = GetRouteConfig(groupIndex, battleProxy.battleType);
            int[][] segs = routeConfig.lineRange[tempRouteIndex].range;
            int[][] sbSegs = routeConfig.lineRange[tempRouteIndex].sbRange;

            path = FindShortPath(dicPvpCanMoveGrids, curGrid, endLines, segs, sbSegs, false);
            if (path != null)
            {
                int currentSpecId = dicGroupIndexChangeLine.dicSpec["specId"];
                currentSpecId++;
                dicGroupIndexChangeLine.dicSpec["specId"] = currentSpecId;
                battleLevelProxy.BuildRoute(currentSpecId, path);
                return currentSpecId;
            }
            else
            {
                return tempRouteIndex;
            }
        }

        /// <summary>
        /// Builds the route preview from a line's head grid. It returns the grid path, the corner
        /// grids' positions in pointList, and the grids stepped through between corners in
        /// lineStepGrid. Cooperative battles return null at once.
        /// </summary>
        public List<int> GetShowLine(int groupIndex, int lineId, bool isShow, out List<List<int>> lineStepGrid, List<VInt3> pointList)
        {
            BattleDefine.RougeConfigElement routeConfig = GetRouteConfig(groupIndex, battleProxy.battleType);
            List<int> path = null;
            lineStepGrid = new List<List<int>>();
            if (pointList == null) pointList = new List<VInt3>();
            int head = 0;

            if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
            {
                return path;
            }
            else if (battleProxy.battleType == BattleDefine.BattleType.pvp)
            {
                // PvP and single battles start at element 1 of the line's grids and always use
                // line range 2.
                head = battleLevelProxy.GetLineGrids(lineId).Get(1);
                lineId = 2;
            }
            else if (battleProxy.battleType == BattleDefine.BattleType.single)
            {
                head = battleLevelProxy.GetLineGrids(lineId).Get(1);
                lineId = 2;
            }

            int[][] segs = routeConfig.lineRange[lineId].range;
            int[][] sbSegs = routeConfig.lineRange[lineId].sbRange;
            HashSet<int> dicPvpCanMoveGrids = battleLevelProxy.GetDicPvpCanMoveGrids(groupIndex);
            int unlockGrid = 0;
            int destoryBarrierGrid = 0;

            //是预览线路
            if (!isShow)
            {
                unlockGrid = battleLevelProxy.previewUnlockGrid;
                destoryBarrierGrid = battleLevelProxy.previewDestoryBarrierGrid;
            }
            path = FindShortPath(dicPvpCanMoveGrids, head, routeConfig.tail, segs, sbSegs, true, unlockGrid, destoryBarrierGrid);
            if (path != null)
            {
                List<VecElement> vec = new List<VecElement>();
                List<int> vec2 = new List<int>();
                vec.Add(new VecElement(){ index = path[0]});
                if (path.Count == 2)
                {
                    vec.Add(new VecElement(){index = path[1]});
                }

                // Keeps the first grid, each grid where direction changes, and the last grid. For
                // example, A→B→C east then C→D north keeps A, C and D.
                if (path.Count > 2)
                {
                    // 前进的方向
                    BattleDefine.Dir dir = BattleHelper.GetDirByGrid(path[1], path[0]);
                    for (int i = 3; i <= path.Count; i++)
                    {
                        BattleDefine.Dir newDir = BattleHelper.GetDirByGrid(path[i - 1], path[i - 2]);
                        if (dir != newDir)
                        {
                            vec.Add(new VecElement(){ index = path[i - 2]});
                            dir = newDir;
                        }

                        if (i == path.Count )
                        {
                            vec.Add(new VecElement(){ index = path[i - 1]});
                            break;
                        }
                    }
                }
                
                List<int> showPath = new List<int>();
                
                foreach(VecElement element in vec)
                {
                    vec2.Add(element.index);
                    showPath.Add(element.index);
                }
                
                int allLineIndex = 1;
                int startGrid = showPath[0];
                int endGrid = 0;
                if (showPath.Count > 1)
                {
                    endGrid = showPath[1];
                }

                List<int> midGrid = new List<int>();
                lineStepGrid.Add(new List<int>(){startGrid});

                int safeArea = 0;
                // Walks one grid at a time from each corner toward the next. Every stepped grid,
                // including the corner reached, goes into the current segment. Corners A, C, D
                // give [[A], [B, C], [D]]. The 1000-step cap ends the walk if a corner is never
                // reached.
                while (endGrid != 0)
                {
                    ColRow startColRow = battleLevelProxy.GetGridColRow(startGrid);
                    int startCol = startColRow.col;
                    int startRow = startColRow.row;

                    ColRow endColRow = battleLevelProxy.GetGridColRow(endGrid);
                    int endCol = endColRow.col;
                    int endRow = endColRow.row;
                    var dir = BattleHelper.GetDir(endCol, endRow, startCol, startRow);
                    int newGrid = BattleHelper.GetDirGrid(startGrid, dir, 1);
                    
                    midGrid.Add(newGrid);
                    
                    startGrid = newGrid;
                    
                    if (newGrid == endGrid)
                    {
                        lineStepGrid.Add(midGrid);
                        
                        midGrid = new List<int>();

                        allLineIndex++;
                        endGrid = showPath.Count > allLineIndex ? showPath[allLineIndex] : 0;
                    }

                    safeArea++;
                    if(safeArea >1000)
                    {
                        break;
                    }
                }
                foreach (int grid in vec2)
                {
                    pointList.Add(battleLevelProxy.gridAttr[groupIndex][grid].pos);
                }
            }

            return path;
        }

        /// <summary>
        /// 获取对手名称
        /// </summary>
        /// <returns></returns>
        public string GetOppositeName()
        {
            // Returns an empty string for a null role info. A robot opponent during the guide
            // shows a fixed trainer name, and single missions show the chapter name.
            ScArenaRoleInfo roleInfo = GetRoleInfo(pkAccountId);

            if (roleInfo == null)
            {
                return "";
            }

            string name = roleInfo.name;

            if (battleProxy.IsPvp() && isRobot)
            {
                if (playerGuideCtrl.IsInGuiding())
                {
                    name = "训练师";
                }
            }
            else if (battleProxy.IsSingleMission())
            {
                name = battleProxy.missionConfig.chapter_name;
            }

            return name;
        }
        
        public void ChangeInitHeroLev(int value) {
            // A positive value raises the starting hero level and a negative one lowers it, with
            // no bounds.
            initHeroLev += value;
        }

        public void ChangeRangedMonsterCount(int num)
        {
            // Signed adjustment of the ranged monster count, with no floor at zero.
            rangedMonsterCount += num;
        }

        public int GetRangedMonsterCount()
        {
            return rangedMonsterCount;
        }

        /// <summary>
        /// 保存训练营龙的覆盖数
        /// </summary>
        /// <param name="entityId"></param>
        /// <param name="groupIndex"></param>
        /// <param name="overNum"></param>
        public void SaveDragonOverNum(int entityId, int groupIndex, int overNum)
        {
            // Overwrites the count for the entity, then lets the event controller react for the
            // group.
            dicDragonOverNum[entityId] = overNum;
            battleEventCtrl.OnDragonChange(groupIndex);
            PrintUtils.LogTable("dicDragonOverNum", dicDragonOverNum);
        }

        /// <summary>
        /// 获取之前保存的龙的覆盖数
        /// </summary>
        /// <param name="entityId"></param>
        /// <returns></returns>
        public int GetDragonOverNum(int entityId)
        {
            // Entities never saved read as 0.
            int overNum;
            if (dicDragonOverNum.TryGetValue(entityId, out overNum))
            {
                return overNum;
            }
            return 0;
        }

        public Dictionary<int, int> GetDicDragon()
        {
            return dicDragonOverNum;
        }

        /// <summary>
        /// 添加遗忘龙的数量
        /// </summary>
        /// <param name="num"></param>
        public void AddForgetDragon(int groupIndex, int num)
        {
            // The first add creates the entry, and later adds accumulate.
            int forgetDragonNum;
            if (dicForgetDragon.TryGetValue(groupIndex, out forgetDragonNum))
            {
                dicForgetDragon[groupIndex] = forgetDragonNum + num;
            }
            else
            {
                dicForgetDragon.Add(groupIndex, num);
            }
        }

        public int GetForgetDragon(int groupIndex)
        {
            int forgetDragonNum;
            if (dicForgetDragon.TryGetValue(groupIndex, out forgetDragonNum))
            {
                return forgetDragonNum;
            }
            return 0;
        }

        public void ClearForgetDragon(int groupIndex)
        {
            // Only groups that already have an entry are zeroed; no entry is created.
            int forgetDragonNum;
            if (dicForgetDragon.TryGetValue(groupIndex, out forgetDragonNum))
            {
                dicForgetDragon[groupIndex] = 0;
            }
        }

        public void SaveAngelPossessId(int groupIndex, int entitiyId)
        {
            // Each group keeps one id, and a later call replaces it.
            dicAngelPossessId[groupIndex] = entitiyId;
        }

        public int GetAngelPossessId(int groupIndex)
        {
            int angelId;
            if ( dicAngelPossessId.TryGetValue(groupIndex, out angelId))
            {
                return angelId;
            }
            return 0;
        }

        public bool IsAngelPossessId(BattleHeroEntity entity)
        {
            // Needs buff 4030162 on the entity and its id recorded for group 1 or 2. Either
            // group's record counts.
            int heroId = entity.entityData.id;
            if (entity.GetBuffById(4030162) == null) {
                return false;
            }
            bool isPossess = false;
            for (int index = 1; index <= 2; index++)
            {
                int possessId;
                if(dicAngelPossessId.TryGetValue(index, out possessId) && possessId == heroId)
                {
                    isPossess = true;
                    break;
                }
            }
            return isPossess;
        }

        /// <summary>
        /// 保存指定线(TEMP_ROUTE_INDEX + grid)
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="tempRouteIndex"></param>
        public void SaveSpecLine(int groupIndex, int grid, int tempRouteIndex, int frame, int lineId)
        {
            // The key packs frame, group, route index and grid as frame * 1000000 + group * 100000
            // + index * 1000 + grid. For example, frame 12, group 2, index 3, grid 45 gives
            // 12203045. A grid below 1000 and an index below 100 keep the parts from overlapping.
            int key = frame * 100 * 10000 + groupIndex * 10 * 10000 + tempRouteIndex * 1000 + grid;
            dicSaveSpecLine[key] = lineId;
        }

        /// <summary>
        /// 读取指定线(TEMP_ROUTE_INDEX + grid)
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="tempRouteIndex"></param>
        /// <returns></returns>
        public int GetSpecLine(int groupIndex, int grid, int tempRouteIndex, int frame)
        {
            // Uses the dictionary indexer, so a key never saved throws instead of returning 0.
            int key = frame * 100 * 10000 + groupIndex * 10 * 10000 + tempRouteIndex * 1000 + grid;
            int lineId = dicSaveSpecLine[key];
            return lineId;
        }

        public void SetMonsterExtraGrids(int groupIndex, int grid, BattleBaseEntity entity)
        {
            // Creates the grid's FIFO list on first use and adds each entity id at most once.
            FifoMap<int, BattleBaseEntity> list;
            if (!dicGroupIndexMonsterExtraGrids[groupIndex].TryGetValue(grid, out list))
            {
                list = new FifoMap<int, BattleBaseEntity>();
                dicGroupIndexMonsterExtraGrids[groupIndex][grid] = list;
            }
            if (!list.Contains(entity.entityData.id))
            {
                list.PushBack(entity.entityData.id, entity);
            }
        }

        public void RemoveMonsterExtraGrids(int groupIndex, int grid, BattleBaseEntity entity)
        {
            // Removing from a grid that has no list, or an entity that is not listed, does
            // nothing.
            FifoMap<int, BattleBaseEntity> list;
            if (!dicGroupIndexMonsterExtraGrids[groupIndex].TryGetValue(grid, out list))
            {
                return;
            }
            if (list.Contains(entity.entityData.id))
            {
                list.Remove(entity.entityData.id);
            }
        }

        public FifoMap<int, BattleBaseEntity> GetMonsterExtraGrids(int groupIndex, int grid)
        {
            // A grid without a list and a grid whose list is empty both return null, so callers
            // need only one check.
            FifoMap<int, BattleBaseEntity> list;
            if (!dicGroupIndexMonsterExtraGrids[groupIndex].TryGetValue(grid, out list))
            {
                return null;
            }

            if (list.Count == 0)
            {
                return null;
            }

            return list;
        }

        public void RemoveMonsterExtraGridsByEntity(int groupIndex, int entityId)
        {
            // Removes the entity from every grid of the group, in case it occupied several.
            foreach (var kv in dicGroupIndexMonsterExtraGrids[groupIndex])
            {
                var list = kv.Value;
                if (list.Get(entityId) != null)
                {
                    list.Remove(entityId);
                }
            }
        }

        // 计算最终的血量
        public void ComputeFinalLife()
        {
            // Runs after InitData and InitFinalData. Each side's king ratio, in parts per million,
            // raises both its maximum and current life. For example, 10000 with 150000 becomes
            // 11500. Cooperative battles then give both sides the larger life, shield, wall
            // immunity and listed spec values. The final maximums are kept as the initial ones.
            int ratio = dicGroupIndexKingHpRatio[groupIndex];
            if (ratio != 0)
            {
                long life = GetSelfMaxLife();
                life += IntMath.Divide(life * ratio, 1000000);
                SetSelfMaxLife(life);
                SetSelfLife(life);
            }

            ratio = dicGroupIndexKingHpRatio[pkGroupIndex];
            if (ratio != 0)
            {
                long life = GetEnemyMaxLife();
                life += IntMath.Divide(life * ratio, 1000000);
                SetEnemyMaxLife(life);
                SetEnemyLife(life);
            }

            if (battleProxy.IsCooperate())
            {
                long selfMaxLife = GetSelfMaxLife();
                long enemyMaxLife = GetEnemyMaxLife();
                long maxLife = math.max(selfMaxLife, enemyMaxLife);
                SetSelfMaxLife(maxLife);
                SetSelfLife(maxLife);
                SetEnemyMaxLife(maxLife);
                SetEnemyLife(maxLife);
                
                
                long selfShield = GetSelfShield();
                long enemyShield = GetEnemyShield();
                
                long maxShield = math.max(selfShield, enemyShield);
                SetSelfShield(maxShield);
                SetEnemyShield(maxShield);

                var attrId = 1034;
                var selfSpec = this.battleHeroEchoAttributeCtrl.GetSpecAttr(attrId, groupIndex);
                var oppSpec = this.battleHeroEchoAttributeCtrl.GetSpecAttr(attrId, pkGroupIndex);

                
                var targetSpec = math.max(selfSpec, oppSpec);

                this.battleHeroEchoAttributeCtrl.SetSpecAttr(attrId, targetSpec, groupIndex);
                this.battleHeroEchoAttributeCtrl.SetSpecAttr(attrId, targetSpec, pkGroupIndex);
                this.battleDataProxy.SetOriginWallDamageImmunity(groupIndex, targetSpec);
                this.battleDataProxy.SetOriginWallDamageImmunity(pkGroupIndex, targetSpec);

                // Each of these spec attributes is set to the larger of the two players' values,
                // but only when that larger value is non-zero, so absent attributes stay absent.
                int[] specNameToRelate = new int[]{4155, 4156, 4157, 4158, 4159, 4160};

                Dictionary<int, Dictionary<int, object>> specAttr = this.battleHeroEchoAttributeCtrl.GetDicGroupIndexSpecAttr();
                foreach (int spec in specNameToRelate)
                {
                    object selfResult;
                    int selfValue = specAttr[BattleDefine.GroupIndex.player_1].TryGetValue(spec, out selfResult) ? (int)selfResult : 0;
                    object oppResult;
                    int oppValue = specAttr[BattleDefine.GroupIndex.player_2].TryGetValue(spec, out oppResult) ? (int)oppResult : 0;

                    int targetValue = math.max(selfValue, oppValue);

                    if (targetValue != 0)
                    {
                        specAttr[BattleDefine.GroupIndex.player_1][spec] = targetValue;
                        specAttr[BattleDefine.GroupIndex.player_2][spec] = targetValue;
                    }
                }
            }

            // Taken after all adjustments, so the tower life change reported by SendOver is
            // measured from this value.
            selfInitMaxLife = GetMaxLife(groupIndex);
            enemyInitMaxLife = GetMaxLife(pkGroupIndex);
            NotifyEvent("RefreshLife");
        }

        public void OpenPvpRobot()
        {
            robotCanStrength = true;
        }

        public void ClosePvpRobot()
        {
            // Removes buff 60000012 from every player_2 hero, using a pooled list that is released
            // afterwards.
            robotCanStrength = false;
            //pk队伍
            int targetGroupIndex = BattleDefine.GroupIndex.player_2;
            List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(targetGroupIndex, heros);
            foreach (BattleHeroEntity entity in heros)
            {
                BuffBase buffBase = entity.GetBuffById(60000012);
                if (buffBase != null)
                {
                    buffBase.SetRemove(true);
                }
            }
            FindHeroEntityPool.Release(heros);
        }

        public void ChangeHeroControlTime(int groupIndex, int baseId, int value)
        {
            // Missing entries start from 0 before the value is added.
            Dictionary<int, int> controlTimes = dicGroupIndexHeroControlTime[groupIndex];
            int curValue;
            if (!controlTimes.TryGetValue(baseId, out curValue))
            {
                curValue = 0;
            }
            controlTimes[baseId] = curValue + value;
        }

        /// <summary>
        /// 16511
        /// </summary>
        /// <param name="data"></param>
        public void Recv16511(LuaTable data)
        {
            // Start-of-battle message. It is ignored outside a battle, for a foreign uuid, once
            // frames have run, or with flag 0. It cancels the cooperative entry timeout and does
            // nothing while a template start is pending. View notifications are wrapped so a
            // failure there is logged and the rest still runs.
            if (!this.battleProxy.IsBattle())
            {
                PrintUtils.LogColor("不在战斗中，退出");
                return;
            }

            string uuid = (string)data["uuid"];

            if (!this.battleProxy.CheckUuid(uuid))
            {
                PrintUtils.LogColor($"uuid不合法，退出，当前运行模式:{BattleDefine.RUN_TYPE.ToString()}");
                return;
            }
            
            if (frame > 0)
            {
                PrintUtils.LogColor("已经在战斗中了，不作处理");
                return;
            }

            if (Convert.ToInt32(data["flag"]) == 0)
            {
                PrintUtils.LogColor("data.flag == 0不作处理");
                return;
            }

            if (checkCooperateEnterTimer != null)
            {
                TimerManager.Instance.RemoveTimer(checkCooperateEnterTimer);
                checkCooperateEnterTimer = null;
            }

            if (templateBattleEnterTimer != null)
            {
                return;
            }

            PrintUtils.LogColor("收到16511，开始pvp C#");

            try
            {
                NotifyEvent("PvpBattleClick");
                NotifyEvent("PVPBeginBattle");
                NotifyEvent("UpdateLoadingProgress", 0.3f, T.TI18N("正在加载战斗中......"));
            }
            catch (Exception e)
            {
                PrintUtils.LogError(e.ToString());
                Debug.LogException(e);
            }

            // With local frames recorded, the count read becomes the current frame and fast
            // forward turns on when it is above zero.
            if (BattleFrameOpUtils.IsUseLocalFrame())
            {
                frame = BattleFrameOpUtils.ReadAllLocalFrame();
                isFastForward = frame > 0;
                NotifyEvent("ChangeLoadingViewActive", isFastForward);
            }

            // Seconds since BaseUtils.CLIENT_TIME. A cooperative battle whose value is under 5
            // requests 16515 at once.
            long diffTime = Utils.GetTimeInSecond() - BaseUtils.CLIENT_TIME;
            PrintUtils.LogColor("16511后台切回来的diffTime:" + diffTime.ToString());
            if (diffTime < 5)
            {
                PrintUtils.Log("后台切回来时间小于5秒，发送16511");
                if (this.battleProxy.IsCooperate())
                {
                    this.Reconnect();
                }
            }
        }

        public void Recv16515(LuaTable data)
        {
            // A simulated battle only loads local frames and turns on fast forward when any exist.
            if (BattleDefine.isSimulateBattle)
            {
                if (BattleFrameOpUtils.IsUseLocalFrame())
                {
                    frame = BattleFrameOpUtils.ReadAllLocalFrame();
                }

                if (frame > 0)
                {
                    PrintUtils.LogColorFormat("设置本地帧快进模式[frame:{0}]", frame);
                    isFastForward = true;
                    NotifyEvent("ChangeLoadingViewActive", true);
                }

                return;
            }

            // The server frame must not be behind the local one; otherwise the run is marked as
            // failed and nothing is replayed.
            int nowFrame = Convert.ToInt32(data["now_frame"]);
            if (nowFrame < frame)
            {
                PrintUtils.LogErrorFormat("服务器发来的倒退的帧数[本地:{0}][服务器:{1}]", frame, nowFrame);
                battleProxy.SetRunError(true);
                return;
            }

            PrintUtils.LogColor("设置快进模式");
            isFastForward = true;
            LuaArrayTable allFrameOp = ((LuaTable) data["all_frame_op"]).ToArrayTable();
            int allFrameOpLength = allFrameOp.Length;
            if (DebugUtils.IS_DEBUG && allFrameOpLength > 0)
            {
                PrintUtils.LogColorFormat("16515收到要执行的历史帧数量:{0}", allFrameOpLength);
            }

            // A gap of more than 150 frames shows the loading view while the replay catches up.
            if (nowFrame - frame > 150)
            {
                NotifyEvent("ChangeLoadingViewActive", true);
            }

            List<BattleBaseFrameAction> debugList = null;
            if (DebugUtils.IS_DEBUG)
            {
                debugList = new List<BattleBaseFrameAction>();
            }

            foreach (LuaTable each in allFrameOp)
            {
                LuaArrayTable frameOps = ((LuaTable)each["frame_op"]).ToArrayTable();
                int op_frame = Convert.ToInt32(each["frame"]);

                foreach (object each16 in frameOps)
                {
                    // Only operations after the local frame are queued. For example, with local
                    // frame 120, entries for frames 118 to 130 queue only 121 to 130.
                    if (op_frame > frame)
                    {
                        LuaTable opDecode = (LuaTable) ((LuaTable) each16)["opDecode"];
                        int frameAction = Convert.ToInt32(opDecode["frameAction"]);
                        if (DebugUtils.IS_DEBUG)
                        {
                            PrintUtils.LogColor(string.Format("快进历史帧[{0}]操作:{1}", op_frame, frameAction));
                        }
                        BattleBaseFrameAction action = GetOpFields(frameAction, opDecode);
                        battleFrameActionCtrl.AddServerFrameAction(op_frame, action);
                        if (DebugUtils.IS_DEBUG)
                        {
                            debugList.Add(action);
                        }
                    }
                }

                MemoryCollector.Instance.CollectorOp(op_frame, debugList);
            }

            // After the replay is queued, the local frame jumps to the server's frame.
            frame = nowFrame;
            Facade.GetFacade<BattleFacade>().NotifyEvent("ResetOpView");
        }

        public void Recv16507(LuaTable data)
        {
            // Acknowledgement of one sent operation. It is ignored outside a running battle or for
            // a foreign uuid. Flag 0 is only shown in debug builds and leaves the operation
            // pending.
            string uuid = (string)data["uuid"];
            if (!battleProxy.IsBattleing() || !battleProxy.CheckUuid(uuid))
            {
                return;
            }
            if (Convert.ToInt32(data["flag"]) == 0)
            {
                if (DebugUtils.IS_DEBUG)
                {
                    string msg = (string)data["msg"];
                    PrintUtils.LogErrorFormat("16507返回错误 {0}", msg);
                    NoticeManager.Instance.ShowServerNotice(data);
                }

                return;
            }

            string idShort = (string)data["id_short"];
            int opIndex = Convert.ToInt32(data["op_index"]);
            // Removes the acknowledged operation, so CheckReSendOp stops resending it.
            UnlockOp(idShort, opIndex);
        }

        public void Recv16508(LuaTable data, LuaTable opList)
        {
            // Simulated battles take frames from local data, not from this broadcast.
            if (BattleDefine.isSimulateBattle)
            {
                return;
            }

            int frame = Convert.ToInt32(data["frame"]);
            // Frames must arrive strictly in order. For example, local frame 57 accepts only 58. A
            // gap triggers a reconnect, so Recv16515 can backfill, except during the guide, where
            // the frame is simply dropped.
            if (this.frame + 1 != frame)
            {
                if (playerGuideCtrl.IsInGuiding())
                {
                    PrintUtils.LogColorFormat("新手引导跳帧了[本地帧:{0}]", this.frame);
                    return;
                }

                PrintUtils.LogColorFormat("16508跳帧了[本地帧:{0}][服务器帧:{1}]", this.frame, frame);
                Reconnect();
                return;
            }

            this.frame = frame;
            List<BattleBaseFrameAction> debugList = null;
            if (DebugUtils.IS_DEBUG)
            {
                debugList = new List<BattleBaseFrameAction>();
            }

            // Every operation in the frame is rebuilt and queued under this frame number.
            LuaArrayTable ops = opList.ToArrayTable();
            foreach (LuaTable op in ops)
            {
                int frameAction = Convert.ToInt32(op["frameAction"]);
                BattleBaseFrameAction action = GetOpFields(frameAction, op);
                battleFrameActionCtrl.AddServerFrameAction(frame, action);

                if (DebugUtils.IS_DEBUG)
                {
                    debugList.Add(action);
                }
            }

            MemoryCollector.Instance.CollectorOp(frame, debugList);

            if (DebugUtils.IS_DEBUG && debugList.Count > 0)
            {
                PrintUtils.LogTable("广播帧操作 Recv_16508", debugList);
            }
        }

        public void Recv16499(LuaTable data)
        {
            // Flag 1 schedules the template battle start through a single timer, replacing any
            // pending one. The callback sets frame 1, switches to simulation and starts the
            // template update before the battle itself.
            int flag = Convert.ToInt32(data["flag"]);
            string msg = (string)data["msg"];
            if (flag == 1)
            {
                if (templateBattleEnterTimer != null)
                {
                    TimerManager.Instance.RemoveTimer(templateBattleEnterTimer);
                    templateBattleEnterTimer = null;
                }

                templateBattleEnterTimer = TimerManager.Instance.AddTimer(1, 3f, (obj) =>
                 {
                     templateBattleEnterTimer = null;
                     frame = 1;
                     BattleDefine.isSimulateBattle = true;
                     this.battleTemplateCtrl.BeginUpdateTemplate();
                     BeginTemlateBattle();
                 }, 0);
            }
        }

        public void BeginTemlateBattle()
        {
            // Shared start path for template battles, mirroring Recv16511's notifications and
            // local-frame fast forward, without the network guards.
            PrintUtils.LogColor("开始模板战斗 C#");

            if (checkCooperateEnterTimer != null)
            {
                TimerManager.Instance.RemoveTimer(checkCooperateEnterTimer);
                checkCooperateEnterTimer = null;
            }
            try
            {
                NotifyEvent("PvpBattleClick");
                NotifyEvent("PVPBeginBattle");
                NotifyEvent("UpdateLoadingProgress", 0.3f, T.TI18N("正在加载战斗中......"));
            }
            catch (Exception e)
            {
                PrintUtils.LogError(e.ToString());
                Debug.LogException(e);
            }

            if (BattleFrameOpUtils.IsUseLocalFrame())
            {
                frame = BattleFrameOpUtils.ReadAllLocalFrame();
                isFastForward = frame > 0;
                NotifyEvent("ChangeLoadingViewActive", isFastForward);
            }
        }

        private BattleBaseFrameAction GetOpFields(int frameAction, LuaTable opData)
        {
            // Creates the action class registered for the frame action id, then fills each field
            // listed for that action from the Lua table by its declared binary type. An
            // unregistered id fails the assertion, and other binary types are left unset.
            List<FrameActionElement> keys = BattleFrameActionData.Field[(BattleDefine.FrameAction) frameAction];
            Type type;
            AssertExUtils.IsTrue(BattleDefine.FrameActionClass.TryGetValue((BattleDefine.FrameAction) frameAction, out type), "无法根据[{0}]找到对应的BattleBaseFrameAction", frameAction);
            BattleBaseFrameAction action = (BattleBaseFrameAction) ClassUtils.CreateInstance(type);
            foreach (FrameActionElement attrMsg in keys)
            {
                BattleDefine.BinaryType valueType = attrMsg.type;

                switch (valueType)
                {
                    case BattleDefine.BinaryType.Boolean:
                        bool boolValue = Convert.ToBoolean(opData[attrMsg.name]);
                        action.SetValue(type, attrMsg.name, boolValue);
                        break;

                    case BattleDefine.BinaryType.Integer:
                        int intValue = Convert.ToInt32(opData[attrMsg.name]);
                        action.SetValue(type, attrMsg.name, intValue);
                        break;

                    case BattleDefine.BinaryType.Float:
                        float floval = Convert.ToSingle(opData[attrMsg.name]);
                        action.SetValue(type, attrMsg.name, floval);
                        break;

                    case BattleDefine.BinaryType.String:
                        action.SetValue(type, attrMsg.name, opData[attrMsg.name].ToString());
                        break;
                }
            }

            return action;
        }

        public void RegisterOverReconnect()
        {
            // Each of these three methods looks up the Lua instance fresh and calls the Lua method
            // of the same name on it.
            LuaFunction getProxyFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            LuaTable battlePvpProxyTable = (LuaTable) ctx.LuaState["BattlePvpProxy"];
            LuaTable table = getProxyFunc.Invoke<LuaTable, LuaTable>(battlePvpProxyTable);
            battlePvpProxyTable.GetLuaFunction("RegisterOverReconnect").Call(table);
        }
        
        public void UnRegisterOverReconnect()
        {
            LuaFunction getProxyFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            LuaTable battlePvpProxyTable = (LuaTable) ctx.LuaState["BattlePvpProxy"];
            LuaTable table = getProxyFunc.Invoke<LuaTable, LuaTable>(battlePvpProxyTable);
            battlePvpProxyTable.GetLuaFunction("UnRegisterOverReconnect").Call(table);
        }
        
        public void ResetDataLua()
        {
            LuaFunction getProxyFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            LuaTable battlePvpProxyTable = (LuaTable) ctx.LuaState["BattlePvpProxy"];
            LuaTable table = getProxyFunc.Invoke<LuaTable, LuaTable>(battlePvpProxyTable);
            battlePvpProxyTable.GetLuaFunction("ResetData").Call(table);
        }

        public void CheckCooperateEnter(int battleEnterMaxTime)
        {
            // Converts the limit from milliseconds to the timer's unit with × 0.001, so 15000
            // becomes 15. If the battle is not running when the timer fires, it raises a fatal
            // timeout error. Recv16511 and BeginTemlateBattle cancel it once the battle starts.
            if (checkCooperateEnterTimer != null)
            {
                TimerManager.Instance.RemoveTimer(checkCooperateEnterTimer);
                checkCooperateEnterTimer = null;
            }

            checkCooperateEnterTimer = TimerManager.Instance.AddTimer(1, (battleEnterMaxTime * 0.001f),
                (obj) =>
                {
                    if (!battleProxy.IsBattleing())
                    {
                        PrintUtils.LogError("合作模式进入战斗超时，防卡死直接回到主界面，弹出提示弹窗");
                        Facade.GetCtrl<BattleErrorCtrl>().BattleFatalError("对方进入战斗超时", BattleDefine.ErrorReson.Timeout);
                    }
                }, 0);
        }

        public int GetRampartReduceDamageValue()
        {
            int result = 0;
            // Takes the first attribute 4022 in the self list, passes it through the attribute
            // change controller, and in cooperative battles keeps the larger of that and the
            // partner's value. It returns 0 when neither side has the attribute.
            foreach (var value in this.dicGroupIndexEchoAttrList[this.groupIndex])
            {
                var attr = 4022;
                if (value.name == attr)
                {
                    var value2 = this.battleAttrChangeCtrl.GetAttrValue(attr, value.val);
                    result = math.max(result, value2);
                    break;
                }
            }

            if (battleProxy.IsCooperate())
            {
                foreach (var value in this.dicGroupIndexEchoAttrList[pkGroupIndex])
                {
                    var attr = 4022;
                    if (value.name == attr)
                    {
                        var value2 = this.battleAttrChangeCtrl.GetAttrValue(attr, value.val);
                        result = math.max(result, value2);
                        break;
                    }
                }
            }

            return result;
        }
        public void CopChangeRampartLife(long value)
        {
            // Cooperative rampart life change applied to both sides. The own side takes the change
            // normally. The other side skips its shield only when the own shield was at most zero
            // beforehand and changed during the call.
            if (groupIndex == BattleDefine.GroupIndex.player_1)
            {
                var oldSelfShield = GetSelfShield();
                ChangeSelfLife(value);
                var newSelfShield = GetSelfShield();
                ChangeEnemyLife(value, oldSelfShield <= 0 && oldSelfShield != newSelfShield);
            }
            else if(groupIndex == BattleDefine.GroupIndex.player_2)
            {
                var oldEnemyShield = GetEnemyShield();
                ChangeEnemyLife(value);
                var newEnemyShield = GetEnemyShield();
                ChangeSelfLife(value, oldEnemyShield <= 0 && oldEnemyShield != newEnemyShield);
            }
        }

        public void SetRampartCenterEntity(int groupIndex, BattleStrategyEntity entity)
        {
            rampartCenterEntity[groupIndex] = entity;
        }

        /// <summary>
        /// Returns null for a group without a rampart centre entity.
        /// </summary>
        public BattleStrategyEntity GetRampartCenterEntity(int groupIndex)
        {
            BattleStrategyEntity door;
            if (!rampartCenterEntity.TryGetValue(groupIndex, out door))
            {
                return null;
            }
            return door;
        }

        public void AddCreatingSummonNum(int groupIndex, int baseId)
        {
            // Counts one more unit of this base id being created for the group, and enables the
            // decrement and reset paths.
            if (dicCreatingBaseIdUnitNum[groupIndex].ContainsKey(baseId))
            {
                dicCreatingBaseIdUnitNum[groupIndex][baseId] = dicCreatingBaseIdUnitNum[groupIndex][baseId] + 1;
            }
            else
            {
                dicCreatingBaseIdUnitNum[groupIndex][baseId] = 1;
            }

            this.isCalCreatingBaseIdUnitNum = true;
        }

        public void ReduceCreatingSummonNum(int groupIndex, int baseId)
        {
            // Ignored before any Add in this battle and for base ids never added.
            if (this.isCalCreatingBaseIdUnitNum && dicCreatingBaseIdUnitNum[groupIndex].ContainsKey(baseId))
            {
                dicCreatingBaseIdUnitNum[groupIndex][baseId] = dicCreatingBaseIdUnitNum[groupIndex][baseId] - 1;
            }
            
        }

        public int GetCreatingSummonNum(int groupIndex, int baseId)
        {
            // A base id never added reads as 0.
            int count;
            if (!dicCreatingBaseIdUnitNum[groupIndex].TryGetValue(baseId, out count))
            {
                count = 0;
            }
            return count;

        }
        
        public int GetRoleMountId(int groupIndex)
        {
            // Returns the first mount entry with uses left, or 0 when none remain.
            int id = 0;
            foreach (GroupIndexMountSkillInfo countInfo in this.dicGroupIndexMountSkillDatas[groupIndex])
            {
                if (countInfo.num > 0)
                {
                    id = countInfo.id;
                    break;
                }
            }
            return id;
        }

        //战报回放开始
        public void BeginReplayBattle(LuaTable opsData)
        {
            // Starts a report replay as a simulated battle from frame 1. Every operation under
            // each key of the table is queued as a local frame action for that frame number.
            frame = 1;
            BattleDefine.isReplayBattle = true;
            NotifyEvent("PvpBattleClick");
            NotifyEvent("PVPBeginBattle");
            BattleDefine.isSimulateBattle = true;
            foreach (DictionaryEntry itor in opsData.ToDictTable())
            {
                int round = Convert.ToInt32(itor.Key);
                LuaArrayTable reports = ((LuaTable) itor.Value).ToArrayTable();

                foreach (object report in reports)
                {
                    LuaTable each = (LuaTable) report;
                    int frameAction = Convert.ToInt32(each["frameAction"]);
                    BattleBaseFrameAction action = GetOpFields(frameAction, each);
                    battleFrameActionCtrl.AddLocalFrameAction(round, action, false);
                }
            }
        }

        public void AddOldTreasureSkill()
        {
            // Each call adds one use. A won tower SendOver reports the total under key 71002.
            useOldTreasureBearSkillTimes++;
        }
    }
}
