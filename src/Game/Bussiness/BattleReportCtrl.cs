/*
 * Collects statistics about one battle and turns them into report strings for PVP, cooperative and
 * single-player modes, plus a separate robot report for ranked arena matches. Battle logic calls
 * the Add* and Report* methods, which fill counters and dictionaries that are mostly keyed by
 * group index 1 or 2. The Build* methods later read those together with live state from the cached
 * proxies and controllers. They assemble either LuaTables serialized by ReportToJson or hand-built
 * text. OnLuaReload (run from OnInitialize) must resolve the dependencies first, ResetData clears
 * a battle's accumulators, and InitData decides whether the arena path, driven by Update ticks and
 * action hooks, sends snapshots over HTTP.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Game.Logic;
using Game.BussinessData;
using static Game.BussinessData.SkinData;
using Unity.Mathematics;

namespace Game.Bussiness
{
    using static Game.BussinessData.DT;
    /// <summary>
    /// Controller registered with the Facade that owns all per-battle report state for both sides;
    /// most dictionaries below are prefilled with keys 1 and 2, and callers index them directly by
    /// groupIndex, so any other group index throws KeyNotFoundException.
    /// </summary>
    public class BattleReportCtrl : Controller
    {
        /// <summary>
        /// 网络请求地址
        /// </summary>
        private string arenaReportUrl;
        /// <summary>
        /// Shared game context whose LuaState creates every LuaTable built in this class, so report
        /// tables live in the Lua state rather than in managed collections.
        /// </summary>
        GameContext ctx = GameContext.GetInstance();
        /// <summary>
        /// Snapshot of the own rampart at battle start, keyed 1 to 5: life, max life, shield, echo
        /// special attribute 1034 and rampart damage reduction; filled by ReportInitRampartData and
        /// emitted as 初始城墙属性.
        /// </summary>
        Dictionary<int, long> initRampartData = new Dictionary<int, long>();
        /// <summary>
        /// Same five-key layout as initRampartData but refreshed by ReportRampartData right before
        /// each report emits 当前城墙属性, so it reflects the rampart at report time.
        /// </summary>
        Dictionary<int, long> rampartData = new Dictionary<int, long>();
        /// <summary>
        /// Running total grown by AddOpenGridCount and zeroed by ResetData.
        /// </summary>
        int totalOpenGridCount = 0; // 开启格子总数
        /// <summary>
        /// Largest grid index passed to UpdateRemainGridIndex in this battle; starts at 0 so the
        /// first positive index replaces it.
        /// </summary>
        int gridIndex = 0; // 开到的格子序号
        /// <summary>
        /// Threshold for Update's timer; the comparison is strictly greater-than, so a counter of
        /// exactly 2000 does not yet fire a snapshot.
        /// </summary>
        int arnaReportFrameLength = 2000; // 每隔2秒上报竞技场战报数据
        /// <summary>
        /// Smallest remaining grid index seen; 999 acts as a sentinel larger than any real index,
        /// so the first UpdateRemainGridIndex call always replaces it, e.g. a call with 7 sets it
        /// to 7.
        /// </summary>
        int remainGridIndex = 999; // 保留的格子序号
        /// <summary>
        /// Counted by AddMergeCount for every merge whatever its target step; reported as 合成英雄次数 by
        /// the PVP, cooperative and single builders.
        /// </summary>
        public int totalMergeCount = 0; // 合成总数
        /// <summary>
        /// Only merges whose nextStep is exactly 4 add to this, and only ReportCooperateExtraData
        /// emits it.
        /// </summary>
        int totalFourMergeCount = 0; // 合成4级英雄总数

        /// <summary>
        /// 键：groupIndex，值：键值对（键：英雄基础Id，值：购买次数）
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> dicGroupIndexHeroIdBuyNum = new Dictionary<int, Dictionary<int, int>>()
        {
            [1] = new Dictionary<int, int>(),
            [2] = new Dictionary<int, int>()
        };
        // 购买英雄总数
        public int totalHeroBuyCount = 0;
        // 购买BD总数
        public int rogueBuyCount = 0; 
        // PVP回合挑战胜利总数
        int pvpWinRoundCount = 0;
        // 刷新商店消耗
        public Dictionary<int, int> spUseData = new Dictionary<int, int>()
        {
            [1] = 0,
            [2] = 0
        };
        // 领取宝箱次数
        Dictionary<int, List<int>> lotteryDatas = new Dictionary<int, List<int>>()
        {
            [1] = new List<int>(),
            [2] = new List<int>()
        };
        // 发猪的个数
        public Dictionary<int, int> dicGroupIndexPvpPigNum = new Dictionary<int, int>()
        {
            [1] = 0,
            [2] = 0
        };

        /// <summary>
        /// 键值对：键：英雄基础Id，值：技能释放次数键值对：
        ///     键：技能Id，值：该技能释放次数
        /// </summary>
        public Dictionary<int, Dictionary<int, Dictionary<int, int>>> dicGroupIndexHeroBaseIdUseSkillIdNum = new Dictionary<int, Dictionary<int, Dictionary<int, int>>>()
        {
            [1] = new Dictionary<int, Dictionary<int, int>>(),
            [2] = new Dictionary<int, Dictionary<int, int>>()
        };
        /// <summary>
        /// Range of attribute HP per summon base id across the whole battle (not per wave); only
        /// the attribute min and max are set for summons.
        /// </summary>
        private Dictionary<int, BattleReportUnitHpData> dicHeroSummonUnitHpData = new Dictionary<int, BattleReportUnitHpData>();
        /// <summary>
        /// Per wave (gate id) and monster base id, the min and max of both attribute HP and
        /// function HP; BuildSingleBaseReportData collapses entries whose four values match into a
        /// single number.
        /// </summary>
        private Dictionary<int, Dictionary<int, BattleReportUnitHpData>> dicGateMonsterHpData = new Dictionary<int, Dictionary<int, BattleReportUnitHpData>>();

        /// <summary>
        /// 键值对：键：groupIndex， 值：键值对
        ///  键值对：键：英雄基础Id，值：属性键值对：
        ///     键值对：键：属性名，值：属性值
        /// </summary>
        private Dictionary<int, Dictionary<int, Dictionary<string, int>>> dicGroupIndexInitHeroAttr = new Dictionary<int, Dictionary<int, Dictionary<string, int>>>()
        {
            [1] = new Dictionary<int, Dictionary<string, int>>(),
            [2] = new Dictionary<int, Dictionary<string, int>>()
        };

        /// <summary>
        /// 键值对：键：英雄实体Id，值：该英雄技能释放次数键值对：
        ///     键值：技能Id，值：该技能释放次数
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> dicHeroEntityIdUseSkillIdNum = new Dictionary<int, Dictionary<int, int>>();

        /// <summary>
        /// 数组嵌套：[罗格选择时，三张罗格的Id数据] = [罗格选择时，是否自动分配英雄，罗格选择结果]
        /// </summary>
        private List<List<int>> aryRogueSelectData = new List<List<int>>();

        // 技能机关变化数据
        private Dictionary<int, Dictionary<int, LuaTable>> dicGroupIndexAryDefenseData = new Dictionary<int, Dictionary<int, LuaTable>>()
        {
            [1] = new Dictionary<int, LuaTable>(),
            [2] = new Dictionary<int, LuaTable>()
        };
        // 技能坐骑变化数据
        private Dictionary<int, Dictionary<int, LuaTable>> dicGroupIndexAryMountData = new Dictionary<int, Dictionary<int, LuaTable>>()
        {
            [1] = new Dictionary<int, LuaTable>(),
            [2] = new Dictionary<int, LuaTable>()
        };
        /// <summary>
        /// These proxy and controller references stay null until OnLuaReload runs; every report
        /// method dereferences them without checks.
        /// </summary>
        private BattleProxy battleProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattleResultProxy battleResultProxy;
        private BattleEntityProxy battleEntityProxy;
        BattleEnterCtrl battleEnterCtrl; //战斗开始
        BattleLockStepCtrl battleLockStepCtrl; //战斗帧控制
        private BattleRogueCtrl battleRogueCtrl;
        BattleLiveHeroDataCtrl battleLiveHeroDataCtrl;
        private BattlePvpCtrl battlePvpCtrl;
        private BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;
        private BattleChessProxy battleChessProxy;
        private BattleLevelProxy battleLevelProxy;
        private BattleAiCtrl battleAiCtrl;//AI
        private BattleConfigProxy battleConfigProxy;
        // 战报机器人的操作类型以及数据
        private List<MergeHeroReportData> canMergeHeroList = new List<MergeHeroReportData>();
        /// <summary>
        /// Reset to null by ClearArenaReportData.
        /// </summary>
        private Dictionary<int, double> careerDmgIncreaseList = new Dictionary<int, double>(); // 职业伤害加成  键：职业枚举值，值：伤害加成系数
        /// <summary>
        /// Per-group cache of merge options built by GetMergeHeroReportList; rebuilt only when the
        /// live hero step list is marked dirty, and dropped to null by ClearArenaReportData.
        /// </summary>
        private Dictionary<int, List<MergeHeroReportData>> aryCanMergeHeroList; // 键：groupIndex，值：备选合成英雄列表
        /// <summary>
        /// Master switch for the arena robot path: Update, BuildReportRobotData,
        /// ReportArenaMergeAction and AreanPvpEndResultReport all return early while it is false;
        /// InitArenaReportData sets it from GetIsNeedReportArenaData.
        /// </summary>
        private bool isNeedReportArenaData = false; // 是否需要上传数据
        /// <summary>
        /// Indexed with gridIndex - 1 in BuildReportRobotData, so grid keys from the level proxy
        /// must be in 1..6; grid 3 maps to the third key, for example.
        /// </summary>
        string[] reportArenaMonsterKey = { "grid_1_monsters", "grid_2_monsters", "grid_3_monsters", "grid_4_monsters", "grid_5_monsters", "grid_6_monsters" }; // 每个位置刷怪数
        /// <summary>
        /// The same report object is reused and mutated for every send; its actArgs table persists
        /// between sends, so per-defense activation counters accumulate until ClearArenaReportData
        /// replaces the object.
        /// </summary>
        BattleReportRobotData reportData = null; // 定时上报机器人的数据
        /// <summary>
        /// Milliseconds accumulated by Update since the last snapshot; BuildReportRobotData resets
        /// it after any non-none action, so a periodic snapshot waits a full interval after each
        /// player action.
        /// </summary>
        int curArnaReportFrameLength = 0; // 计时器
        /// <summary>
        /// These four values are read from battleAiCtrl.runDataList on the first robot report while
        /// myPower is 0, then reused for the rest of the battle.
        /// </summary>
        private int myPower; // 我方战力
        private int targetPower; // 对方战力
        private int myDuanWei; // 我方段位
        private int targetDuanWei; // 对方段位
        /// <summary>
        /// Captured once, on the first robot report while it is still 0, and added to the maximum
        /// opened grid count to give max_grid.
        /// </summary>
        private int beginGridCount; // 开始战斗时格子数量
        /// <summary>
        /// GetIsNeedReportArenaData accepts arena ranks from 1 up to and including this value.
        /// </summary>
        private int reportAreanDataRank = 30; // 大于竞技场30排名战报不上传
        /// <summary>
        /// -1 means not yet sampled; the first robot report stores 0 or 1 from
        /// battleAiCtrl.isGMOpenOldAI and keeps it for the battle.
        /// </summary>
        private int useNewAiModel = -1; // 是否使用新ai模式
        /// <summary>
        /// Reused table whose fields are set back to null at the start of each robot report and
        /// refilled only for merge reports.
        /// </summary>
        private LuaTable synthesisDecisionData = null; // 英雄合成数据
        /// <summary>
        /// Filled with board space and upcoming waves on merge reports and then attached to
        /// synthesisDecisionData.
        /// </summary>
        private LuaTable dicSituationAnalysis = null; // 英雄合成数据
        /// <summary>
        /// Start point for decision_time_ms in merge reports; while it is 0 the decision time is
        /// reported as 0.
        /// </summary>
        private long lastMergeHeroTime = 0; // 上一次合成的时间
        /// <summary>
        /// Sent as win_loss_tags in every robot report; stays none until AreanPvpEndResultReport
        /// records the outcome.
        /// </summary>
        BattleDefine.BattleResult arenaResult = BattleDefine.BattleResult.none; // 竞技场PVP战斗结果
        /// <summary>
        /// Null disables AddSelectedRogueData; InitArenaReportData creates the table only when
        /// arena reporting is on.
        /// </summary>
        private LuaTable arySelectedBdList = null; // BD选择词条列表
        /// <summary>
        /// Millisecond timestamp taken in InitArenaReportData; lasting_time is each report's
        /// timestamp minus this, or 0 while it is 0.
        /// </summary>
        private long beginReportTime = 0L; // 每次战斗开始的上报时间

        /// <summary>
        /// Lazily filled by GetHeroDmgIncrease per group: a Lua table from career 1..7 to the
        /// summed damage bonus; replaced by InitData and ClearArenaReportData so each battle
        /// recomputes it.
        /// </summary>
        private Dictionary<int, LuaTable> dicCareerDmgIncreaseList = null; // 键值对：键：groupIndex，值：属性id键值对（键：职业枚举值，值：伤害加成系数）

        // 职业所对应伤害加成表
        private Dictionary<int, KvData.AttrNameToId> CareerDmgIncreaseDic = new Dictionary<int, KvData.AttrNameToId>()
        {
            [1] = KvData.AttrNameToId.archer_dmg_increase,
            [2] = KvData.AttrNameToId.mage_dmg_increase,
            [3] = KvData.AttrNameToId.controller_dmg_increase,
            [4] = KvData.AttrNameToId.warrior_dmg_increase,
            [5] = KvData.AttrNameToId.support_dmg_increase,
            [6] = KvData.AttrNameToId.summon_dmg_increase,
            [7] = KvData.AttrNameToId.warlock_dmg_increase
        };
        
        /// <summary>
        /// Dependencies are not resolved here; OnInitialize does that through OnLuaReload.
        /// </summary>
        public BattleReportCtrl(Facade facade) : base(facade)
        {

        }

        /// <summary>
        /// 热更调用一次
        /// </summary>
        public override void OnLuaReload()
        {
            // The four proxies above are fetched again on every reload, while the remaining
            // references are fetched only while still null, so a reload keeps the controller and
            // proxy instances already cached.
            this.battleProxy = Facade.GetProxy<BattleProxy>();
            this.battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            this.battleResultProxy = Facade.GetProxy<BattleResultProxy>();
            this.battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            if (this.battleEnterCtrl == null)
            {
                this.battleEnterCtrl = Facade.GetCtrl<BattleEnterCtrl>();
            }
            if (this.battleRogueCtrl == null)
            {
                this.battleRogueCtrl = Facade.GetCtrl<BattleRogueCtrl>();
            }
            if (this.battleLockStepCtrl == null)
            {
                this.battleLockStepCtrl = Facade.GetCtrl<BattleLockStepCtrl>();
            }
            if (this.battleLiveHeroDataCtrl == null)
            {
                this.battleLiveHeroDataCtrl = Facade.GetCtrl<BattleLiveHeroDataCtrl>();
            }
            if (this.battlePvpCtrl == null)
            {
                this.battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
            }
            if (this.battleHeroEchoAttributeCtrl == null)
            {
                this.battleHeroEchoAttributeCtrl = Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            }
            if (this.battleChessProxy == null)
            {
                this.battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            }
            if (this.battleLevelProxy == null)
            {
                this.battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            }
            if (this.battleAiCtrl == null)
            {
                this.battleAiCtrl = Facade.GetCtrl<BattleAiCtrl>();
            }
            if (this.battleConfigProxy == null)
            {
                this.battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            }
        }

        /// <summary>
        /// Clears all per-battle accumulators. Dictionaries prefilled with keys 1 and 2 are
        /// replaced with new instances instead of cleared, so any code still holding an old public
        /// instance such as spUseData keeps the previous battle's values; the prefilled keys must
        /// be restored because the Add methods index them directly.
        /// </summary>
        public override void ResetData()
        {
            this.totalOpenGridCount = 0;
            this.gridIndex = 0;
            // Back to the 999 sentinel so the next battle's first UpdateRemainGridIndex call takes
            // effect.
            this.remainGridIndex = 999;
            this.totalMergeCount = 0;
            this.totalHeroBuyCount = 0;
            this.totalFourMergeCount = 0;
            this.rogueBuyCount = 0;
            this.pvpWinRoundCount = 0;

            initRampartData.Clear();
            rampartData.Clear();
            this.dicGroupIndexHeroIdBuyNum = new Dictionary<int, Dictionary<int, int>>()
            {
                [1] = new Dictionary<int, int>(),
                [2] = new Dictionary<int, int>()
            };
            this.spUseData = new Dictionary<int, int>()
            {
                [1] = 0,
                [2] = 0
            };
            this.lotteryDatas = new Dictionary<int, List<int>>()
            {
                [1] = new List<int>(),
                [2] = new List<int>()
            };
            this.dicGroupIndexPvpPigNum = new Dictionary<int, int>()
            {
                [1] = 0,
                [2] = 0
            };
            this.dicGroupIndexHeroBaseIdUseSkillIdNum = new Dictionary<int, Dictionary<int, Dictionary<int, int>>>()
            {
                [1] = new Dictionary<int, Dictionary<int, int>>(),
                [2] = new Dictionary<int, Dictionary<int, int>>()
            };
            this.dicHeroSummonUnitHpData.Clear();
            this.dicGateMonsterHpData.Clear();
            this.dicGroupIndexInitHeroAttr = new Dictionary<int, Dictionary<int, Dictionary<string, int>>>()
            {
                [1] = new Dictionary<int, Dictionary<string, int>>(),
                [2] = new Dictionary<int, Dictionary<string, int>>()
            };
            this.dicHeroEntityIdUseSkillIdNum.Clear();
            this.aryRogueSelectData.Clear();
            this.dicGroupIndexAryDefenseData = new Dictionary<int, Dictionary<int, LuaTable>>()
            {
                [1] = new Dictionary<int, LuaTable>(),
                [2] = new Dictionary<int, LuaTable>()
            };
            this.dicGroupIndexAryMountData = new Dictionary<int, Dictionary<int, LuaTable>>()
            {
                [1] = new Dictionary<int, LuaTable>(),
                [2] = new Dictionary<int, LuaTable>()
            };
            // Also switches arena reporting off; it stays off until InitData evaluates it again.
            this.ClearArenaReportData();
        }

        /// <summary>
        /// Meant to follow ResetData at battle start: InitArenaReportData decides whether robot
        /// reporting runs, then the career damage cache is replaced so equipment data is recomputed
        /// for this battle.
        /// </summary>
        public void InitData()
        {
            InitArenaReportData();
            this.dicCareerDmgIncreaseList = new Dictionary<int, LuaTable>();
        }

        public override void OnInitialize()
        {
            // Routes startup through the same lookup as a hot reload, so both paths resolve
            // dependencies identically.
            OnLuaReload();
        }

        /// <summary>
        /// 统计开启格子总个数
        /// </summary>
        /// <param name="count"></param>
        public void AddOpenGridCount(int count)
        {
            // No bounds check: a negative count lowers the total.
            this.totalOpenGridCount += count;
        }


        /// <summary>
        /// 更新保存最小保留格子序号
        /// </summary>
        /// <param name="remainGridIndex"></param>
        public void UpdateRemainGridIndex(int gridIndex, int remainGridIndex)
        {
            // Keeps the smallest remaining index and the largest grid index independently; e.g.
            // calls (3,5), (2,7) and (6,4) leave gridIndex 6 and remainGridIndex 4.
            if (remainGridIndex < this.remainGridIndex)
            {
                this.remainGridIndex = remainGridIndex;
            }
            if (gridIndex > this.gridIndex)
            {
                this.gridIndex = gridIndex;
            }
        }

        public void AddMergeCount(int nextStep = 0)
        {
            // The total counts every merge; nextStep 0 means no step information and only the
            // total changes. AddMergeCount(4) raises both counters by 1, AddMergeCount(2) only the
            // total.
            this.totalMergeCount++;
            if (nextStep != 0)
            {
                if (4 == nextStep)
                {
                    // 统计合成四阶英雄的次数
                    totalFourMergeCount++;
                }
            }
        }

        public void AddRogueBuyCount()
        {
            // Reported as 强化购买次数 by every builder.
            this.rogueBuyCount++;
        }
        

        public void ReportSelectRogue(List<int> aryRogueIds, int selectRogueId, bool isAssignHero)
        {
            // Builds one row: all candidate ids in order, then 1 or 0 for automatic hero
            // assignment, then the chosen id. Candidates [101,102,103], choice 102, auto true give
            // [101,102,103,1,102]. The ids are copied element by element into a new list before
            // storing.
            List<int> roguePointData = new List<int>(){};
            foreach (int item in aryRogueIds)
            {
                roguePointData.Add(item);
            }
            roguePointData.Add(isAssignHero ? 1 : 0);
            roguePointData.Add(selectRogueId);
            aryRogueSelectData.Add(roguePointData);
        }

        public void AddPvpWinRoundCount()
        {
            this.pvpWinRoundCount++;
        }

        /// <summary>
        /// Only purchases by the own side raise totalHeroBuyCount, while per-base-id counts are
        /// kept for both groups; groupIndex must be 1 or 2.
        /// </summary>
        public void AddBuyHeroCount(int groupIndex, int baseId)
        {
            if (battlePvpProxy.IsMe(groupIndex))
            {
                totalHeroBuyCount++;
            }

            Dictionary<int, int> dicBaseIdBuyNum = this.dicGroupIndexHeroIdBuyNum[groupIndex];
            // The first purchase of a base id stores 1 and returns; later ones increment the
            // stored count.
            if (!dicBaseIdBuyNum.ContainsKey(baseId))
            {
                dicBaseIdBuyNum[baseId] = 1;
                return;
            }
            dicBaseIdBuyNum[baseId] = dicBaseIdBuyNum[baseId] + 1;
        }

        public void AddSpUseData(int placeValue = 0, int rogueValue = 0)
        {
            // Slot 1 accumulates placement spending and slot 2 rogue spending; zero arguments are
            // skipped. Reports emit both slots followed by the current silver from GetExistSp.
            if (placeValue != 0)
            {
                spUseData[1] = spUseData[1] + placeValue;
            }
            if (rogueValue != 0)
            {
                spUseData[2] = spUseData[2] + rogueValue;
            }
        }

        public void AddLotteryData(BattleReportLotteryData data)
        {
            // data.type selects the list (1 is emitted as 精英, 2 as BOSS); any other type throws
            // KeyNotFoundException. Ids are appended in order and duplicates are kept.
            lotteryDatas[data.type].Add(data.id);
        }

        public void AddHeroSkillUseNum(int groupIndex, int baseId, int entityId, int skillId)
        {
            // Two counters per cast: per side by hero base id, which merges every entity sharing
            // that base id, and per entity id regardless of side, which GetEntityAttrData reads
            // for each unit's skill rows.
            Dictionary<int, int> dicSkillIdUseNum;
            if (!this.dicGroupIndexHeroBaseIdUseSkillIdNum[groupIndex].TryGetValue(baseId, out dicSkillIdUseNum))
            {
                dicSkillIdUseNum = new Dictionary<int, int>();
                this.dicGroupIndexHeroBaseIdUseSkillIdNum[groupIndex][baseId] = dicSkillIdUseNum;
            }
            if (dicSkillIdUseNum.ContainsKey(skillId))
            {
                dicSkillIdUseNum[skillId] = dicSkillIdUseNum[skillId] + 1;
            }
            else
            {
                dicSkillIdUseNum[skillId] = 1;
            }

            // Entity counters are keyed only by entity id, so they rely on entity ids being unique
            // within the battle.
            Dictionary<int, int> dicHeroSkillIdUseNum;
            if (!dicHeroEntityIdUseSkillIdNum.TryGetValue(entityId, out dicHeroSkillIdUseNum))
            {
                dicHeroSkillIdUseNum = new Dictionary<int, int>();
                dicHeroEntityIdUseSkillIdNum[entityId] = dicHeroSkillIdUseNum;
            }
            if (dicHeroSkillIdUseNum.ContainsKey(skillId))
            {
                dicHeroSkillIdUseNum[skillId] = dicHeroSkillIdUseNum[skillId] + 1;
            }
            else
            {
                dicHeroSkillIdUseNum[skillId] = 1;
            }
        }

        public void ReportUseDefenseSkill(int groupIndex, int defenseId)
        {
            LuaTable dicDefenseSkillActiveData;
            // Returns silently for a defense id the group has no entry for; an existing entry must
            // hold a 主动释放数据 array table.
            if (!this.dicGroupIndexAryDefenseData[groupIndex].TryGetValue(defenseId, out dicDefenseSkillActiveData))
            {
                return;
            }
            // Percentage of own life floored and clamped to at least 1, so a nearly dead rampart
            // reads 1%: life 3 of 1000 gives 0.3, floored to 0, clamped to 1, stored as 0.01. Own
            // life is used whatever groupIndex is.
            float hpRate = Mathf.Max(Mathf.FloorToInt(battlePvpProxy.GetSelfLife() * 100f / battlePvpProxy.GetSelfMaxLife()), 1);
            // 机关技能战报
            LuaTable dicDefenseSkillData = ctx.LuaState.NewTable(0, 0);
            dicDefenseSkillData["波次"] = battlePvpProxy.settleGateId;
            dicDefenseSkillData["血量比"] = hpRate / 100f;
            // Lockstep accumulated time divided by 1000 and floored, giving whole seconds, e.g.
            // 65432 gives 65.
            dicDefenseSkillData["时间"] = Mathf.FloorToInt(this.battleLockStepCtrl.GetAccumulatedTime() / 1000);
            LuaTable aryDefenseSkillActiveData = ((LuaTable)dicDefenseSkillActiveData["主动释放数据"]);
            // Appending at Length + 1 keeps the Lua array contiguous and 1-based, so each
            // activation adds one record in order.
            aryDefenseSkillActiveData[aryDefenseSkillActiveData.Length + 1] = dicDefenseSkillData;
        }

        public void ReportUseMountSkill(int groupIndex, int mountId)
        {
            // Same clamped own-life percentage as for defense skills.
            float hpRate = Mathf.Max(Mathf.FloorToInt(battlePvpProxy.GetSelfLife() * 100f / battlePvpProxy.GetSelfMaxLife()), 1);
            SkinMountInfo mountInfo = DT.SkinData.data_get_mount[mountId];
            
            // 坐骑技能战报
            LuaTable dicDefenseSkillData = ctx.LuaState.NewTable(0, 0);
            dicDefenseSkillData["名字"] = mountInfo.name;
            dicDefenseSkillData["波次"] = battlePvpProxy.settleGateId;
            dicDefenseSkillData["血量比"] = hpRate / 100f;
            dicDefenseSkillData["时间"] = Mathf.FloorToInt(this.battleLockStepCtrl.GetAccumulatedTime() / 1000);
            // Unlike defense skills, which append a record per activation, only the latest
            // activation per mount id is kept; a second use overwrites the first.
            this.dicGroupIndexAryMountData[groupIndex][mountId] = dicDefenseSkillData;
        }

        public void ReportInitHeroAttr(int groupIndex, ScArenaHeroInfo data)
        {
            // Skill preview battles record nothing.
            if (BattleDefine.isHeroSkillPreview)
            {
                return;
            }
            Dictionary<string, int> dicAttrData = new Dictionary<string, int>();
            // Attribute values arrive multiplied by encryptMultNum and are divided back; a
            // non-positive multiplier is treated as 1. E.g. val 12000 with multiplier 4 stores
            // 3000.
            int attrFactor = (data.encryptMultNum > 0) ? data.encryptMultNum : 1;
            for (int num = 0; num < data.attr.Count; ++num)
            {
                ScBaseAttr attr = data.attr[num];
                // Only attribute 19 is kept, under the key 攻击; a second attribute 19 in the same
                // data would make Add throw.
                if (attr.name == 19)
                {
                    dicAttrData.Add("攻击", attr.val / attrFactor);
                }
            }
            // Add throws ArgumentException if the same base id is reported twice for a group
            // before ResetData.
            this.dicGroupIndexInitHeroAttr[groupIndex].Add(data.base_id, dicAttrData);
        }

        public void ReportInitRampartData()
        {
            // On PC the getter results pass through an int cast before being stored as long; on
            // other platforms they are stored as returned.
            initRampartData[1] = BaseUtils.IsPc() ? (int)battlePvpProxy.GetSelfLife() : battlePvpProxy.GetSelfLife();
            initRampartData[2] = BaseUtils.IsPc() ? (int)battlePvpProxy.GetSelfMaxLife() : battlePvpProxy.GetSelfMaxLife();
            initRampartData[3] = BaseUtils.IsPc() ? (int)battlePvpProxy.GetSelfShield() : battlePvpProxy.GetSelfShield();
            initRampartData[4] = battleHeroEchoAttributeCtrl.GetSpecAttr(1034, battlePvpProxy.groupIndex);
            initRampartData[5] = battlePvpProxy.GetRampartReduceDamageValue();
            initRampartData = CloneUtils.Copytab(initRampartData);
        }

        public void ReportRampartData()
        {
            // Refreshes the five rampart values; BuildCooperateBattleData and
            // BuildSingleBaseReportData call it right before emitting 当前城墙属性.
            rampartData[1] = BaseUtils.IsPc() ? (int)battlePvpProxy.GetSelfLife() : battlePvpProxy.GetSelfLife();
            rampartData[2] = BaseUtils.IsPc() ? (int)battlePvpProxy.GetSelfMaxLife() : battlePvpProxy.GetSelfMaxLife();
            rampartData[3] = BaseUtils.IsPc() ? (int)battlePvpProxy.GetSelfShield() : battlePvpProxy.GetSelfShield();
            rampartData[4] = battleHeroEchoAttributeCtrl.GetSpecAttr(1034, battlePvpProxy.groupIndex);
            rampartData[5] = battlePvpProxy.GetRampartReduceDamageValue();
            rampartData = CloneUtils.Copytab(rampartData);
        }

        public void ReportMonsterHpData(int baseId, int gateId, long attrHp, long functionHp, bool isHeroSummon)
        {
            // Summons are tracked across all waves with attribute HP only; other monsters are
            // tracked per wave with both attribute and function HP.
            if (isHeroSummon)
            {
                BattleReportUnitHpData hpData;
                if (dicHeroSummonUnitHpData.TryGetValue(baseId, out hpData))
                {
                    // Widens the stored range in place: reports of 500, 800 and 300 for one base
                    // id leave min 300 and max 800.
                    if (attrHp > hpData.maxAttrHp)
                    {
                        hpData.maxAttrHp = attrHp;
                    }
                    if (attrHp < hpData.minAttrHp)
                    {
                        hpData.minAttrHp = attrHp;
                    }
                }
                else
                {
                    dicHeroSummonUnitHpData[baseId] = new BattleReportUnitHpData()
                    {
                        minAttrHp = attrHp,
                        maxAttrHp = attrHp,
                    };
                }
            }
            else
            {
                // Creates the wave's inner dictionary on first use so later monsters of that wave
                // share it.
                Dictionary<int, BattleReportUnitHpData> unitHpDataDic;
                if (!dicGateMonsterHpData.TryGetValue(gateId, out unitHpDataDic))
                {
                    unitHpDataDic = new Dictionary<int, BattleReportUnitHpData>();
                    dicGateMonsterHpData[gateId] = unitHpDataDic;
                }
                BattleReportUnitHpData hpData;
                if (unitHpDataDic.TryGetValue(baseId, out hpData))
                {
                    if (attrHp > hpData.maxAttrHp)
                    {
                        hpData.maxAttrHp = attrHp;
                    }
                    if (attrHp < hpData.minAttrHp)
                    {
                        hpData.minAttrHp = attrHp;
                    }
                    if (functionHp > hpData.maxFunctionHp)
                    {
                        hpData.maxFunctionHp = functionHp;
                    }
                    if (functionHp < hpData.minFunctionHp)
                    {
                        hpData.minFunctionHp = functionHp;
                    }
                }
                else
                {
                    // The first sighting sets min and max to the same value, so a monster whose HP
                    // never varies keeps four equal fields.
                    unitHpDataDic[baseId] = new BattleReportUnitHpData()
                    {
                        minAttrHp = attrHp,
                        maxAttrHp = attrHp,
                        minFunctionHp = functionHp,
                        maxFunctionHp = functionHp
                    };
                }
            }
        }

        public int CalcHpRateStar(int hpRate)
        {
            // Maps HP percent to stars: 0 or less gives 0, 1 to 49 gives 1, 50 to 99 gives 2, 100
            // or more gives 3; e.g. 75 gives 2.
            if (hpRate <= 0)
            {
                return 0;
            }
            else if (hpRate >= 100)
            {
                return 3;
            }
            else if (hpRate >= 50)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        public string MapNumberToJson(Dictionary<int, int> map)
        {
            StringBuilder jsonBuilder = new StringBuilder();
            int index = 0;
            foreach (var item in map)
            {
                // Emits comma-separated objects with no surrounding brackets, which the caller
                // adds: {5:2, 9:1} becomes {"b":5,"n":2},{"b":9,"n":1}. An empty map gives an
                // empty string.
                jsonBuilder.AppendFormat("{{\"b\":{0},\"n\":{1}}}", item.Key, item.Value);
                if (index < map.Count - 1)
                {
                    jsonBuilder.Append(",");
                }
                ++index;
            }
            return jsonBuilder.ToString();
        }

        public string MapFloorToJson(Dictionary<int, int> map)
        {
            StringBuilder jsonBuilder = new StringBuilder();
            int index = 0;
            foreach (var item in map)
            {
                jsonBuilder.Append("{");
                // Same shape as MapNumberToJson, but n uses the F2 format, so the int 2 prints as
                // 2.00.
                jsonBuilder.AppendFormat("\"b\":{0},\"n\":{1:F2}", item.Key, item.Value);
                jsonBuilder.Append("}");
                if (index < map.Count - 1)
                {
                    jsonBuilder.Append(",");
                }
                ++index;
            }
            return jsonBuilder.ToString();
        }

        public string ArrayNumberToJson(List<int> data)
        {
            StringBuilder jsonBuilder = new StringBuilder();
            int index = 0;
            foreach (var item in data)
            {
                // Values joined by commas in base 10 without brackets: [3,1,4] gives 3,1,4; an
                // empty list gives an empty string.
                XcSBuilder.AppendValue(jsonBuilder, item, 10);
                if (index != data.Count - 1)
                {
                    jsonBuilder.Append(",");
                }
                ++index;
            }
            return jsonBuilder.ToString();
        }

        public string ArrayNumberToJson(OneBasedList<int> data)
        {
            StringBuilder jsonBuilder = new StringBuilder();
            // The position starts at 1 and is compared with Count, so no comma follows the last
            // element of the one-based list.
            int index = 1;
            foreach (var item in data)
            {
                XcSBuilder.AppendValue(jsonBuilder, item, 10);
                if (index != data.Count)
                {
                    jsonBuilder.Append(",");
                }
                ++index;
            }
            return jsonBuilder.ToString();
        }

        public string ArrayNumberToJson(int[] data)
        {
            StringBuilder jsonBuilder = new StringBuilder();
            int index = 0;
            foreach (var item in data)
            {
                XcSBuilder.AppendValue(jsonBuilder, item, 10);
                if (index != data.Length - 1)
                {
                    jsonBuilder.Append(",");
                }
                ++index;
            }
            return jsonBuilder.ToString();
        }

        /// <summary>
        /// Produces the same output as the List&lt;int&gt; overload of ArrayNumberToJson.
        /// </summary>
        public string ArrayNumberToJson1(List<int> data)
        {
            StringBuilder jsonBuilder = new StringBuilder();
            int index = 0;
            foreach (var item in data)
            {
                XcSBuilder.AppendValue(jsonBuilder, item, 10);
                if (index != data.Count - 1)
                {
                    jsonBuilder.Append(",");
                }
                ++index;
            }
            return jsonBuilder.ToString();
        }

        public string BuildPvpBattleData()
        {
            BattleReportJsonData arenaBattleData = new BattleReportJsonData();
            // Game time comes from the lockstep clock in whole seconds, while realTime is
            // wall-clock seconds since battleEnterCtrl.enterBattleTime, so pauses or frame
            // catch-up make the two differ.
            arenaBattleData.totalTime = Mathf.FloorToInt(this.battleLockStepCtrl.GetAccumulatedTime() / 1000f);
            arenaBattleData.realTime = (int)((Game.Logic.Utils.GetTimeInMillisecond() - battleEnterCtrl.enterBattleTime) / 1000L);
            // A surrendered battle is marked unfinished (0).
            arenaBattleData.isFinish = this.battlePvpProxy.surrender ? 0 : 1;
            var result = battleProxy.battleResult;
            // HP rates depend on the result: on a win, own rate is the clamped percentage and the
            // opponent's is 0; otherwise own is 0 and the opponent's is clamped. A win with 450 of
            // 1000 life gives 45, stored as 0.45.
            arenaBattleData.selfHpRate = result == BattleDefine.BattleResult.win ? Mathf.Max(Mathf.FloorToInt(battlePvpProxy.GetSelfLife() * 100f / battlePvpProxy.GetSelfMaxLife()), 1) / 100f : 0;
            arenaBattleData.oppositeHpRate = result == BattleDefine.BattleResult.win ? 0 : Mathf.Max(Mathf.FloorToInt(battlePvpProxy.GetEnemyLife() * 100f / battlePvpProxy.GetEnemyMaxLife()), 1) / 100f;
            arenaBattleData.round = this.battlePvpProxy.round;
            arenaBattleData.selfWinRound = this.pvpWinRoundCount;
            arenaBattleData.isUseGm = BattleDefine.isUseDebugAction ? 1 : 0;
            arenaBattleData.battleSubType = this.battleProxy.battleSubType;
            arenaBattleData.totalPlaceHeroCount = this.totalHeroBuyCount;
            arenaBattleData.totalMergeCount = this.totalMergeCount;
            arenaBattleData.rogueBuyCount = this.rogueBuyCount;
            arenaBattleData.rogueCount = this.battleRogueCtrl.useRogueDataList.Count;
            arenaBattleData.commonRogueCount = 0;
            arenaBattleData.rogueList = new List<int>();
            // rogueCount is every used rogue entry, while commonRogueCount counts only those found
            // in data_rogue_data.
            foreach (RogueUseElement element in this.battleRogueCtrl.useRogueDataList)
            {
                // 公共词条数
                RogueInfo rogueInfo;
                if (DT.RogueData.data_rogue_data.TryGetValue(element.rogueId, out rogueInfo))
                {
                    arenaBattleData.commonRogueCount = arenaBattleData.commonRogueCount + 1;
                }
                // BD列表
                arenaBattleData.rogueList.Add(element.rogueId);
            }
            // Three-element silver record: placement spending, rogue spending, then silver still
            // held.
            arenaBattleData.spData = new List<int>() { this.spUseData[1], this.spUseData[2], this.battleProxy.GetExistSp() };
            arenaBattleData.pigData = new List<int>() { this.dicGroupIndexPvpPigNum[1], this.dicGroupIndexPvpPigNum[2] };
            // 我方英雄列表数据
            arenaBattleData.selfHeroData = new List<BattleReportHeroData>();
            int selfGroupIndex = this.battlePvpProxy.groupIndex;
            Dictionary<int, long> dicHeroBaseIdDmgValue = new Dictionary<int, long>();
            long totalDmg = 0;
            long realTotalDmg = 0;
            int mvpBaseId = 0;
            long maxDmg = 0;
            // totalDmg excludes battleEnterCtrl.roleStrategyId, so hero ratios are shares of
            // hero-only damage. The MVP is picked over every entry with a strict greater-than, so
            // ties keep the earlier one, and it stays 0 when all damage is 0.
            foreach (BattleResultRoundInfo item in battleResultProxy.heroAllDmgs[selfGroupIndex])
            {
                long value = item.value;
                dicHeroBaseIdDmgValue[item.baseId] = value;
                realTotalDmg += value;

                if (item.baseId != battleEnterCtrl.roleStrategyId)
                {
                    totalDmg += value;
                }
                // 计算mvp
                if (value > maxDmg)
                {
                    maxDmg = value;
                    mvpBaseId = item.baseId;
                }
            }
            // One row per entered role in dictionary order; damageRatio is rounded to 4 decimals,
            // e.g. 300 out of 1200 gives 0.25, and 0 when the total is 0.
            foreach (KeyValuePair<int, BattleHeroAttr> kv in this.battleProxy.enterRoleAttr)
            {
                BattleHeroAttr hero = kv.Value;
                BattleReportHeroData selfHeroData = new BattleReportHeroData();
                int baseId = hero.baseId;
                selfHeroData.baseId = baseId;
                selfHeroData.name = hero.config.name;
                selfHeroData.level = hero.baseData.step;
                selfHeroData.damageValue = dicHeroBaseIdDmgValue.ContainsKey(baseId) ? dicHeroBaseIdDmgValue[baseId] : 0;
                selfHeroData.damageRatio = AlgoPartUtils.ReservedDecimal(totalDmg != 0 ? selfHeroData.damageValue / (float)totalDmg : 0f, 4);
                selfHeroData.rogueNum = MultiPlayerOp.Instance.GetHeroRogueCount(selfGroupIndex, baseId);
                // A hero that never cast gets an empty dictionary, so the serializer always has a
                // collection to enumerate.
                if (!dicGroupIndexHeroBaseIdUseSkillIdNum[selfGroupIndex].TryGetValue(baseId, out selfHeroData.dicSkillIdUseNum))
                {
                    selfHeroData.dicSkillIdUseNum = new Dictionary<int, int>();
                }
                // GetHeroData is dereferenced directly, so it must return an element for every
                // entered base id.
                selfHeroData.dicStarHeroNum = battleLiveHeroDataCtrl.GetHeroData(selfGroupIndex, baseId).dicStarHeroNum;
                arenaBattleData.selfHeroData.Add(selfHeroData);
            }
            arenaBattleData.selfMvpBaseId = mvpBaseId;
            // 对方英雄列表数据
            arenaBattleData.oppositeHeroData = new List<BattleReportHeroData>();
            // The opponent block repeats the own-side calculation using pkGroupIndex, pkRoleAttr
            // and the opponent's damage list.
            int oppositeGroupIndex = this.battlePvpProxy.pkGroupIndex;
            Dictionary<int, long> dicPkHeroBaseIdDmgValue = new Dictionary<int, long>();
            long pkTotalDmg = 0;
            long pkRealTotalDmg = 0;
            int pkMvpBaseId = 0;
            long pkMaxDmg = 0;
            foreach (BattleResultRoundInfo item in battleResultProxy.heroAllDmgs[oppositeGroupIndex])
            {
                long value = item.value;
                dicPkHeroBaseIdDmgValue[item.baseId] = value;
                pkRealTotalDmg += value;

                if (item.baseId != battleEnterCtrl.roleStrategyId)
                {
                    pkTotalDmg += value;
                }
                // 计算mvp
                if (value > pkMaxDmg)
                {
                    pkMaxDmg = value;
                    pkMvpBaseId = item.baseId;
                }
            }
            foreach (KeyValuePair<int, BattleHeroAttr> kv in this.battlePvpProxy.pkRoleAttr)
            {
                BattleHeroAttr hero = kv.Value;
                BattleReportHeroData selfHeroData = new BattleReportHeroData();
                int baseId = hero.baseId;
                selfHeroData.baseId = baseId;
                selfHeroData.name = hero.config.name;
                selfHeroData.level = hero.baseData.step;
                selfHeroData.damageValue = dicPkHeroBaseIdDmgValue.ContainsKey(baseId) ? dicPkHeroBaseIdDmgValue[baseId] : 0;
                selfHeroData.damageRatio = AlgoPartUtils.ReservedDecimal(pkTotalDmg != 0 ? selfHeroData.damageValue / (float)pkTotalDmg : 0f, 4);
                selfHeroData.rogueNum = MultiPlayerOp.Instance.GetHeroRogueCount(oppositeGroupIndex, baseId);
                selfHeroData.dicStarHeroNum = this.battleLiveHeroDataCtrl.GetHeroData(oppositeGroupIndex, baseId).dicStarHeroNum;
                if (!dicGroupIndexHeroBaseIdUseSkillIdNum[oppositeGroupIndex].TryGetValue(baseId, out selfHeroData.dicSkillIdUseNum))
                {
                    selfHeroData.dicSkillIdUseNum = new Dictionary<int, int>();
                }
                arenaBattleData.oppositeHeroData.Add(selfHeroData);
            }
            arenaBattleData.oppositeMvpBaseId = pkMvpBaseId;
            // Rampart skill lists are taken as stored on the proxy for each group.
            arenaBattleData.aryMyRampartData = battlePvpProxy.dicGroupIndexRampartAllSkillDatas[selfGroupIndex];
            arenaBattleData.aryOppositeRampartData = battlePvpProxy.dicGroupIndexRampartAllSkillDatas[oppositeGroupIndex];
            // AI fields are filled only for arena PVP; ToPvpJson writes the AI block only when
            // useNewAiModel is nonzero. A group missing from runDataList reports 0 for its dan and
            // power.
            if (this.battleProxy.IsArenaPvp())
            {
                arenaBattleData.useNewAiModel = battleAiCtrl.isGMOpenOldAI ? 0 : 1;
                bool isHas1 = battleAiCtrl.runDataList.TryGetValue(selfGroupIndex, out var run1);
                bool isHas2 = battleAiCtrl.runDataList.TryGetValue(oppositeGroupIndex, out var run2);
                arenaBattleData.myDuanWei = isHas1 ? run1.dan : 0;
                arenaBattleData.targetDuanWei = isHas2 ? run2.dan : 0;
                arenaBattleData.targetPower = isHas2 ? run2.fc : 0;
            }
            return ToPvpJson(arenaBattleData);
        }


        private string ToPvpJson(BattleReportJsonData data)
        {
            StringBuilder jsonBuilder = new StringBuilder();
            // Text is assembled by hand: each top-level field ends with a comma and newline, and
            // hero and rampart rows are written as 英雄N and 机关N entries.
            jsonBuilder.Append("{\n");
            jsonBuilder.AppendFormat("\"时间\":{0},\n", data.totalTime);
            jsonBuilder.AppendFormat("\"真实时间\":{0},\n", data.realTime);
            jsonBuilder.AppendFormat("\"是否完成\":{0},\n", data.isFinish);
            jsonBuilder.AppendFormat("\"我方血量\":{0},\n", data.selfHpRate);
            jsonBuilder.AppendFormat("\"对方血量\":{0},\n", data.oppositeHpRate);
            jsonBuilder.AppendFormat("\"总回合\":{0},\n", data.round);
            jsonBuilder.AppendFormat("\"胜利回合\":{0},\n", data.selfWinRound);
            jsonBuilder.AppendFormat("\"使用GM\":{0},\n", data.isUseGm);
            jsonBuilder.AppendFormat("\"PVP子类型\":{0},\n", data.battleSubType);
            jsonBuilder.AppendFormat("\"召唤英雄次数\":{0},\n", data.totalPlaceHeroCount);
            jsonBuilder.AppendFormat("\"合成英雄次数\":{0},\n", data.totalMergeCount);
            jsonBuilder.AppendFormat("\"强化购买次数\":{0},\n", data.rogueBuyCount);
            jsonBuilder.AppendFormat("\"BD总数\":{0},\n", data.rogueCount);
            jsonBuilder.AppendFormat("\"通用词条数\":{0},\n", data.commonRogueCount);
            if (data.useNewAiModel != 0)
            {
                jsonBuilder.AppendFormat("\"是否新AI模型战斗\":{0},\n", data.useNewAiModel);
                jsonBuilder.AppendFormat("\"我方段位\":{0},\n", data.myDuanWei);
                jsonBuilder.AppendFormat("\"敌方段位\":{0},\n", data.targetDuanWei);
                jsonBuilder.AppendFormat("\"敌方战力\":{0},\n", data.targetPower);
            }
            jsonBuilder.Append("\"BD\":[");
            jsonBuilder.Append(ArrayNumberToJson(data.rogueList));
            jsonBuilder.Append("],\n");
            jsonBuilder.Append("\"银币情况\":[");
            jsonBuilder.Append(ArrayNumberToJson(data.spData));
            jsonBuilder.Append("],\n");
            jsonBuilder.Append("\"发猪数量\":[");
            jsonBuilder.Append(ArrayNumberToJson(data.pigData));
            jsonBuilder.Append("],\n");
            jsonBuilder.Append("\"我方英雄\":{\n");
            // Row numbers start at 1 for the 英雄N labels, while the list is read at heroIndex - 1.
            for (int heroIndex = 1; heroIndex <= data.selfHeroData.Count; heroIndex++)
            {
                BattleReportHeroData heroData = data.selfHeroData[heroIndex - 1];
                jsonBuilder.AppendFormat("英雄{0}:[", heroIndex);
                jsonBuilder.Append(heroData.baseId.ToString() + ",");
                jsonBuilder.Append(heroData.name + ",");
                jsonBuilder.Append(heroData.level.ToString() + ",");
                // The ratio is rounded to 4 decimals again and the damage value is formatted by
                // ToNumberOfBattleThousand.
                jsonBuilder.Append(AlgoPartUtils.ReservedDecimal(heroData.damageRatio, 4).ToString() + ",");
                jsonBuilder.Append(StringUtils.ToNumberOfBattleThousand(heroData.damageValue, false) + ",");
                jsonBuilder.Append(heroData.rogueNum.ToString() + ",");
                jsonBuilder.Append("[");
                // Star counts are joined through ArrayNumberToJson and wrapped in brackets here.
                jsonBuilder.Append(ArrayNumberToJson(heroData.dicStarHeroNum));
                jsonBuilder.Append("],");
                jsonBuilder.Append("技能释放次数[");
                StringBuilder skillUseBuilder = new StringBuilder();
                int dicSkillIdUseNumIndex = 0;
                // Each cast skill is written as a [skillId,useNum] pair.
                foreach (var item in heroData.dicSkillIdUseNum)
                {
                    int skillId = item.Key;
                    int useNum = item.Value;
                    skillUseBuilder.Append(string.Format("[{0},{1}]", skillId, useNum));
                    if (dicSkillIdUseNumIndex < heroData.dicSkillIdUseNum.Count)
                    {
                        skillUseBuilder.Append(",");
                    }
                    dicSkillIdUseNumIndex++;
                }
                string skillUseStr = skillUseBuilder.ToString();
                jsonBuilder.Append(skillUseStr);
                jsonBuilder.Append("]");
                jsonBuilder.Append("],\n");
            }
            jsonBuilder.Append("},\n");
            jsonBuilder.Append("\"对方英雄\":{\n");
            for (int heroIndex = 1; heroIndex <= data.oppositeHeroData.Count; heroIndex++)
            {
                BattleReportHeroData heroData = data.oppositeHeroData[heroIndex - 1];
                jsonBuilder.AppendFormat("英雄{0}:[", heroIndex);
                jsonBuilder.Append(heroData.baseId.ToString() + ",");
                jsonBuilder.Append(heroData.name + ",");
                jsonBuilder.Append(heroData.level.ToString() + ",");
                jsonBuilder.Append(AlgoPartUtils.ReservedDecimal(heroData.damageRatio, 4).ToString() + ",");
                jsonBuilder.Append(StringUtils.ToNumberOfBattleThousand(heroData.damageValue, false) + ",");
                jsonBuilder.Append(heroData.rogueNum.ToString() + ",");
                jsonBuilder.Append("[");
                jsonBuilder.Append(ArrayNumberToJson(heroData.dicStarHeroNum));
                jsonBuilder.Append("],");
                jsonBuilder.Append("技能释放次数[");
                StringBuilder skillUseBuilder = new StringBuilder();
                int dicSkillIdUseNumIndex = 0;
                foreach (var item in heroData.dicSkillIdUseNum)
                {
                    int skillId = item.Key;
                    int useNum = item.Value;
                    skillUseBuilder.Append(string.Format("[{0},{1}]", skillId, useNum));
                    if (dicSkillIdUseNumIndex < heroData.dicSkillIdUseNum.Count)
                    {
                        skillUseBuilder.Append(",");
                    }
                    dicSkillIdUseNumIndex++;
                }
                string skillUseStr = skillUseBuilder.ToString();
                jsonBuilder.Append(skillUseStr);
                jsonBuilder.Append("]");
                jsonBuilder.Append("],\n");
            }
            jsonBuilder.Append("},\n");
            jsonBuilder.Append("\"我方机关\":{\n");
            // Each rampart row lists the defense id and skill level.
            for (int machineIndex = 1; machineIndex <= data.aryMyRampartData.Count; machineIndex++)
            {
                RampartAllSkill rampartData = data.aryMyRampartData[machineIndex - 1];
                jsonBuilder.AppendFormat("机关{0}:[", machineIndex);
                jsonBuilder.Append(rampartData.defenseId.ToString() + ",");
                jsonBuilder.Append(rampartData.skillLev.ToString() + ",");
                jsonBuilder.Append("],\n");
            }
            jsonBuilder.Append("},\n");
            jsonBuilder.Append("\"对方机关\":{\n");
            for (int machineIndex = 1; machineIndex <= data.aryOppositeRampartData.Count; machineIndex++)
            {
                RampartAllSkill rampartData = data.aryOppositeRampartData[machineIndex - 1];
                jsonBuilder.AppendFormat("机关{0}:[", machineIndex);
                jsonBuilder.Append(rampartData.defenseId.ToString() + ",");
                jsonBuilder.Append(rampartData.skillLev.ToString() + ",");
                jsonBuilder.Append("],\n");
            }
            jsonBuilder.Append("},\n");
            jsonBuilder.AppendFormat("\"我方MVP\":{0},\n", data.selfMvpBaseId);
            jsonBuilder.AppendFormat("\"对方MVP\":{0},\n", data.oppositeMvpBaseId);
            jsonBuilder.Append("}");
            return jsonBuilder.ToString();
        }

        public string BuildCooperateBattleData(int settleGateId)
        {
            LuaTable battleReportData = ctx.LuaState.NewTable(0, 0);
            // With cooperative reporting disabled, the empty table is serialized as is, so callers
            // still get whatever ReportToJson returns for an empty table.
            if (!BattleDefine.isEnableReportCooperateBattle)
            {
                return ReportToJson(battleReportData);
            }
            battleReportData["波次"] = settleGateId;
            battleReportData["人机"] = battlePvpProxy.isRobot ? 1 : 0;
            battleReportData["时间"] = Mathf.FloorToInt(this.battleLockStepCtrl.GetAccumulatedTime() / 1000);
            // Wall-clock milliseconds since entering battle, converted to whole seconds before
            // being stored.
            battleReportData["真实时间"] = Mathf.FloorToInt((int)((Game.Logic.Utils.GetTimeInMillisecond() - battleEnterCtrl.enterBattleTime) / 1000L));
            battleReportData["是否使用GM"] = BattleDefine.isUseDebugAction ? 1 : 0;
            battleReportData["召唤英雄次数"] = this.totalHeroBuyCount;
            battleReportData["合成英雄次数"] = this.totalMergeCount;
            battleReportData["强化购买次数"] = this.rogueBuyCount;
            // Catch-up (追帧) and skipped (跳帧) frame counts come straight from the lockstep
            // controller.
            battleReportData["追帧次数"] = this.battleLockStepCtrl.chaseFrameNum;
            battleReportData["跳帧次数"] = this.battleLockStepCtrl.jumpFrameNum;
            battleReportData["BD总数"] = this.battleRogueCtrl.useRogueDataList.Count;
            int rogueValue = 0;
            LuaTable useRogueList = ctx.LuaState.NewTable(0, 0);
            // Lua array of used rogue ids starting at index 1; 通用词条数 counts the ids found in
            // data_rogue_data, as in the PVP report.
            for (int rogueIndex = 1; rogueIndex <= this.battleRogueCtrl.useRogueDataList.Count; rogueIndex++)
            {
                RogueUseElement rogueElement = this.battleRogueCtrl.useRogueDataList[rogueIndex - 1];
                RogueInfo rogueInfo;
                if (DT.RogueData.data_rogue_data.TryGetValue(rogueElement.rogueId, out rogueInfo))
                {
                    rogueValue++;
                }
                useRogueList[rogueIndex] = rogueElement.rogueId;
            }
            battleReportData["通用词条数"] = rogueValue;
            battleReportData["BD选择情况"] = useRogueList;
            // Each row from ReportSelectRogue becomes one inner array.
            battleReportData["BD选择详情"] = LuaTableUtils.Int2dList2ArrayTable(aryRogueSelectData);
            LuaTable spUseTable = ctx.LuaState.NewTable(0, 0);
            spUseTable[1] = this.spUseData[1];
            spUseTable[2] = this.spUseData[2];
            spUseTable[3] = this.battleProxy.GetExistSp();
            battleReportData["银币情况"] = spUseTable;
            // Chest rewards are split by lottery type: list 1 under 精英, list 2 under BOSS.
            LuaTable aryShareRewardTable = ctx.LuaState.NewTable(0, 0);
            aryShareRewardTable["精英"] = LuaTableUtils.IntList2ArrayTable(lotteryDatas[1]);
            aryShareRewardTable["BOSS"] = LuaTableUtils.IntList2ArrayTable(lotteryDatas[2]);
            battleReportData["宝箱奖励情况"] = aryShareRewardTable;
            LuaTableUtils.SetLuaTableInt(battleReportData, "真实伤害统计", battleResultProxy.realTotalDmg);
            LuaTableUtils.SetLuaTableInt(battleReportData, "实际伤害统计", battleResultProxy.totalDmg);
            // The random seed is written as a string.
            battleReportData["随机数"] = BattleDefine.random.randSeed.ToString();
            // 合作 buff
            List<int> cooperateBuffIds = new List<int>();
            // Collects the event id of every event in the battle's enter data as the cooperative
            // buffs.
            foreach (var item in this.battleProxy.enterData.events)
            {
                cooperateBuffIds.Add(item.event_id);
            }
            battleReportData["合作buff"] = LuaTableUtils.IntList2ArrayTable(cooperateBuffIds);

            int selfGroupIndex = battlePvpProxy.groupIndex;
            int oppositeGroupIndex = battlePvpProxy.pkGroupIndex;
            long selfRealTotalDmg = battleResultProxy.dicGroupIndexRealTotalDmg[selfGroupIndex];
            long oppositeRealTotalDmg = battleResultProxy.dicGroupIndexRealTotalDmg[oppositeGroupIndex];

            LuaTableUtils.SetLuaTableInt(battleReportData, "我方真实伤害统计", selfRealTotalDmg);
            LuaTableUtils.SetLuaTableInt(battleReportData, "我方实际伤害统计", battleResultProxy.dicGroupIndexTotalDmg[selfGroupIndex]);
            LuaTableUtils.SetLuaTableInt(battleReportData, "对方真实伤害统计", oppositeRealTotalDmg);
            LuaTableUtils.SetLuaTableInt(battleReportData, "对方实际伤害统计", battleResultProxy.dicGroupIndexTotalDmg[oppositeGroupIndex]);
            // Share of real damage dealt by the own side: 600 against 400 gives 0.6. When own
            // damage is 0 the ratio is 0, which also covers both sides being 0.
            battleReportData["输出比"] = AlgoPartUtils.ReservedDecimal(selfRealTotalDmg != 0 ? selfRealTotalDmg / (float)(selfRealTotalDmg + oppositeRealTotalDmg) : 0f, 4);

            // 己方数据
            Dictionary<int, long> selfDicHeroBaseIdDmgValue = new Dictionary<int, long>();
            Dictionary<int, long> selfDicHeroBaseIdRealDmgValue = new Dictionary<int, long>();
            long selfTotalDmg = battleResultProxy.dicGroupIndexTotalDmg[selfGroupIndex];
            long selfRealTotal = battleResultProxy.dicGroupIndexRealTotalDmg[selfGroupIndex];
            int selfMvpBaseId = 0;
            long selfMaxDmg = 0;
            // Here the MVP is chosen by real damage, not by plain damage as in the PVP report,
            // again with strict greater-than so ties keep the first hero.
            foreach (BattleResultRoundInfo item in battleResultProxy.heroAllDmgs[selfGroupIndex])
            {
                int baseId = item.baseId;
                long value = item.dmgValue;
                long realValue = item.realDmgValue;
                selfDicHeroBaseIdDmgValue[baseId] = value;
                selfDicHeroBaseIdRealDmgValue[baseId] = realValue;

                // 计算mvp
                if (realValue > selfMaxDmg)
                {
                    selfMaxDmg = realValue;
                    selfMvpBaseId = baseId;
                }
            }
            battleReportData["我方MVP"] = selfMvpBaseId;

            LuaTable selfBattleHeroData = ctx.LuaState.NewTable(0, 0);
            int heroKeyIndex = 0;
            // Heroes are keyed hero1, hero2 and so on in the enumeration order of enterRoleAttr; a
            // hero missing from the damage lists gets 0 through TryGetValue.
            foreach (KeyValuePair<int, BattleHeroAttr> kv in this.battleProxy.enterRoleAttr)
            {
                heroKeyIndex++;
                BattleHeroAttr hero = kv.Value;
                int baseId = hero.baseId;
                selfDicHeroBaseIdDmgValue.TryGetValue(baseId, out var dmgValue);
                selfDicHeroBaseIdRealDmgValue.TryGetValue(baseId, out var realDmgValue);

                LuaTable selfHeroData = ctx.LuaState.NewTable(0, 0);
                selfHeroData["heroId"] = baseId;
                selfHeroData["名字"] = hero.config.name;
                selfHeroData["等级"] = hero.baseData.step;
                LuaTableUtils.SetLuaTableInt(selfHeroData, "总输出量", dmgValue);
                // Plain and real ratios use their own group totals; e.g. 250 damage of a 1000
                // total gives 0.25.
                selfHeroData["总输出比"] = AlgoPartUtils.ReservedDecimal((selfTotalDmg != 0) ? dmgValue / (double)selfTotalDmg : 0, 4);
                LuaTableUtils.SetLuaTableInt(selfHeroData, "总真实输出量", realDmgValue);
                selfHeroData["总真实输出比"] = AlgoPartUtils.ReservedDecimal((selfRealTotal != 0) ? realDmgValue / (double)selfRealTotal : 0, 4);
                // Rogue counts come from battleRogueCtrl.dicHeroRogueNum by base id, defaulting to
                // 0.
                this.battleRogueCtrl.dicHeroRogueNum.TryGetValue(baseId, out var rogueNum);
                selfHeroData["BD数"] = rogueNum;
                LuaTable starHeroTable = ctx.LuaState.NewTable(0, 0);
                BattleLiveHeroElement battleLiveHeroElement = this.battleLiveHeroDataCtrl.GetHeroData(selfGroupIndex, baseId);
                // Reads keys 1 through Count, so the star dictionary must use contiguous keys
                // starting at 1.
                for (int key = 1; key <= battleLiveHeroElement.dicStarHeroNum.Count; key++)
                {
                    starHeroTable[key] = battleLiveHeroElement.dicStarHeroNum[key];
                }
                selfHeroData["场上星数"] = starHeroTable;
                selfBattleHeroData["hero" + heroKeyIndex.ToString()] = selfHeroData;
            }
            battleReportData["我方英雄"] = selfBattleHeroData;

            // 己方机关数据
            LuaTable myRampartTable = ctx.LuaState.NewTable(0, 0);
            Dictionary<int, LuaTable> myRampartDamageData = this.dicGroupIndexAryDefenseData[selfGroupIndex];
            int myRampartIndex = 0;
            // Damage fields are written into the stored rampart LuaTables themselves, so each
            // build overwrites the values left by the previous one; every entry must have an id
            // field.
            foreach (var item in myRampartDamageData)
            {
                LuaTable rampartData = item.Value;
                myRampartIndex++;
                int defenseId = Convert.ToInt32(rampartData["id"]);
                BattleResultRoundInfo roundInfo;
                // A rampart with no recorded damage is emitted without damage fields.
                if (this.battleResultProxy.dicDefenseAllDmg[selfGroupIndex].TryGetValue(defenseId, out roundInfo))
                {
                    LuaTableUtils.SetLuaTableInt(rampartData, "总输出量", roundInfo.dmgValue);
                    rampartData["总输出比"] = AlgoPartUtils.ReservedDecimal((selfTotalDmg != 0) ? roundInfo.dmgValue / (double)selfTotalDmg : 0, 4);
                    LuaTableUtils.SetLuaTableInt(rampartData, "总真实输出量", roundInfo.realDmgValue);
                    rampartData["总真实输出比"] = AlgoPartUtils.ReservedDecimal((selfRealTotal != 0) ? roundInfo.realDmgValue / (double)selfRealTotal : 0, 4);
                }
                myRampartTable["机关" + myRampartIndex.ToString()] = rampartData;
            }
            battleReportData["我方机关"] = myRampartTable;

            // 对方数据
            Dictionary<int, long> pkDicHeroBaseIdDmgValue = new Dictionary<int, long>();
            Dictionary<int, long> pkDicHeroBaseIdRealDmgValue = new Dictionary<int, long>();
            long pkTotalDmg = battleResultProxy.dicGroupIndexTotalDmg[oppositeGroupIndex];
            long pkRealTotal = battleResultProxy.dicGroupIndexRealTotalDmg[oppositeGroupIndex];
            int pkMvpBaseId = 0;
            long pkMaxDmg = 0;
            // Opponent heroes follow the same real-damage MVP rule using the opponent's group
            // totals.
            foreach (BattleResultRoundInfo item in battleResultProxy.heroAllDmgs[oppositeGroupIndex])
            {
                int baseId = item.baseId;
                long value = item.dmgValue;
                long realValue = item.realDmgValue;
                pkDicHeroBaseIdDmgValue[baseId] = value;
                pkDicHeroBaseIdRealDmgValue[baseId] = realValue;

                // 计算mvp
                if (realValue > pkMaxDmg)
                {
                    pkMaxDmg = realValue;
                    pkMvpBaseId = baseId;
                }
            }
            battleReportData["对方MVP"] = pkMvpBaseId;

            LuaTable pkBattleHeroData = ctx.LuaState.NewTable(0, 0);
            int pkHeroKeyIndex = 0;
            foreach (KeyValuePair<int, BattleHeroAttr> kv in this.battlePvpProxy.pkRoleAttr)
            {
                pkHeroKeyIndex++;
                BattleHeroAttr hero = kv.Value;
                int baseId = hero.baseId;
                pkDicHeroBaseIdDmgValue.TryGetValue(baseId, out var dmgValue);
                pkDicHeroBaseIdRealDmgValue.TryGetValue(baseId, out var realDmgValue);

                LuaTable pkHeroData = ctx.LuaState.NewTable(0, 0);
                pkHeroData["heroId"] = baseId;
                pkHeroData["名字"] = hero.config.name;
                pkHeroData["等级"] = hero.baseData.step;
                LuaTableUtils.SetLuaTableInt(pkHeroData, "总输出量", dmgValue);
                pkHeroData["总输出比"] = AlgoPartUtils.ReservedDecimal((pkTotalDmg != 0) ? dmgValue / (double)pkTotalDmg : 0, 4);
                LuaTableUtils.SetLuaTableInt(pkHeroData, "总真实输出量", realDmgValue);
                pkHeroData["总真实输出比"] = AlgoPartUtils.ReservedDecimal((pkRealTotal != 0) ? realDmgValue / (double)pkRealTotal : 0, 4);
                this.battleRogueCtrl.dicHeroRogueNum.TryGetValue(baseId, out var rogueNum);
                pkHeroData["BD数"] = rogueNum;
                LuaTable starHeroTable = ctx.LuaState.NewTable(0, 0);
                BattleLiveHeroElement battleLiveHeroElement = this.battleLiveHeroDataCtrl.GetHeroData(oppositeGroupIndex, baseId);
                for (int key = 1; key <= battleLiveHeroElement.dicStarHeroNum.Count; key++)
                {
                    starHeroTable[key] = battleLiveHeroElement.dicStarHeroNum[key];
                }
                pkHeroData["场上星数"] = starHeroTable;
                pkBattleHeroData["hero" + pkHeroKeyIndex.ToString()] = pkHeroData;
            }
            battleReportData["对方英雄"] = pkBattleHeroData;

            // 对方机关数据
            LuaTable pkRampartTable = ctx.LuaState.NewTable(0, 0);
            // Opponent rampart tables are updated in place in the same way as the own side's.
            Dictionary<int, LuaTable> pkRampartDamageData = this.dicGroupIndexAryDefenseData[oppositeGroupIndex];
            int pkRampartIndex = 0;
            foreach (var item in pkRampartDamageData)
            {
                LuaTable rampartData = item.Value;
                pkRampartIndex++;
                int defenseId = Convert.ToInt32(rampartData["id"]);
                BattleResultRoundInfo roundInfo;
                if (this.battleResultProxy.dicDefenseAllDmg[oppositeGroupIndex].TryGetValue(defenseId, out roundInfo))
                {
                    LuaTableUtils.SetLuaTableInt(rampartData, "总输出量", roundInfo.dmgValue);
                    rampartData["总输出比"] = AlgoPartUtils.ReservedDecimal((pkTotalDmg != 0) ? roundInfo.dmgValue / (double)pkTotalDmg : 0, 4);
                    LuaTableUtils.SetLuaTableInt(rampartData, "总真实输出量", roundInfo.realDmgValue);
                    rampartData["总真实输出比"] = AlgoPartUtils.ReservedDecimal((pkRealTotal != 0) ? roundInfo.realDmgValue / (double)pkRealTotal : 0, 4);
                }
                pkRampartTable["机关" + pkRampartIndex.ToString()] = rampartData;
            }
            battleReportData["对方机关"] = pkRampartTable;

            // The start snapshot is emitted as stored, while the current snapshot is refreshed by
            // ReportRampartData just before it is emitted.
            battleReportData["初始城墙属性"] = LuaTableUtils.IntLong2ArrayTable(initRampartData);
            ReportRampartData();
            battleReportData["当前城墙属性"] = LuaTableUtils.IntLong2ArrayTable(rampartData);
            return ReportToJson(battleReportData);
        }

        public string ReportCooperateExtraData()
        {
            int selfGroupIndex = battlePvpProxy.groupIndex;
            // Gathers the own side's per-hero rogue usage counters from MultiPlayerOp.
            FifoMap<int, HeroRogueCounter> useRogueCounts = MultiPlayerOp.Instance.GetUseRogueCount(selfGroupIndex);
            List<BattleReportRogueData> rogueDataList = new List<BattleReportRogueData>();
            foreach (var node in useRogueCounts.Items())
            {
                HeroRogueCounter counter = node.Value;
                rogueDataList.Add(new BattleReportRogueData()
                {
                    unionId = node.Key,
                    heroId = counter.heroId,
                    iconId = counter.iconId,
                    num = counter.count,
                    rogueId = counter.rogueId
                });
            }
            // Sorted with AlgoUtils.SortBigThan on num before output.
            rogueDataList.Sort((x1, x2) => AlgoUtils.SortBigThan(x1.num, x2.num));
            StringBuilder jsonBuilder = new StringBuilder();
            jsonBuilder.Append("[");
            for (int index = 1; index <= rogueDataList.Count; index++)
            {
                BattleReportRogueData rogueData = rogueDataList[index - 1];
                // Entries with hero id 0 are left out of the array.
                if (rogueData.heroId != 0)
                {
                    jsonBuilder.Append("{\"heroId\":");
                    XcSBuilder.AppendValue(jsonBuilder, rogueData.heroId, 10);
                    jsonBuilder.Append(",\"num\":");
                    XcSBuilder.AppendValue(jsonBuilder, rogueData.num, 10);
                    jsonBuilder.Append("}");
                    if (index < rogueDataList.Count)
                    {
                        jsonBuilder.Append(",");
                    }
                }
            }
            jsonBuilder.Append("]");
            // Result shape: {"rogueHero":[{"heroId":..,"num":..},...],"totalFourMergeCount":N}.
            return "{\"rogueHero\":" + jsonBuilder.ToString() + ",\"totalFourMergeCount\":" + totalFourMergeCount.ToString() + "}";
        }

        public string BuildSinlgeRoundBattleData(int settleGateId, bool isBossOrElite = false)
        {
            // Skill preview and non-single battles return an empty string without building
            // anything.
            if (BattleDefine.isHeroSkillPreview)
            {
                return "";
            }
            if (!this.battleProxy.IsSingle())
            {
                return "";
            }
            LuaTable battleReportData = BuildSingleBaseReportData();
            // Own life as a percentage clamped to at least 1, e.g. 450 of 1000 gives 45, emitted
            // below as 0.45.
            int hpRate = Mathf.Max(Mathf.FloorToInt(battlePvpProxy.GetSelfLife() * 100L / battlePvpProxy.GetSelfMaxLife()), 1);
            // Only mission battles add a star rating and a first-challenge flag; the flag is 1
            // only when gate_max and failed are both 0.
            if (this.battleProxy.IsSingleMission())
            {
                battleReportData["当前关卡星级"] = CalcHpRateStar(hpRate);
                ScMissionLevel missionData = this.battleProxy.battleMissionData;
                battleReportData["是否首次挑战"] = (missionData.gate_max != 0 || missionData.failed != 0) ? 0 : 1;
            }
            battleReportData["波次"] = settleGateId;
            battleReportData["血量比"] = hpRate / 100f;
            battleReportData["是否BOSS精英上报"] = isBossOrElite ? 1 : 0;
            return ReportToJson(battleReportData);
        }

        public string BuildSinlgeMissionBattleData(int hpRate)
        {
            LuaTable battleReportData = BuildSingleBaseReportData();
            battleReportData["通关星级"] = CalcHpRateStar(hpRate);
            ScMissionLevel missionData = this.battleProxy.battleMissionData;
            battleReportData["是否首次挑战"] = (missionData.gate_max != 0 || missionData.failed != 0) ? 0 : 1;
            // Marked as already cleared when the highest reached mission has a larger chapter id
            // than this mission.
            battleReportData["是否已通关"] = this.battleProxy.currentMaxMissionData.chapter_id > missionData.chapter_id ? 1 : 0;
            battleReportData["血量比"] = hpRate / 100f;
            return ReportToJson(battleReportData);
        }

        public string BuildSingleGoldDungeonBattleData(int hpRate)
        {
            LuaTable battleReportData = BuildSingleBaseReportData();
            battleReportData["血量比"] = hpRate / 100f;
            battleReportData["BOSS血量比"] = 0;
            List<BattleBaseEntity> monsterList = new List<BattleBaseEntity>();
            // Monsters from the opponent group are collected first, then own-group ones; the first
            // boss found decides 血量比, which stays 0 when there is none.
            foreach (var node in this.battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, this.battlePvpProxy.pkGroupIndex).Items())
            {
                monsterList.Add(node.Value);
            }
            foreach (var node in this.battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, this.battlePvpProxy.groupIndex).Items())
            {
                monsterList.Add(node.Value);
            }
            foreach (BattleBaseEntity monster in monsterList)
            {
                if (FindEntityUtils.IsBoss(monster))
                {
                    long hp = monster.GetAttr(BattleDefine.Attr.hp);
                    long maxHp = monster.GetAttr(BattleDefine.Attr.max_hp);
                    // Boss HP ratio rounded to 4 decimals, e.g. 2500 of 10000 gives 0.25.
                    battleReportData["BOSS血量比"] = AlgoPartUtils.ReservedDecimal(hp * 1f / maxHp, 4);
                    break;
                }
            }
            return ReportToJson(battleReportData);
        }

        public string BuildSingleGuildChallengeBattleData()
        {
            LuaTable battleReportData = BuildSingleBaseReportData();
            // Long values go through SetLuaTableInt rather than direct assignment.
            LuaTableUtils.SetLuaTableInt(battleReportData, "累计伤害", battleResultProxy.GetGuildChallengeDmgCount());
            LuaTableUtils.SetLuaTableInt(battleReportData, "剩余血量", battlePvpProxy.GetSelfLife());
            LuaTableUtils.SetLuaTableInt(battleReportData, "血量上限", battlePvpProxy.GetSelfMaxLife());
            LuaTableUtils.SetLuaTableInt(battleReportData, "初始血量上限", battlePvpProxy.selfInitMaxLife);
            return ReportToJson(battleReportData);
        }

        public string BuildSinlgeWeekChallengeBattleData(int settleGateId)
        {
            LuaTable battleReportData = BuildSingleBaseReportData();
            battleReportData["波次"] = settleGateId;
            battleReportData["火种"] = this.battleProxy.GetWeekChallengeScore();
            // Only the first two extra args are reported as totems, each as [key, val]; a missing
            // one is written as [0, 0] so both keys are always present.
            var extraArgs = this.battleProxy.enterData.extra_args;
            if (extraArgs.Count > 0)
            {
                LuaTable totemData = ctx.LuaState.NewTable(0, 0);
                totemData[1] = extraArgs[0].key;
                LuaTableUtils.SetLuaTableInt(totemData, 2, extraArgs[0].val);
                battleReportData["额外图腾1"] = totemData;
            }
            else
            {
                LuaTable totemData = ctx.LuaState.NewTable(0, 0);
                totemData[1] = 0;
                totemData[2] = 0;
                battleReportData["额外图腾1"] = totemData;
            }
            if (extraArgs.Count > 1)
            {
                LuaTable totemData = ctx.LuaState.NewTable(0, 0);
                totemData[1] = extraArgs[1].key;
                LuaTableUtils.SetLuaTableInt(totemData, 2, extraArgs[1].val);
                battleReportData["额外图腾2"] = totemData;
            }
            else
            {
                LuaTable totemData = ctx.LuaState.NewTable(0, 0);
                totemData[1] = 0;
                totemData[2] = 0;
                battleReportData["额外图腾2"] = totemData;
            }
            return ReportToJson(battleReportData);
        }

        public string BuildSinlgeTowerBattleData(int settleGateId)
        {
            LuaTable battleReportData = BuildSingleBaseReportData();
            battleReportData["波次"] = settleGateId;
            int battleRogueNum = 0;
            int strengthenRogueNum = 0;
            int extraRogueNum = 0;
            // Every obtained rogue is classified by tag: tag 2 counts as 上阵, tag 4 as 额外, any
            // other tag as 强化; tags [2,2,4,1] give 2, 1 and 1.
            foreach (int rogueId in this.battleRogueCtrl.getRogueDataList)
            {
                RogueInfo rogueInfo = this.battleRogueCtrl.GetRogueConfig(rogueId);
                if (rogueInfo.tag == 2)
                {
                    battleRogueNum++;
                }
                else if (rogueInfo.tag == 4)
                {
                    extraRogueNum++;
                }
                else
                {
                    strengthenRogueNum++;
                }
            }
            battleReportData["BD塔上阵词条数"] = battleRogueNum;
            battleReportData["BD塔强化词条数"] = strengthenRogueNum;
            battleReportData["BD塔额外词条数"] = extraRogueNum;
            return ReportToJson(battleReportData);
        }

        /// <summary>
        /// Shared base of every single-mode report: timing, counters, rogue and silver data,
        /// per-hero plain and real damage for the round and for the battle, live attributes, the
        /// strategy role (国王), rampart, HP ranges, monster blocking, pause statistics, rampart
        /// skills and mounts. Callers add mode-specific keys before serializing.
        /// </summary>
        public LuaTable BuildSingleBaseReportData()
        {
            LuaTable battleReportData = ctx.LuaState.NewTable(0, 0);
            battleReportData["时间"] = Mathf.FloorToInt(this.battleLockStepCtrl.GetAccumulatedTime() / 1000);
            battleReportData["真实时间"] = Mathf.FloorToInt((int)((Game.Logic.Utils.GetTimeInMillisecond() - battleEnterCtrl.enterBattleTime) / 1000L));
            battleReportData["是否使用GM"] = BattleDefine.isUseDebugAction ? 1 : 0;
            battleReportData["召唤英雄次数"] = this.totalHeroBuyCount;
            battleReportData["合成英雄次数"] = this.totalMergeCount;
            battleReportData["强化购买次数"] = this.rogueBuyCount;
            // BD and silver fields are built the same way as in the cooperative report.
            battleReportData["BD总数"] = this.battleRogueCtrl.useRogueDataList.Count;
            int rogueValue = 0;
            LuaTable useRogueList = ctx.LuaState.NewTable(0, 0);
            for (int rogueIndex = 1; rogueIndex <= this.battleRogueCtrl.useRogueDataList.Count; rogueIndex++)
            {
                RogueUseElement rogueElement = this.battleRogueCtrl.useRogueDataList[rogueIndex - 1];
                RogueInfo rogueInfo;
                if (DT.RogueData.data_rogue_data.TryGetValue(rogueElement.rogueId, out rogueInfo))
                {
                    rogueValue++;
                }
                useRogueList[rogueIndex] = rogueElement.rogueId;
            }
            battleReportData["通用词条数"] = rogueValue;
            battleReportData["BD选择情况"] = useRogueList;
            battleReportData["BD选择详情"] = LuaTableUtils.Int2dList2ArrayTable(aryRogueSelectData);
            LuaTable spUseTable = ctx.LuaState.NewTable(0, 0);
            spUseTable[1] = this.spUseData[1];
            spUseTable[2] = this.spUseData[2];
            spUseTable[3] = this.battleProxy.GetExistSp();
            battleReportData["银币情况"] = spUseTable;
            LuaTable aryShareRewardTable = ctx.LuaState.NewTable(0, 0);
            aryShareRewardTable["精英"] = LuaTableUtils.IntList2ArrayTable(lotteryDatas[1]);
            aryShareRewardTable["BOSS"] = LuaTableUtils.IntList2ArrayTable(lotteryDatas[2]);
            battleReportData["宝箱奖励情况"] = aryShareRewardTable;
            LuaTableUtils.SetLuaTableInt(battleReportData, "真实伤害统计", battleResultProxy.realTotalDmg);
            LuaTableUtils.SetLuaTableInt(battleReportData, "实际伤害统计", battleResultProxy.totalDmg);

            int selfGroupIndex = battlePvpProxy.groupIndex;

            // 己方数据
            Dictionary<int, long> selfDicHeoroBaseIdDmgValue = new Dictionary<int, long>();
            Dictionary<int, long> selfDicHeoroBaseIdRealDmgValue = new Dictionary<int, long>();
            Dictionary<int, long> selfDicHeoroBaseIdRoundDmgValue = new Dictionary<int, long>();
            Dictionary<int, long> selfDicHeoroBaseIdRoundRealDmgValue = new Dictionary<int, long>();
            // Round totals come from dicGroupIndexRoundTotalDmg and
            // dicGroupIndexRoundRealTotalDmg, battle totals from the non-round dictionaries; each
            // ratio below uses its matching total.
            long selfTotalDmg = battleResultProxy.dicGroupIndexTotalDmg[selfGroupIndex];
            long selfRealTotal = battleResultProxy.dicGroupIndexRealTotalDmg[selfGroupIndex];
            long selfRoundTotal = battleResultProxy.dicGroupIndexRoundTotalDmg[selfGroupIndex];
            long selfRoundRealTotal = battleResultProxy.dicGroupIndexRoundRealTotalDmg[selfGroupIndex];

            int selfMvpBaseId = 0;
            long selfMaxDmg = 0;
            // MVP is the own hero with the highest real damage over the whole battle; ties keep
            // the first.
            foreach (BattleResultRoundInfo item in battleResultProxy.heroAllDmgs[selfGroupIndex])
            {
                int baseId = item.baseId;
                long value = item.dmgValue;
                long realValue = item.realDmgValue;
                selfDicHeoroBaseIdDmgValue[baseId] = value;
                selfDicHeoroBaseIdRealDmgValue[baseId] = realValue;

                // 计算mvp
                if (realValue > selfMaxDmg)
                {
                    selfMaxDmg = realValue;
                    selfMvpBaseId = baseId;
                }
            }
            battleReportData["MVP"] = selfMvpBaseId;
            // Round damage is read from heroRoundDmgs and stored separately so each hero row can
            // show both round and battle figures.
            foreach (BattleResultRoundInfo item in this.battleResultProxy.heroRoundDmgs[selfGroupIndex])
            {
                int baseId = item.baseId;
                long value = item.dmgValue;
                long realValue = item.realDmgValue;
                selfDicHeoroBaseIdRoundDmgValue[baseId] = value;
                selfDicHeoroBaseIdRoundRealDmgValue[baseId] = realValue;
            }

            
            LuaTable selfBattleHeroData = ctx.LuaState.NewTable(0, 0);
            int heroKeyIndex = 0;
            // One row per entered role, keyed hero1, hero2 and so on; absent damage values default
            // to 0.
            foreach(KeyValuePair<int, BattleHeroAttr> kv in this.battleProxy.enterRoleAttr)
            {
                heroKeyIndex++;
                BattleHeroAttr hero = kv.Value;
                int baseId = hero.baseId;
                selfDicHeoroBaseIdRoundDmgValue.TryGetValue(baseId, out var roundDmgValue);
                selfDicHeoroBaseIdRoundRealDmgValue.TryGetValue(baseId, out var roundRealDmgValue);
                selfDicHeoroBaseIdDmgValue.TryGetValue(baseId, out var dmgValue);
                selfDicHeoroBaseIdRealDmgValue.TryGetValue(baseId, out var realDmgValue);
                
                LuaTable selfHeroData = ctx.LuaState.NewTable(0,0);
                selfHeroData["heroId"] = baseId;
                selfHeroData["名字"] = hero.config.name;
                selfHeroData["等级"] = hero.baseData.step;
                LuaTableUtils.SetLuaTableInt(selfHeroData, "本轮输出量", roundDmgValue);
                // E.g. 150 round damage of a 600 round total gives 0.25; a 0 total gives 0.
                selfHeroData["本轮输出比"] = AlgoPartUtils.ReservedDecimal((selfRoundTotal != 0) ? roundDmgValue / (double)selfRoundTotal : 0, 4);
                LuaTableUtils.SetLuaTableInt(selfHeroData, "本轮真实输出量", roundRealDmgValue);
                selfHeroData["本轮真实输出比"] = AlgoPartUtils.ReservedDecimal((selfRoundRealTotal != 0) ? roundRealDmgValue / (double)selfRoundRealTotal : 0, 4);
                LuaTableUtils.SetLuaTableInt(selfHeroData, "总输出量", dmgValue);
                selfHeroData["总输出比"] = AlgoPartUtils.ReservedDecimal((selfTotalDmg != 0) ? dmgValue / (double)selfTotalDmg : 0, 4);
                LuaTableUtils.SetLuaTableInt(selfHeroData, "总真实输出量", realDmgValue);
                selfHeroData["总真实输出比"] = AlgoPartUtils.ReservedDecimal((selfRealTotal != 0) ? realDmgValue / (double)selfRealTotal : 0, 4);
                this.battleRogueCtrl.dicHeroRogueNum.TryGetValue(baseId, out var rogueNum);
                selfHeroData["BD数"] = rogueNum;
                LuaTable starHeroTable = ctx.LuaState.NewTable(0, 0);
                BattleLiveHeroElement battleLiveHeroElement = this.battleLiveHeroDataCtrl.GetHeroData(selfGroupIndex, baseId);
                for (int key = 1; key <= battleLiveHeroElement.dicStarHeroNum.Count; key++)
                {
                    starHeroTable[key] = battleLiveHeroElement.dicStarHeroNum[key];
                }
                selfHeroData["场上星数"] = starHeroTable;
                LuaTable selfUseSkillIdData;
                // Skill counts are keyed by the skill id as a string, so the Lua table serializes
                // as a map rather than an array.
                if (!this.dicGroupIndexHeroBaseIdUseSkillIdNum[selfGroupIndex].TryGetValue(baseId, out var dicUseSkillIdData))
                {
                    dicUseSkillIdData = new Dictionary<int, int>();
                }
                selfUseSkillIdData = ctx.LuaState.NewTable(0, 0);
                foreach (var useIdInfo in dicUseSkillIdData)
                {
                    int key = useIdInfo.Key;
                    int val = useIdInfo.Value;
                    selfUseSkillIdData[key.ToString()] = val;
                }
                selfHeroData["技能释放次数"] = selfUseSkillIdData;
                LuaTable battlePropTable = ctx.LuaState.NewTable(0, 0);
                // The pooled list must be released after use; every live own-side entity with this
                // base id that battleChessProxy accepts as valid is listed under its entity id.
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                this.battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(selfGroupIndex, heroList, 0, false);
                foreach (BattleHeroEntity entity in heroList)
                {
                    if (entity.entityData.baseId == baseId && this.battleChessProxy.IsVaildHero(entity.entityData.id))
                    {
                        battlePropTable[entity.entityData.id.ToString()] = GetEntityAttrData(entity);
                    }
                }
                FindHeroEntityPool.Release(heroList);
                selfHeroData["场上属性"] = battlePropTable;
                selfBattleHeroData["hero" + heroKeyIndex.ToString()] = selfHeroData;
            }
            battleReportData["我方英雄"] = selfBattleHeroData;
            // The strategy role's figures are read from the same damage dictionaries by
            // battleEnterCtrl.roleStrategyId, defaulting to 0.
            selfDicHeoroBaseIdRoundDmgValue.TryGetValue(battleEnterCtrl.roleStrategyId, out var selfBossRoundDmgValue);
            selfDicHeoroBaseIdRoundRealDmgValue.TryGetValue(battleEnterCtrl.roleStrategyId, out var selfBossRoundRealDmgValue);
            selfDicHeoroBaseIdDmgValue.TryGetValue(battleEnterCtrl.roleStrategyId, out var selfBossDmgValue);
            selfDicHeoroBaseIdRealDmgValue.TryGetValue(battleEnterCtrl.roleStrategyId, out var selfBossRealDmgValue);
            LuaTable selfBossData = ctx.LuaState.NewTable(0,0);
            // Talent levels are added only to the strategy role's block.
            TalentProxy talentProxy = Facade.GetProxy<TalentProxy>();
            selfBossData["小天赋等级"] = talentProxy.GetSmallTalent();
            selfBossData["大天赋等级"] = talentProxy.GetBigTalent();
            LuaTableUtils.SetLuaTableInt(selfBossData, "本轮输出量", selfBossRoundDmgValue);
            selfBossData["本轮输出比"] = AlgoPartUtils.ReservedDecimal((selfRoundTotal != 0) ? selfBossRoundDmgValue / (double)selfRoundTotal : 0, 4);
            LuaTableUtils.SetLuaTableInt(selfBossData, "本轮真实输出量", selfBossRoundRealDmgValue);
            selfBossData["本轮真实输出比"] = AlgoPartUtils.ReservedDecimal((selfRoundRealTotal != 0) ? selfBossRoundRealDmgValue / (double)selfRoundRealTotal : 0, 4);
            LuaTableUtils.SetLuaTableInt(selfBossData, "总输出量", selfBossDmgValue);
            selfBossData["总输出比"] = AlgoPartUtils.ReservedDecimal((selfTotalDmg != 0) ? selfBossDmgValue / (double)selfTotalDmg : 0, 4);
            LuaTableUtils.SetLuaTableInt(selfBossData, "总真实输出量", selfBossRealDmgValue);
            selfBossData["总真实输出比"] = AlgoPartUtils.ReservedDecimal((selfRealTotal != 0) ? selfBossRealDmgValue / (double)selfRealTotal : 0, 4);
            
            LuaTable selfBossUseSkillIdData = ctx.LuaState.NewTable(0,0);
            if (!this.dicGroupIndexHeroBaseIdUseSkillIdNum[selfGroupIndex].TryGetValue(battleEnterCtrl.roleStrategyId, out var selfBossDicUseSkillIdData))
            {
                selfBossDicUseSkillIdData = new Dictionary<int, int>();
            }
            foreach (KeyValuePair<int, int> item in selfBossDicUseSkillIdData)
            {                    
                int key = item.Key;
                int val = item.Value;
                selfBossUseSkillIdData[key.ToString()] = val;
            }
            selfBossData["技能释放次数"] = selfBossUseSkillIdData;
            // Live attributes of the strategy role come from battleChessProxy for the own group.
            BattleRoleStrategyEntity selfEntity = battleChessProxy.GetRoleStrategyEntity(selfGroupIndex);
            selfBossData["场上属性"] = GetEntityAttrData(selfEntity);
            battleReportData["我方国王"] = selfBossData;
            battleReportData["初始城墙属性"] = LuaTableUtils.IntLong2ArrayTable(initRampartData);
            // Refreshed just before serialization so 当前城墙属性 matches the report time.
            ReportRampartData();
            battleReportData["当前城墙属性"] = LuaTableUtils.IntLong2ArrayTable(rampartData);

            //召唤物血量
            LuaTable luaHeroSummonMonsterHp = ctx.LuaState.NewTable(0, 0);
            // Each summon base id maps to [min, max] attribute HP.
            foreach (KeyValuePair<int, BattleReportUnitHpData> kv in dicHeroSummonUnitHpData)
            {
                int baseId = kv.Key;
                BattleReportUnitHpData hpData = kv.Value;
                LuaTable jsonHpData = ctx.LuaState.NewTable(0, 0);
                LuaTableUtils.SetLuaTableInt(jsonHpData, 1, hpData.minAttrHp);
                LuaTableUtils.SetLuaTableInt(jsonHpData, 2, hpData.maxAttrHp);
                luaHeroSummonMonsterHp[baseId.ToString()] = jsonHpData;
            }
            battleReportData["召唤物血量"] = luaHeroSummonMonsterHp;

            LuaTable dicMonsterHp = ctx.LuaState.NewTable(0, 0);
            foreach (KeyValuePair<int, Dictionary<int, BattleReportUnitHpData>> kv in dicGateMonsterHpData)
            {
                int gateId = kv.Key;
                var dicMonsterInGateHp = kv.Value;
                LuaTable luaGateData = ctx.LuaState.NewTable(0, 0);
                foreach (KeyValuePair<int, BattleReportUnitHpData> data in dicMonsterInGateHp)
                {
                    int baseId = data.Key;
                    BattleReportUnitHpData hpData =  data.Value;
                    // When all four HP values match, the monster is written as one number;
                    // otherwise as [minAttr, maxAttr, minFunc, maxFunc]. HP always 800 gives 800,
                    // while attribute 800 to 900 with function 1000 gives [800,900,1000,1000].
                    if (hpData.minAttrHp == hpData.maxAttrHp && hpData.minAttrHp == hpData.minFunctionHp 
                    && hpData.minAttrHp == hpData.maxFunctionHp )
                    {
                        LuaTableUtils.SetLuaTableInt(luaGateData, baseId.ToString(), hpData.minAttrHp);
                    }
                    else
                    {
                        LuaTable jsonHpData = ctx.LuaState.NewTable(0, 0);
                        LuaTableUtils.SetLuaTableInt(jsonHpData, 1, hpData.minAttrHp);
                        LuaTableUtils.SetLuaTableInt(jsonHpData, 2, hpData.maxAttrHp);
                        LuaTableUtils.SetLuaTableInt(jsonHpData, 3, hpData.minFunctionHp);
                        LuaTableUtils.SetLuaTableInt(jsonHpData, 4, hpData.maxFunctionHp);
                        luaGateData[baseId.ToString()] = jsonHpData;
                    }
                }
                dicMonsterHp[gateId.ToString()] = luaGateData;
            }
            battleReportData["怪物血量"] = dicMonsterHp;
            
            // 战报给策划显示出来怪物阻塞信息
            LuaTable dicColMonsterNum = ctx.LuaState.NewTable(0, 0); // 用于记录每列的怪物数量 dicColMonsterNum[col]
            LuaTable dicRowMonsterNum = ctx.LuaState.NewTable(0, 0); // 用于记录每行的怪物数量 dicRowMonsterNum[row]
            LuaTable dicOverflowSkillData = ctx.LuaState.NewTable(0, 0); // 记录当前最新绝对未释放怪物技能的数据信息
            LuaTable dicOverflowSkillNum = ctx.LuaState.NewTable(0, 0); // 记录当前绝对未释放怪物技能的数量 dicOverflowSkillData[skillId]
            // Applied to every monster of both groups: counts monsters per grid column and row,
            // skipping 0, and records skills whose timers have run past their configured limits. A
            // missing Lua key reads as null, which starts a count at 1.
            Action<BattleBaseEntity> updateNewMonsterBlockData = (entity) =>    //统计每个怪物所处的列和行
            {
                // Column and row come from the grid the monster currently stands on.
                ColRow gridRowCol = battleLevelProxy.GetGridColRow(entity.curGrid);
                int col = gridRowCol.col;
                int row = gridRowCol.row;
                if (col != 0)
                {
                    if (dicColMonsterNum[col] == null)
                    {
                        dicColMonsterNum[col] = 1;
                    }
                    else
                    {
                        dicColMonsterNum[col] = Convert.ToInt32(dicColMonsterNum[col]) + 1;
                    }

                }
                if (row != 0)
                {
                    if (dicRowMonsterNum[row] == null)
                    {
                        dicRowMonsterNum[row] = 1;
                    }
                    else
                    {
                        dicRowMonsterNum[row] = Convert.ToInt32(dicRowMonsterNum[row]) + 1;
                    }
                }
                // Skills are walked by 1-based slot index, which is also the key used for the
                // detail records below.
                for (int skillIndex = 1; skillIndex <= entity.actionSkills.Items().Count; skillIndex++)
                {
                    GeometryEntitySkill skill = entity.actionSkills.Items()[skillIndex - 1];
                    // 只要技能由于变身导致绝对未释放，则进行抛出战报
                    if ((skill.coolingTime > skill.GetConfig().cooling_time && skill.coolingTime > skill.GetConfig().pre_cooling_time) || skill.waitTime > skill.GetConfig().interval_time)
                    {
                        // Triggered when the cooling timer exceeds both the configured cooldown
                        // and pre-cooldown, or the wait timer exceeds the interval; the count per
                        // skill id keeps rising for every such case.
                        string skillIdKey = skill.skillId.ToString();
                        if (dicOverflowSkillData[skillIdKey] == null)
                        {
                            dicOverflowSkillData[skillIdKey] = ctx.LuaState.NewTable(0, 0);
                        }
                        if (dicOverflowSkillNum[skillIdKey] == null)
                        {
                            dicOverflowSkillNum[skillIdKey] = 0;
                        }
                        dicOverflowSkillNum[skillIdKey] = Convert.ToInt32(dicOverflowSkillNum[skillIdKey]) + 1;
                        // Only the first ten occurrences per skill id write details, stored by
                        // slot index, so a later monster with the same skill in the same slot
                        // overwrites the earlier record.
                        if (Convert.ToInt32(dicOverflowSkillNum[skillIdKey]) <= 10)
                        {
                            LuaTable oneSkillData = ctx.LuaState.NewTable(0, 0);
                            oneSkillData[1] = skill.GetConfig().cooling_time;
                            oneSkillData[2] = skill.coolingTime;
                            oneSkillData[3] = skill.GetConfig().interval_time;
                            oneSkillData[4] = skill.waitTime;
                            ((LuaTable)dicOverflowSkillData[skillIdKey])[skillIndex] = oneSkillData;
                        }
                    }
                }
            };
            // The pooled list is filled with own-group monsters, cleared, refilled with opponent
            // monsters, then returned to the pool.
            List<BattleNpcEntity> monsterList = FindNpcEntityPool.Get();
            this.battleEntityProxy.GetMonsterListByGroupIndex<BattleNpcEntity>(this.battlePvpProxy.groupIndex, monsterList, BattleDefine.EntityGroup.ignore, 0);
            foreach (var monster in monsterList)
            {
                updateNewMonsterBlockData(monster);
            }
            monsterList.Clear();
            this.battleEntityProxy.GetMonsterListByGroupIndex<BattleNpcEntity>(this.battlePvpProxy.pkGroupIndex, monsterList, BattleDefine.EntityGroup.ignore, 0);
            foreach (var monster in monsterList)
            {
                updateNewMonsterBlockData(monster);
            }
            FindNpcEntityPool.Release(monsterList);

            battleReportData["列怪物数"] = dicColMonsterNum;
            battleReportData["行怪物数"] = dicRowMonsterNum;
            battleReportData["怪物异常冷却技能"] = dicOverflowSkillData;
            battleReportData["怪物异常冷却技能数量"] = dicOverflowSkillNum;

            // Pause time and count are copied per wave from battlePvpCtrl, with totals alongside.
            LuaTable dicGatePauseTime = ctx.LuaState.NewTable(0, 0); // 键：波次，值：暂停总时间
            LuaTable dicGatePauseNum = ctx.LuaState.NewTable(0, 0); // 键：波次，值：暂停总次数
            foreach (var item in battlePvpCtrl.dicGatePauseTime)
            {
                LuaTableUtils.SetLuaTableInt(dicGatePauseTime, item.Key, item.Value);
            }
            foreach (var item in battlePvpCtrl.dicGatePauseNum)
            {
                LuaTableUtils.SetLuaTableInt(dicGatePauseNum, item.Key, item.Value);
            }
            LuaTableUtils.SetLuaTableInt(battleReportData, "暂停总时间", battlePvpCtrl.pauseAllTime);
            battleReportData["波次暂停时间"] = dicGatePauseTime;
            battleReportData["暂停总次数"] = battlePvpCtrl.pauseAllNum;
            battleReportData["波次暂停次数"] = dicGatePauseNum;

            // 己方机关数据
            LuaTable myRampartTable = ctx.LuaState.NewTable(0, 0);
            // Own rampart tables get damage fields written in place, as in the cooperative report.
            Dictionary<int, LuaTable> myRampartDamageData = this.dicGroupIndexAryDefenseData[selfGroupIndex];
            int myRampartIndex = 0;
            foreach (var item in myRampartDamageData)
            {
                LuaTable rampartData = item.Value;
                myRampartIndex++;
                int defenseId = Convert.ToInt32(rampartData["id"]);
                BattleResultRoundInfo roundInfo;
                if (this.battleResultProxy.dicDefenseAllDmg[selfGroupIndex].TryGetValue(defenseId, out roundInfo))
                {
                    LuaTableUtils.SetLuaTableInt(rampartData, "总输出量", roundInfo.dmgValue);
                    rampartData["总输出比"] = AlgoPartUtils.ReservedDecimal((selfTotalDmg != 0) ? roundInfo.dmgValue / (double)selfTotalDmg : 0, 4);
                    LuaTableUtils.SetLuaTableInt(rampartData, "总真实输出量", roundInfo.realDmgValue);
                    rampartData["总真实输出比"] = AlgoPartUtils.ReservedDecimal((selfRealTotal != 0) ? roundInfo.realDmgValue / (double)selfRealTotal : 0, 4);
                }
                myRampartTable["机关" + myRampartIndex.ToString()] = rampartData;
            }
            battleReportData["我方机关"] = myRampartTable;

            // 己方坐骑数据
            LuaTable myMountTable = ctx.LuaState.NewTable(0, 0);
            // The mount table is attached before it is filled; because the report keeps a
            // reference to the same Lua table, the entries added afterwards still appear.
            battleReportData["我方坐骑"] = myMountTable;
            Dictionary<int, LuaTable> myMountDamageData = this.dicGroupIndexAryMountData[selfGroupIndex];
            int myMountIndex = 0;
            foreach (var item in myMountDamageData)
            {
                LuaTable rampartData = item.Value;
                myMountIndex++;
                myMountTable["坐骑" + myMountIndex.ToString()] = rampartData;
            }

            // When skill tree 13000 exists and its node 43 carries params, four integer params are
            // copied into 风法行为树, each defaulting to 0 when absent.
            SkillTreeInfo skillInfo = battleConfigProxy.Get_SkillTree(13000);
            if(skillInfo != null)
            {
                Dictionary<string, DynamicValueInfo> param = skillInfo.nodes[43].param;
                if (param != null)
                {
                    LuaTable dicIceWindBT = ctx.LuaState.NewTable(0, 0);
                    battleReportData["风法行为树"] = dicIceWindBT;
                    dicIceWindBT["attackInterval"] = ConfigUtils.GetParamInt(param,"attackInterval",0);
                    dicIceWindBT["lastingTime"] =  ConfigUtils.GetParamInt(param,"lastingTime",0);
                    dicIceWindBT["moveSpeed"] = ConfigUtils.GetParamInt(param,"moveSpeed",0);
                    dicIceWindBT["secondMoveSpeed"] = ConfigUtils.GetParamInt(param,"secondMoveSpeed",0);
                }
            }
            return battleReportData;
        }

        /// <summary>
        /// Builds one unit's attribute block: id, star, base and total attack and attack speed, one
        /// row per skill [id, base rate, final rate, cooldown, remaining wait, uses], and for
        /// heroes the star multiplier table.
        /// </summary>
        private LuaTable GetEntityAttrData(BattleBaseEntity entity)
        {
            LuaTable dicEntityData = ctx.LuaState.NewTable(0, 0);
            dicEntityData["ID"] = entity.entityData.id;
            dicEntityData["星级"] = entity.entityData.step;
            LuaTableUtils.SetLuaTableInt(dicEntityData, "基础攻击", entity.GetBaseAttr(BattleDefine.Attr.phy_atk));
            LuaTableUtils.SetLuaTableInt(dicEntityData, "总攻击", entity.GetTotalAttr(BattleDefine.Attr.phy_atk));
            LuaTableUtils.SetLuaTableInt(dicEntityData, "基础攻速", entity.GetBaseAttr(BattleDefine.Attr.atk_speed));
            LuaTableUtils.SetLuaTableInt(dicEntityData, "总攻速", entity.GetTotalAttr(BattleDefine.Attr.atk_speed));
            LuaTable aryHeroSkillData = ctx.LuaState.NewTable(0, 0);
            dicEntityData["技能属性"] = aryHeroSkillData;
            int index = 0;
            foreach (GeometryEntitySkill skill in entity.actionSkills.Items())
            {
                index++;
                int skillId = skill.skillId;
                // Refreshes showNeedWaitTime before it is read for interval-based skills.
                skill.ComputeShowWaitTime();
                int cd = 0;
                int needWaitTime = 0;
                // Cooldown-based skills report cooling_time and the live cooling time; skills
                // without cooldown fall back to interval_time and the shown wait; a skill with
                // neither reports 0 and 0.
                if (skill.GetConfig().cooling_time != 0)
                {
                    cd = skill.GetConfig().cooling_time;
                    needWaitTime = skill.GetCoolingTime();
                }
                else if (skill.GetConfig().interval_time != 0)
                { //如果是cd等于0的技能，且使用间隔时间触发需设置
                    cd = skill.GetConfig().interval_time;
                    needWaitTime = skill.showNeedWaitTime;
                }
                long dmgRate = skill.GetConfig().dmg_factor;
                // 英雄星级加成
                if (entity.IsHero())
                {
                    // The hero's star damage ratio scales the base rate divided by 100000, e.g.
                    // dmg_factor 20000 with ratio 120000 gives 24000.
                    int starDmgRatio = battlePvpProxy.GetHeroStarDmgRatio(entity.entityData.groupIndex, entity.entityData.baseId, entity.entityData.step);
                    dmgRate = IntMath.Divide(dmgRate * starDmgRatio, 100000);
                }
                long finalDmgRate = dmgRate;
                // 技能额外倍率叠加
                int skillExtraDmgFactor = (entity.GetSkillExtraDmgFactor(skillId) == 0) ? 1000 : entity.GetSkillExtraDmgFactor(skillId);
                // 技能总倍率加成（英雄，召唤物）
                int skillTotalDmgFactor = (entity.GetSkillTotalDmgFactor(skillId) == 0) ? 1000 : entity.GetSkillTotalDmgFactor(skillId);
                //英雄额外伤害系数
                int heroExDmgFactor = (entity.IsHero()) ? ((BattleHeroEntity)entity).GetHeroExtraDmgFactor() : 1000;
                // The three per-mille factors, with 0 treated as a neutral 1000, apply in
                // sequence: 24000 with extra 1100 gives 26400, total 1000 keeps 26400, hero factor
                // 1500 gives 39600.
                finalDmgRate = IntMath.Divide(finalDmgRate * skillExtraDmgFactor, 1000);
                finalDmgRate = IntMath.Divide(finalDmgRate * skillTotalDmgFactor, 1000);
                finalDmgRate = IntMath.Divide(finalDmgRate * heroExDmgFactor, 1000);

                // Use counts come from the per-entity counters, defaulting to 0 for an entity or
                // skill never recorded.
                int useNum = 0;
                if (dicHeroEntityIdUseSkillIdNum.ContainsKey(entity.entityData.id))
                {
                    dicHeroEntityIdUseSkillIdNum[entity.entityData.id].TryGetValue(skillId, out useNum);
                }
                LuaTable oneSkillLuaData = ctx.LuaState.NewTable(0, 0);
                LuaTableUtils.SetLuaTableInt(oneSkillLuaData, 1, skillId);
                LuaTableUtils.SetLuaTableInt(oneSkillLuaData, 2, dmgRate);
                LuaTableUtils.SetLuaTableInt(oneSkillLuaData, 3, finalDmgRate);
                LuaTableUtils.SetLuaTableInt(oneSkillLuaData, 4, cd);
                LuaTableUtils.SetLuaTableInt(oneSkillLuaData, 5, needWaitTime);
                LuaTableUtils.SetLuaTableInt(oneSkillLuaData, 6, useNum);
                aryHeroSkillData[index] = oneSkillLuaData;
            }
            if (entity.IsHero())
            {
                // The hero table holds hero_dmg_rate followed by column 1 of the first four
                // star_atk_factor rows, so the config must have at least four rows of two entries.
                int[][] starRates = ((BattleHeroEntity)entity).GetConfigData().star_atk_factor;
                LuaTable dicStarRateData = ctx.LuaState.NewTable(0, 0);
                dicStarRateData[1] = ((BattleHeroEntity)entity).GetConfigData().hero_dmg_rate;
                dicStarRateData[2] = starRates[0][1];
                dicStarRateData[3] = starRates[1][1];
                dicStarRateData[4] = starRates[2][1];
                dicStarRateData[5] = starRates[3][1];
                dicEntityData["倍率属性"] = dicStarRateData;
            }
            return dicEntityData;
        }

        /// <summary>
        /// The timer advances while arena reporting is enabled. Once it passes
        /// arnaReportFrameLength (2000) it resets to 0 and sends a snapshot with action type none.
        /// For example, with delta 33 the snapshot fires on the tick that takes the counter past
        /// 2000.
        /// </summary>
        public void Update(int delta) {
            if (this.isNeedReportArenaData
                && this.curArnaReportFrameLength >= 0
            ) {
                // Delta accumulates only while arena reporting is on; ClearArenaReportData and
                // every non-none action restart it from 0.
                this.curArnaReportFrameLength += delta;
                if (this.curArnaReportFrameLength > this.arnaReportFrameLength) {
                    this.curArnaReportFrameLength = 0;
                    this.BuildReportRobotData(BattleDefine.RobotReportActionType.none);
                }
            }
        }

        /// <summary>
        /// Returns the arena path to its disabled state; the fresh report object also discards the
        /// per-defense counters kept in its actArgs.
        /// </summary>
        private void ClearArenaReportData() {
            this.dicCareerDmgIncreaseList = new Dictionary<int, LuaTable>();
            this.curArnaReportFrameLength = 0;
            this.isNeedReportArenaData = false;
            this.beginGridCount = 0;
            this.careerDmgIncreaseList = null;
            this.canMergeHeroList.Clear();
            this.aryCanMergeHeroList = null;
            this.reportData = new BattleReportRobotData();
            this.synthesisDecisionData = ctx.LuaState.NewTable(0, 0);
            this.dicSituationAnalysis = ctx.LuaState.NewTable(0, 0);
            this.arySelectedBdList = null;
            this.arenaResult = BattleDefine.BattleResult.none;
        }

        /// <summary>
        /// True only for arena PVP when the arena data's arenaData value is a rank from 1 through
        /// reportAreanDataRank and the role's platform equals the fixed string with zone id between
        /// 1 and 1050; every other case, including missing arena data, returns false.
        /// </summary>
        public bool GetIsNeedReportArenaData() {
            if (this.battleProxy.IsArenaPvp()) {
                LuaTable arenaData = Facade.GetProxy<ArenaProxy>().GetArenaData();
                if (arenaData != null) {
                    if (arenaData["arenaData"] != null
                        && Convert.ToInt32(arenaData["arenaData"]) <= this.reportAreanDataRank
                        && Convert.ToInt32(arenaData["arenaData"]) > 0) {
                        RoleInfo roleInfo = RoleManager.Instance.RoleData;
                        if (roleInfo.platform == "cyly" 
                            && roleInfo.zone_id >= 1 && roleInfo.zone_id <= 1050) 
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        // 每次战斗开始前初始化数据
        private void InitArenaReportData() {
            this.arenaReportUrl = "https://ap-shanghai.cls.tencentcs.com/track?topic_id=YOUR_TOPIC_ID";
            // Evaluated once per battle; when false, every robot reporting method returns early
            // and the fields below keep their cleared values.
            this.isNeedReportArenaData = this.GetIsNeedReportArenaData();
            if (this.isNeedReportArenaData) {
                this.reportData = new BattleReportRobotData();
                this.dicCareerDmgIncreaseList = new Dictionary<int, LuaTable>();
                this.synthesisDecisionData = ctx.LuaState.NewTable(0, 0);
                this.dicSituationAnalysis = ctx.LuaState.NewTable(0, 0);
                this.arySelectedBdList = ctx.LuaState.NewTable(0, 0);
                this.arenaResult = BattleDefine.BattleResult.none;
                this.myPower = 0;
                this.targetPower = 0;
                this.myDuanWei = 0;
                this.targetDuanWei = 0;
                this.useNewAiModel = -1;
                // Starting point for lasting_time in each later snapshot.
                this.beginReportTime = Game.Logic.Utils.GetTimeInMillisecond();
            }
        }
        // 英雄合并操作后上报，上传从哪个格子合并到哪个格子
        public void ReportArenaMergeAction(int lastGrid, int selectGrid) {
            // Finds the 1-based option whose source grid is the selected grid and whose cost grid
            // is the previous grid; with no match reportOptionId stays 0 and a merge report with
            // act_id 0 is still sent.
            if (this.isNeedReportArenaData) {
                this.GetHeroDataReportList(this.battlePvpProxy.groupIndex);
                List<MergeHeroReportData> reportList = this.GetMergeHeroReportList(this.battlePvpProxy.groupIndex);
                if (reportList != null) {
                    int reportOptionId = 0;
                    for (int i = 1; i <= reportList.Count; i++) {
                        MergeHeroReportData report = reportList[i - 1];
                        if (report.source_hero_grid == selectGrid
                            && report.cost_hero_grid == lastGrid) {
                            reportOptionId = i;
                            break;
                        }
                    }
                    if (reportOptionId < 0) {
                        return;
                    }
                    // Merge reports use the third RobotReportDataType entry, which makes
                    // BuildReportRobotData fill the synthesis decision fields.
                    BuildReportRobotData(BattleDefine.RobotReportActionType.merge, reportOptionId, BattleDefine.RobotReportDataType[3]);
                }
            }
        }

        // 战报机器人上报
        public void BuildReportRobotData(BattleDefine.RobotReportActionType actionType, int actionId = -1, string dataType = "", LuaTable typeData = null) {
            // Fills the shared report object with identity, state, heroes, monster spread,
            // decision data and action fields, then sends it.
            if (!this.isNeedReportArenaData) {
                return;
            }
            this.reportData.chr_id = RoleManager.Instance.RoleData.id;
            this.reportData.server_id = RoleManager.Instance.RoleData.zone_id;
            this.reportData.platform = RoleManager.Instance.RoleData.platform;
            this.reportData.timestamp = Game.Logic.Utils.GetTimeInMillisecond();
            this.reportData.session_id = this.battleProxy.enterData.uuid;
            // Only a null dataType falls back to the first RobotReportDataType entry; the default
            // empty string is sent unchanged.
            this.reportData.data_type = dataType == null ? BattleDefine.RobotReportDataType[1] : dataType;
            this.reportData.win_loss_tags = this.arenaResult;
            LuaTable stateData = ctx.LuaState.NewTable(0, 0);
            stateData["gold"] = this.battleProxy.GetExistSp();
            stateData["round"] = this.battlePvpProxy.curGateId;
            stateData["hp"] = this.battlePvpProxy.GetSelfLife();
            stateData["max_hp"] = this.battlePvpProxy.GetSelfMaxLife();
            stateData["shield"] = this.battlePvpProxy.GetSelfShield();
            stateData["defend"] = this.battleHeroEchoAttributeCtrl.GetSpecAttr(1034, this.battlePvpProxy.groupIndex);
            stateData["grid"] = this.battleLevelProxy.GetGridUnlockCount(this.battlePvpProxy.groupIndex);
            // Power and rank are read once from runDataList keys 1 and 2, which must exist; if the
            // stored power is 0 they are read again on the next report.
            if (this.myPower == 0) { 
                this.myPower = this.battleAiCtrl.runDataList[1].fc;
                this.targetPower = this.battleAiCtrl.runDataList[2].fc;
                this.myDuanWei = this.battleAiCtrl.runDataList[1].dan;
                this.targetDuanWei = this.battleAiCtrl.runDataList[2].dan;
            }
            this.reportData.power = this.myPower;
            this.reportData.target_power = this.targetPower;
            if (this.beginGridCount == 0) {
                this.beginGridCount = this.battleLevelProxy.GetGridUnlockCount(this.battlePvpProxy.groupIndex);
            }
            stateData["hero_cost"] = this.battleProxy.GetNextDrawSp();
            stateData["bd_cost"] = this.battleProxy.GetBuyRoguePrice();
            // Maximum grid count is the grids opened through MultiPlayerOp plus the count captured
            // at the first report.
            stateData["max_grid"] = MultiPlayerOp.Instance.GetMaxOpenGridCount() + this.beginGridCount;
            if (this.useNewAiModel < 0) {
                this.useNewAiModel = this.battleAiCtrl.isGMOpenOldAI ? 0 : 1;
            }
            stateData["use_new_ai"] = this.useNewAiModel;
            
            this.reportData.my_duanwei = this.myDuanWei;
            this.reportData.target_duanwei = this.targetDuanWei;
            // Milliseconds since InitArenaReportData; 0 if the start time was never set.
            stateData["lasting_time"] = this.beginReportTime != 0L ? this.reportData.timestamp - this.beginReportTime : 0L;
            this.reportData.stateData = stateData;
            this.reportData.heroData = this.GetHeroDataReportList(this.battlePvpProxy.groupIndex);
            LuaTable dicGridMonsterDistribution = ctx.LuaState.NewTable(0, 0);
            Dictionary<int, int> dicArenaReportCount = this.battleLevelProxy.GetArenaReportCount();
            int totalMonsters = 0;
            // Each grid's monster count goes under its grid_N_monsters key and into the total.
            foreach (var kv in dicArenaReportCount) {
                int gridIndex = kv.Key;
                int gridMonsterNum = kv.Value;
                dicGridMonsterDistribution[this.reportArenaMonsterKey[gridIndex - 1]] = gridMonsterNum;
                totalMonsters += gridMonsterNum;
            }
            dicGridMonsterDistribution["total_monsters"] = totalMonsters;
            // Density is total monsters per reported grid floored to one decimal: 7 monsters over
            // 3 grids gives 23.33, floored to 23, then 2.3.
            dicGridMonsterDistribution["monster_density"] = (int)Math.Floor((double)totalMonsters/ dicArenaReportCount.Count * 10) / 10f;
            this.reportData.gridMonsterDistribution = dicGridMonsterDistribution;

            // Decision fields are cleared on every report so values from a previous merge or BD
            // choice do not leak into later snapshots; mergeable heroes are always recomputed.
            this.reportData.bdDecisionData = null;
            this.reportData.synthesisDecisionData = this.synthesisDecisionData;
            this.synthesisDecisionData["selected_synthesis"] = null;
            this.synthesisDecisionData["decision_time_ms"] = null;
            this.synthesisDecisionData["situation_analysis"] = null;
            this.synthesisDecisionData["mergeable_heroes"] = this.GetMergeHeroReportList(this.battlePvpProxy.groupIndex);
            // The second data type attaches the caller's table as BD decision data; the third
            // fills the chosen merge option, time since lastMergeHeroTime, free board space
            // (unlocked grids minus heroes on the board) and the current round.
            if (dataType == BattleDefine.RobotReportDataType[2]) {
                this.reportData.bdDecisionData = typeData;
            }
            else if (dataType == BattleDefine.RobotReportDataType[3]) {
                this.synthesisDecisionData["selected_synthesis"] = actionId;
                this.synthesisDecisionData["decision_time_ms"] = this.lastMergeHeroTime != 0 ? Game.Logic.Utils.GetTimeInMillisecond() - this.lastMergeHeroTime : 0L;
                this.dicSituationAnalysis["board_space_available"] = Convert.ToInt32(stateData["grid"]) - this.reportData.heroData.Length;
                this.dicSituationAnalysis["upcoming_waves"] = this.battlePvpProxy.round;
                this.synthesisDecisionData["situation_analysis"] = this.dicSituationAnalysis;
            }
            // Available heroes are listed only when a free draw remains or the held gold covers
            // the next draw price; otherwise the field is null.
            if (this.battleProxy.GetFreeDrawNum() > 0
                || this.battleProxy.GetNextDrawSp() <= Convert.ToInt32(stateData["gold"])) {
                this.reportData.available_heroes = this.battleProxy.enterRoleList;
            }
            else {
                this.reportData.available_heroes = null;
            }
            this.reportData.equipment = this.GetHeroDmgIncrease(this.battlePvpProxy.groupIndex);
            // 动作类型
            this.reportData.act_type = actionType;
            // The action-argument table is created once and then reused, which lets defense
            // activation counts accumulate across reports.
            LuaTable actArgs = this.reportData.actArgs;
            if (actArgs == null) {
                actArgs = GameContext.GetInstance().LuaState.NewTable(0, 0);
                this.reportData.actArgs = actArgs;
            }
            // act_id is kept for merge, rogue, mount, defense and random-change actions; each
            // defense report increments a counter keyed by the defense id as a string, e.g. a
            // third activation of defense 12 stores 3 under 12.
            if (actionType == BattleDefine.RobotReportActionType.merge
                || actionType == BattleDefine.RobotReportActionType.rouge
                || actionType == BattleDefine.RobotReportActionType.mount
                || actionType == BattleDefine.RobotReportActionType.defense 
                || actionType == BattleDefine.RobotReportActionType.randomChange
            ) {
                this.reportData.act_id = actionId;
                if (actionType == BattleDefine.RobotReportActionType.defense) {
                    string defenseActiveKey = actionId.ToString();
                    object activeTimes = actArgs[defenseActiveKey];
                    actArgs[defenseActiveKey] = activeTimes != null ? Convert.ToInt32(activeTimes) + 1 : 1;
                }
            }
            else {
                // 其他类型时为-1
                this.reportData.act_id = -1;
            }
            // Random-change parameters overwrite changeTimes and limitStep on every report in
            // which the element exists.
            Dictionary<string, object> randomChangeHeroData = this.battleHeroEchoAttributeCtrl.GetSkillRandomChangeHeroElem(this.battlePvpProxy.groupIndex);
            if (randomChangeHeroData != null) {
                actArgs["changeTimes"] = ConfigUtils.GetParamInt(randomChangeHeroData, "changeTimes", 0);
                actArgs["limitStep"] = ConfigUtils.GetParamInt(randomChangeHeroData, "limitStep", 0);
            }
            this.reportData.act_args = actArgs;
            this.HttpReportArenaData(this.reportData);
            // A real action restarts the periodic timer, while a none snapshot leaves it to
            // Update.
            if (actionType != BattleDefine.RobotReportActionType.none) {
                this.curArnaReportFrameLength = 0;
            }
        }

        /// <summary>
        /// Each field is appended as &amp;name=value to the base address; LuaTable fields are
        /// serialized through ReportToJson, and bd_decision_data is added only when present.
        /// </summary>
        private void HttpReportArenaData(BattleReportRobotData data) {
            StringBuilder reportSb = new StringBuilder();
            reportSb.Append(string.Format("&timestamp={0}", data.timestamp));
            reportSb.Append(string.Format("&chr_id={0}", data.chr_id));
            reportSb.Append(string.Format("&server_id={0}", data.server_id));
            reportSb.Append("&platform=" + data.platform);
            reportSb.Append("&session_id=" + data.session_id);
            reportSb.Append("&data_type=" + data.data_type);
            reportSb.AppendFormat("&act_args={0}", ReportToJson(data.act_args));
            reportSb.AppendFormat("&act_type={0}", data.act_type);
            reportSb.AppendFormat("&act_id={0}", data.act_id);
            reportSb.AppendFormat("&my_duanwei={0}", data.my_duanwei);
            reportSb.AppendFormat("&target_power={0}", data.target_power);
            reportSb.AppendFormat("&power={0}", data.power);
            reportSb.AppendFormat("&target_duanwei={0}", data.target_duanwei);
            reportSb.Append("&state_data=" + ReportToJson(data.stateData));
            reportSb.Append("&hero_data=" + ReportToJson(data.heroData));
            reportSb.Append("&grid_monster_distribution=" + ReportToJson(data.gridMonsterDistribution));
            if (data.bdDecisionData != null) {
                reportSb.Append("&bd_decision_data=" + ReportToJson(data.bdDecisionData));
            }
            reportSb.Append("&synthesis_decision_data=" + ReportToJson(data.synthesisDecisionData));
            reportSb.Append("&equipment=" + ReportToJson(data.equipment));
            reportSb.Append("&selected_bd_list=" + ReportToJson(this.arySelectedBdList));
            // The request is sent with two callbacks: success receives the response text, and
            // failure also receives the full URL.
            HttpClient client = new HttpClient();
            string finalUrl = this.arenaReportUrl + reportSb.ToString();
            client.SendRequest(finalUrl, (str) => {
                this.OnSuccessCallback(str);
            }, (str) => {
                this.OnFailureCallback(finalUrl, str);
            });
        }

        public void OnSuccessCallback(string str) {
        }

        public void OnFailureCallback(string url, string text) {
        }

        /// <summary>
        /// Rebuilds the option list only when the live hero step list for this group is dirty, then
        /// clears the flag; otherwise it returns the cached list, or a new empty list if nothing
        /// was ever built.
        /// </summary>
        public List<MergeHeroReportData> GetMergeHeroReportList(int groupIndex) {
            // 只有英雄阶段列表改变了才遍历更新
            if (this.battleLiveHeroDataCtrl.GetIsHeroStepListDirty(groupIndex)) 
            {
                // The flag is cleared before the rebuild, so a missing step list returns an empty
                // list and leaves the flag cleared.
                this.battleLiveHeroDataCtrl.SetIsHeroStepListDirty(groupIndex, false);

                var groupIndexAllStepHeroList = this.battleLiveHeroDataCtrl.GetDicStepHeroListByGroupIndex(groupIndex);
                if (groupIndexAllStepHeroList == null) {
                    return new List<MergeHeroReportData>();
                }
                if (this.aryCanMergeHeroList == null) {
                    this.aryCanMergeHeroList = new Dictionary<int, List<MergeHeroReportData>>();
                }

                // 键：groupIndex，值：备选合成英雄列表
                this.aryCanMergeHeroList[groupIndex] = new List<MergeHeroReportData>();
                int optionIndex = 1;
                foreach (var stepKV in groupIndexAllStepHeroList) {
                    Dictionary<int, PrimitiveFifoMap<int,int>> theStepAllHeroDic = stepKV.Value;
                    foreach (var heroIdMap in theStepAllHeroDic) {
                        int step = heroIdMap.Key;
                        PrimitiveFifoMap<int,int> dicHeroIdEntityId = heroIdMap.Value;

                        // Only groups below step 4 with at least two entities produce options:
                        // every ordered pair of distinct entities is one option, so three matching
                        // heroes give 6, numbered from 1 across the whole group.
                        if (step < 4 && dicHeroIdEntityId.Count > 1) {
                            foreach (var fromItem in dicHeroIdEntityId.Items()) {
                                BattleHeroEntity heroFrom = (BattleHeroEntity)this.battleEntityProxy.GetEntity(fromItem.Value);
                                foreach (var toItem in dicHeroIdEntityId.Items()) {
                                    if (fromItem.Value == toItem.Value) {
                                        continue;
                                    }
                                    BattleBaseEntity toHero = this.battleEntityProxy.GetEntity(toItem.Value);

                                    MergeHeroReportData mergeReport = new MergeHeroReportData();
                                    mergeReport.option_id = optionIndex;
                                    mergeReport.hero_id = heroFrom.GetEntityData().heroId;
                                    mergeReport.step = heroFrom.entityData.step;
                                    mergeReport.source_hero_grid = heroFrom.curGrid;
                                    mergeReport.cost_hero_grid = toHero.curGrid;
                                    this.aryCanMergeHeroList[groupIndex].Add(mergeReport);
                                    optionIndex++;
                                }
                            }
                        }
                    }
                }
            }
            // A group without a cached entry would throw KeyNotFoundException on the following
            // lookup.
            if (this.aryCanMergeHeroList == null) {
                return new List<MergeHeroReportData>();
            }
            return this.aryCanMergeHeroList[groupIndex];
        }

        // 战报整理当前场上英雄数据
        private LuaTable GetHeroDataReportList(int myGroupIndex) {
            // Returns an empty table unless the own hero step list is dirty; this check does not
            // clear the flag.
            LuaTable aryHeroData = ctx.LuaState.NewTable(0, 0);
            if (this.battleLiveHeroDataCtrl.GetIsMyHeroStepListDirty()) {
                List<BattleHeroEntity> list = FindHeroEntityPool.Get();
                this.battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(myGroupIndex, list, 0, false);
                HeroProxy heroProxy = Facade.GetProxy<HeroProxy>();
                for (int i = 0; i < list.Count; i++) {
                    BattleHeroEntity heroEntity = list[i];
                    HeroEntityData entityData = heroEntity.GetEntityData();
                    // hero_level is read from the HeroProxy table's step field, hero_n from the
                    // live hero count, and hero_star from the entity's step; rows start at index
                    // 1.
                    LuaTable heroData = heroProxy.GetHeroByBaseId(entityData.heroId);
                    LuaTable oneHeroData = ctx.LuaState.NewTable(0, 0);
                    oneHeroData["hero_id"] = entityData.heroId;
                    oneHeroData["hero_star"] = entityData.step;
                    oneHeroData["hero_n"] = this.battleLiveHeroDataCtrl.GetHeroData(myGroupIndex, entityData.heroId).heroCount;
                    oneHeroData["hero_level"] = heroData["step"];
                    oneHeroData["hero_position"] = heroEntity.curGrid;
                    aryHeroData[i + 1] = oneHeroData;
                }
                FindHeroEntityPool.Release(list);
            }
            return aryHeroData;
        }

        /// <summary>
        /// Careers outside 1..7 throw KeyNotFoundException.
        /// </summary>
        public KvData.AttrNameToId GetHeroDmgIncreaseAttr(int career) {
            return this.CareerDmgIncreaseDic[career];
        }

        /// <summary>
        /// Career id maps to an attribute id, which KvData.AttrIdToName turns into its name.
        /// </summary>
        public string GetHeroDmgIncreaseAttrName(int career) {
            KvData.AttrNameToId attrName = this.CareerDmgIncreaseDic[career];
            return KvData.AttrIdToName[(int)attrName];
        }

        public LuaTable GetHeroDmgIncrease(int groupIndex) {
            // 遍历 7 个职业增伤属性
            if (!this.dicCareerDmgIncreaseList.ContainsKey(groupIndex)) {
                // For each career 1..7, sums val / 1000 of every echo attribute whose name equals
                // that career's attribute id, e.g. mage entries 150 and 50 give 0.2. The result is
                // cached per group, so later attribute changes appear only after InitData or
                // ClearArenaReportData.
                this.dicCareerDmgIncreaseList[groupIndex] = this.ctx.LuaState.NewTable(0, 0);
                for (int rind = 0; rind < this.CareerDmgIncreaseDic.Count; rind++) {
                    int career = rind + 1;
                    this.dicCareerDmgIncreaseList[groupIndex][career] = 0f;
                    foreach (var attrKv in this.battlePvpProxy.dicGroupIndexEchoAttrList[groupIndex]) {
                        int attrName = attrKv.name;
                        if ((int)this.CareerDmgIncreaseDic[career] == attrName) {
                            int value = attrKv.val;
                            this.dicCareerDmgIncreaseList[groupIndex][career] = (float)this.dicCareerDmgIncreaseList[groupIndex][career] + value / (1000f);
                        }
                    }
                }
            }
            if (!this.dicCareerDmgIncreaseList.ContainsKey(groupIndex)) {
                return ctx.LuaState.NewTable(0, 0);
            }
            return this.dicCareerDmgIncreaseList[groupIndex];
        }

        /// <summary>
        /// Ignored for the opposing group and whenever the list was not created; a rogue with hero
        /// id 0 is recorded with target 1, cost is fixed at 0, and entries append at Length + 1.
        /// </summary>
        public void AddSelectedRogueData(int groupIndex, int rogueId) {
            if (groupIndex != this.battlePvpProxy.groupIndex || this.arySelectedBdList == null) {
                return;
            }
            RogueInfo rogueInfo = this.battleRogueCtrl.GetRogueConfig(rogueId);
            LuaTable rogueData = ctx.LuaState.NewTable(0, 0);
            rogueData["target_hero_id_2"] = rogueInfo.hero_id != 0 ? rogueInfo.hero_id : 1;
            rogueData["cost_2"] = 0;
            rogueData["selected_bd_option_2"] = rogueId;
            this.arySelectedBdList[this.arySelectedBdList.Length + 1] = rogueData;
        }

        //截断挑战
        public void AreanPvpEndResultReport(BattleDefine.BattleResult result) {
            // Stores the result so every later snapshot carries it, then sends an immediate none
            // snapshot.
            if (!this.isNeedReportArenaData) {
                return;
            }
            this.arenaResult = result;
            // 结果确认发生变化时立刻上报一次数据
            this.BuildReportRobotData(BattleDefine.RobotReportActionType.none);
        }

        /// <summary>
        /// Looks up the global LuaTableConverter, its Instance and its ReportToJson function, and
        /// calls it with the instance as the first argument; if any of the three is missing it
        /// returns an empty string.
        /// </summary>
        public static string ReportToJson(LuaTable table) {
            LuaFunction methodFunc = null;
            LuaTable ltcClass = (LuaTable)GameContext.GetInstance().LuaState["LuaTableConverter"];
            if (ltcClass != null) {
                LuaTable instance = (LuaTable)ltcClass["Instance"];
                if (instance != null) {
                    methodFunc = (LuaFunction)instance["ReportToJson"];
                    if (methodFunc != null) {
                        return methodFunc.Invoke<LuaTable, LuaTable, string>(instance, table);
                    }
                }
            }
            return "";
        }
    }
}
