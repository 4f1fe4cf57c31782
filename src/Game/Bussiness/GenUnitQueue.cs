/*
 * Spawns battle monsters for two groups, indexed 1 and 2, in timed batches. Callers add spawn
 * elements with EnQueue and batch sizes with SetMinMergeCount. Each tick, UpdateLogic asks
 * CheckoutGen to move one full batch from a group's in queue to its out queue, then times the head
 * of the out queue and builds the entity through CreateNpcEntity. In pvp, OnMonsterDieEvent is
 * registered as a kill listener in Initialize; it turns each kill into a scaled copy on the
 * opposite group's ping-pong queue, which UpdateLogic releases through CreatePingPongUnit.
 * Initialize must run before UpdateLogic, because it fills the per-group dictionaries that
 * UpdateLogic reads with indexers; ResetData removes the listener again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.BussinessData;
using static Game.BussinessData.DT;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// Keeps all spawn state in instance fields, so one instance serves one battle at a time.
    /// </summary>
    public class GenUnitQueue : GenUnitBase
    {
        /// <summary>
        /// Set only by the static constructor, and only when BattleDefine.isUseMultiGenUnit is
        /// false; in every other case it stays null.
        /// </summary>
        public static GenUnitQueue Instance;

        /// <summary>
        /// Runs once, before the first access to the type, and passes null gate and round data to
        /// the base constructor.
        /// </summary>
        static GenUnitQueue()
        {
            if (!BattleDefine.isUseMultiGenUnit)
            {
                Instance = new GenUnitQueue(null, null);
            }
        }

        /// <summary>
        /// Per-group waiting elements; they stay here until at least one full batch of the current
        /// size has arrived.
        /// </summary>
        private Dictionary<int, Queue<GenUnitElement>> dicInUnitQueue;
        /// <summary>
        /// Per-group batch currently being released, one element at a time from the head.
        /// </summary>
        private Dictionary<int, Queue<GenUnitElement>> dicOutUnitQueue;
        /// <summary>
        /// Per-group pvp respawns created by OnMonsterDieEvent; UpdateLogic releases them
        /// separately from the batch queues.
        /// </summary>
        private Dictionary<int, Queue<GenUnitElement>> dicPingPongQueue;
        /// <summary>
        /// Per-group cursor into unitQueue that picks the current batch size; it advances by one
        /// each time a group's out queue empties.
        /// </summary>
        private Dictionary<int, int> dicId;
        /// <summary>
        /// Read with an indexer in CheckoutGen, so both keys must exist; Initialize creates them as
        /// true, and SetEnabled can switch a group off.
        /// </summary>
        private Dictionary<int, bool> dicEnabled;
        /// <summary>
        /// Maps baseId to the max_hp of the latest own-group monster of that base, written when a
        /// monster spawns for the local side.
        /// </summary>
        public Dictionary<int, long> dicMonsterNoticeData;
        /// <summary>
        /// Kill count per group, raised in OnMonsterDieEvent; the week and tower challenge branches
        /// of UpdateLogic spend it to release monsters early.
        /// </summary>
        private Dictionary<int, int> dicMonsterDieNum;
        /// <summary>
        /// Entity ids of monsters spawned for the side that is not the local one; RemoveRecord and
        /// IsRecordEmpty let callers track when all of them are gone.
        /// </summary>
        private HashSet<int> dicMyMonsterRecord;
        /// <summary>
        /// Batch sizes in the order SetMinMergeCount added them; both groups read the same list,
        /// each through its own dicId cursor.
        /// </summary>
        private List<int> unitQueue;
        public bool isGenning;
        /// <summary>
        /// While true, UpdateLogic uses a wait of 300 for each batch element, and CreateNpcEntity
        /// multiplies hpFactor by fixHp when fixHp is positive.
        /// </summary>
        private bool isKillOut;
        /// <summary>
        /// Timer used by the copCrazyState checks at the end of UpdateLogic; when it runs out, the
        /// current round is marked over.
        /// </summary>
        private bool rainbowStartCal;
        private int rainbowTime;
        private float fixHp;
        private BattleEventParam eventParam;
        private PlayerGuideEventCtrl playerGuideEventCtrl;
        /// <summary>
        /// Grids whose monsters get pushed when a hole-type unit spawns outside cooperative mode;
        /// every entry is also a key of dicbossJumpGrids.
        /// </summary>
        private List<int> bossJumpGrids = new List<int> { 20, 21, 22, 28, 29, 30, 36, 37, 38, 44, 45, 46 };
        /// <summary>
        /// Target grid for each pushed monster, passed to the buff as targetGrid; for example, a
        /// monster on grid 21 is sent to grid 23.
        /// </summary>
        private Dictionary<int, int> dicbossJumpGrids = new Dictionary<int, int> { { 20, 19 }, { 21, 23 }, { 22, 23 }, { 28, 27 }, { 29, 27 }, { 30, 31 }, { 36, 35 }, { 37, 39 }, { 38, 39 }, { 44, 43 }, { 45, 43 }, { 46, 47 } };
        /// <summary>
        /// Cap on gold-dungeon passengers; it equals the length of coinOffsetPos18, the largest
        /// layout.
        /// </summary>
        private int maxCoinPosNum = 18;
        /// <summary>
        /// Passenger offsets, scaled by 0.001 when attached, with 0.2 also taken off z;
        /// {300,-20,700} becomes (0.3, -0.02, 0.5). Each array holds at least as many entries as
        /// the passenger counts that select it.
        /// </summary>
        private VInt3[] coinOffsetPos3 = new VInt3[]
        {
            new VInt3 { x = 0, y = 0, z = 300 },
            new VInt3 { x = 300, y = -20, z = 700 },
            new VInt3 { x = -300, y = -40, z = 1000 }
        };
        private VInt3[] coinOffsetPos4 = new VInt3[]
        {
            new VInt3 { x = -100, y = 0, z = 300 },
            new VInt3 { x = 300, y = -20, z = 600 },
            new VInt3 { x = -300, y = -40, z = 750 },
            new VInt3 { x = 0, y = -60, z = 1100 }
        };
        private VInt3[] coinOffsetPos6 = new VInt3[]
        {
            new VInt3 { x = 0, y = 0, z = 300 },
            new VInt3 { x = -400, y = -20, z = 600 },
            new VInt3 { x = 400, y = -20, z = 650 },
            new VInt3 { x = 0, y = -40, z = 900 },
            new VInt3 { x = -250, y = -60, z = 1150 },
            new VInt3 { x = 250, y = -70, z = 1200 }
        };
        private VInt3[] coinOffsetPos10 = new VInt3[]
        {
            new VInt3 { x = 0, y = 0, z = 300 },
            new VInt3 { x = -400, y = -20, z = 500 },
            new VInt3 { x = 400, y = -20, z = 550 },
            new VInt3 { x = -800, y = -20, z = 900 },
            new VInt3 { x = 800, y = -20, z = 950 },
            new VInt3 { x = -600, y = -40, z = 1300 },
            new VInt3 { x = 600, y = -40, z = 1350 },
            new VInt3 { x = 0, y = -30, z = 1200 },
            new VInt3 { x = -250, y = -60, z = 1650 },
            new VInt3 { x = 250, y = -70, z = 1600 }
        };
        private VInt3[] coinOffsetPos18 = new VInt3[]
        {
            new VInt3 { x = 0, y = 0, z = 300 },
            new VInt3 { x = -400, y = -20, z = 500 },
            new VInt3 { x = 400, y = -20, z = 550 },
            new VInt3 { x = -800, y = -20, z = 900 },
            new VInt3 { x = 800, y = -20, z = 950 },
            new VInt3 { x = -400, y = -40, z = 1300 },
            new VInt3 { x = 600, y = -40, z = 1350 },
            new VInt3 { x = 0, y = -30, z = 1200 },
            new VInt3 { x = -250, y = -60, z = 1600 },
            new VInt3 { x = 250, y = -70, z = 1550 },
            new VInt3 { x = -350, y = -10, z = 250 },
            new VInt3 { x = 350, y = -10, z = 200 },
            new VInt3 { x = -900, y = -25, z = 600 },
            new VInt3 { x = 900, y = -25, z = 650 },
            new VInt3 { x = -700, y = -45, z = 1400 },
            new VInt3 { x = 700, y = -45, z = 1250 },
            new VInt3 { x = -350, y = -65, z = 1600 },
            new VInt3 { x = 350, y = -75, z = 1550 }
        };
        /// <summary>
        /// carId to its members: the head at index 0, then carriages in spawn order. Slots are set
        /// to null on death so that later indexes keep their meaning.
        /// </summary>
        private Dictionary<int, List<CarElement>> dicCars = new Dictionary<int, List<CarElement>>();
        /// <summary>
        /// carId to the head's base move speed, which is copied onto each carriage as it spawns.
        /// </summary>
        private Dictionary<int, long> dicCarInfo = new Dictionary<int, long>();
        /// <summary>
        /// Ping-pong kill counter per group, at index groupIndex - 1, compared with killSendLimit.
        /// </summary>
        private int[] dicCalSendPig = new int[2];
        /// <summary>
        /// Ping-pong kills from both groups together, counted toward killToNextLimit, which ends
        /// the round.
        /// </summary>
        private int pvpKillNum;
        private int pingPongCount;
        private int killSendLimit;
        private int killToNextLimit;
        /// <summary>
        /// Maps a ping-pong count to its pvp hp multiplier; pvpMaxHpFix holds the multiplier of the
        /// last config row and is used for any count missing from the map.
        /// </summary>
        private Dictionary<int, float> dicPvpHpFix;
        private float pvpMaxHpFix;
        private float pvpHpFix = 1f;
        /// <summary>
        /// Highest ping-pong count reached since the last reset; CreateNpcEntity gives it to pvp
        /// batch monsters.
        /// </summary>
        private int pingPongMax;
        /// <summary>
        /// Pool of route indexes 2 to 6, drawn without replacement by AddPingPongUnit and refilled
        /// once it is empty.
        /// </summary>
        private List<int> pvpRandLineId;
        /// <summary>
        /// Value passed to every ping-pong element; it comes from the third config number, or is
        /// 600 when the config row has only two.
        /// </summary>
        private int pvpInterval;
        /// <summary>
        /// Cross-pvp rows of [min, max, factor], matched against the rage event's lasting time to
        /// scale the hp multiplier further.
        /// </summary>
        private List<List<float>> pvpRageHpFixData = new List<List<float>>();

        /// <summary>
        /// Creates empty queues for groups 1 and 2 only; the other dictionaries stay empty until
        /// Initialize fills them.
        /// </summary>
        public GenUnitQueue(GateElement gate, RoundElement roundInfo)
            : base(gate, roundInfo)
        {
            dicInUnitQueue = new Dictionary<int, Queue<GenUnitElement>> { { 1, new Queue<GenUnitElement>() }, { 2, new Queue<GenUnitElement>() } };
            dicOutUnitQueue = new Dictionary<int, Queue<GenUnitElement>> { { 1, new Queue<GenUnitElement>() }, { 2, new Queue<GenUnitElement>() } };
            dicPingPongQueue = new Dictionary<int, Queue<GenUnitElement>> { { 1, new Queue<GenUnitElement>() }, { 2, new Queue<GenUnitElement>() } };
            dicId = new Dictionary<int, int>();
            dicEnabled = new Dictionary<int, bool>();
            dicMonsterNoticeData = new Dictionary<int, long>();
            dicMonsterDieNum = new Dictionary<int, int>();
            dicMyMonsterRecord = new HashSet<int>();
            unitQueue = new List<int>();
            dicOutUnitQueue[1] = new Queue<GenUnitElement>();
            dicOutUnitQueue[2] = new Queue<GenUnitElement>();
        }
        public static void Create()
        {
        }

        /// <summary>
        /// Looks up the guide controller only once and keeps it for later reloads.
        /// </summary>
        protected override void OnLuaReload()
        {
            base.OnLuaReload();

            if (playerGuideEventCtrl == null)
            {
                playerGuideEventCtrl = Facade.GetCtrl<PlayerGuideEventCtrl>();
            }
        }

        /// <summary>
        /// Resets per-battle state, registers OnMonsterDieEvent for kill_unit events, and loads the
        /// pvp limits and hp tables from config. Call it before UpdateLogic.
        /// </summary>
        public void Initialize()
        {
            OnLuaReload();

            unitQueue.Clear();
            dicId.Clear();
            dicId[1] = 0;
            dicId[2] = 0;
            battlePvpProxy.curGateId = 0;
            dicEnabled.Clear();
            dicEnabled[1] = true;
            dicEnabled[2] = true;
            dicMyMonsterRecord.Clear();
            ClearMonsterNoticeData();
            eventParam = new BattleEventParam();
            eventParam.callParam = OnMonsterDieEvent;
            battleEventCtrl.AddListener(BattleDefine.Event.kill_unit, eventParam);
            dicMonsterDieNum.Clear();
            dicMonsterDieNum[1] = 0;
            dicMonsterDieNum[2] = 0;
            dicCalSendPig[0] = 0;
            dicCalSendPig[1] = 0;
            pvpKillNum = 0;
            pingPongMax = 0;
            pvpRandLineId = new List<int> { 2, 3, 4, 5, 6 };
            // The first row of config 231 (cross pvp) or 211 gives [killSendLimit,
            // killToNextLimit, optional interval]; a row of [3, 10] gives limits 3 and 10 and an
            // interval of 600.
            List<int> configNum = battleProxy.IsCrossPvp() ? DT.BattleData.data_chess_const[231].GetArrayArrayInt()[0] : DT.BattleData.data_chess_const[211].GetArrayArrayInt()[0];
            killSendLimit = configNum[0];
            killToNextLimit = configNum[1];
            pvpInterval = (configNum.Count >= 3) ? configNum[2] : 600;
            List<ScBaseExtraAttr> extra_args = battleProxy.enterData.extra_args;

            // Config 212 is the default hp table. In pvp it is replaced by the first arena row
            // whose open-day range includes openDay; if no row matches, the default stays.
            List<List<float>> allFixHp = DT.BattleData.data_chess_const[212].GetArrayArrayArrayFloat()[0];
            if (battleProxy.IsPvp())
            {
                long openDay = 0;
                List<ArenaHpFixInfo> arenaHp = null;
                //跨服竞技场
                if (battleProxy.IsCrossPvp())
                {
                    // Both branches read extra_args[0] as the open day. The cross-pvp block below
                    // reads extra_args[1] as the open day and extra_args[0] as the level.
                    openDay = extra_args[0].val;
                    arenaHp = DT.ArenaCrossData.data_get_open_day_k;
                }
                else
                {
                    openDay = extra_args[0].val;
                    arenaHp = DT.ArenaData.data_get_open_day_k;
                }
                PrintUtils.LogColorFormat("openDay {0}", openDay);
                foreach (var item in arenaHp)
                {
                    if (openDay >= item.open_day_min && openDay <= item.open_day_max)
                    {
                        allFixHp = item.fix_hp;
                        break;
                    }
                }
            }

            dicPvpHpFix = new Dictionary<int, float>();
            pvpMaxHpFix = 0;
            pvpRageHpFixData.Clear();
            // Each row [begin, end, factor] fills every count in the closed range, later rows
            // overwrite overlaps, and pvpMaxHpFix ends as the last row's factor. With rows
            // [1,2,1.0] and [3,5,1.5], counts 1 and 2 map to 1.0, counts 3 to 5 map to 1.5, and
            // count 7 falls back to 1.5.
            foreach (List<float> item in allFixHp)
            {
                int beginNum = (int)item[0];
                int endNum = (int)item[1];
                for (int i = beginNum; i <= endNum; i++)
                {
                    dicPvpHpFix[i] = item[2];
                }
                pvpMaxHpFix = item[2];
            }

            // Only the first level row that matches is used. Each of its monster ids is mapped to
            // a career through BattleDefine.dicCrossPvpMonsterIdCareer; if two ids share a career,
            // the later one wins.
            aryCrossPvpMonsterId.Clear();
            dicCrossPvpCareerMonsterId.Clear();
            if (battleProxy.IsCrossPvp())
            {
                long openDay = extra_args[1].val;
                // The first rage table row whose open-day range matches replaces pvpRageHpFixData;
                // if none matches, the list stays empty and no rage scaling applies.
                foreach (ArenaHpFixInfo item in DT.ArenaCrossData.data_get_rage_ping_pong_fix_hp)
                {
                    if (openDay >= item.open_day_min && openDay <= item.open_day_max)
                    {
                        pvpRageHpFixData = item.fix_hp;
                        break;
                    }
                }
                long level = extra_args[0].val;
                foreach (ArenaMainLevelInfo item in DT.ArenaCrossData.data_get_main_level)
                {
                    if (level >= item.times_min && level <= item.times_max)
                    {
                        foreach (var ent in item.monster_id)
                        {
                            aryCrossPvpMonsterId.Add(ent);
                            int career = BattleDefine.dicCrossPvpMonsterIdCareer[ent];
                            dicCrossPvpCareerMonsterId[career] = ent;
                        }
                        break;
                    }
                }
            }

            isKillOut = false;

            dicCars.Clear();
            dicCarInfo.Clear();
        }

        /// <summary>
        /// Drops all pending batch and ping-pong elements and stops kill counting by removing the
        /// listener. It leaves dicId, dicEnabled and the hp tables as they are, so Initialize has
        /// to run again before kills are handled.
        /// </summary>
        public void ResetData()
        {
            isGenning = false;
            // New dictionaries replace the old ones here, while the ping-pong queues below are
            // cleared in place.
            dicInUnitQueue = new Dictionary<int, Queue<GenUnitElement>> { { 1, new Queue<GenUnitElement>() }, { 2, new Queue<GenUnitElement>() } };
            dicOutUnitQueue = new Dictionary<int, Queue<GenUnitElement>> { { 1, new Queue<GenUnitElement>() }, { 2, new Queue<GenUnitElement>() } };
            dicPingPongQueue[1].Clear();
            dicPingPongQueue[2].Clear();
            unitQueue.Clear();
            if (eventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.kill_unit, eventParam);
                eventParam = null;
            }
            dicMonsterDieNum.Clear();
            dicMonsterDieNum[1] = 0;
            dicMonsterDieNum[2] = 0;
            dicCalSendPig[0] = 0;
            dicCalSendPig[1] = 0;

            pingPongMax = 0;
            pvpRandLineId = new List<int> { 2, 3, 4, 5, 6 };
            pvpKillNum = 0;
            isKillOut = false;
            rainbowStartCal = false;
            rainbowTime = 0;

            dicCars.Clear();
            dicCarInfo.Clear();
        }

        /// <summary>
        /// On a change from false to true, kill counts restart at zero. On a change from true to
        /// false, group 1's round clock moves forward by the elements already released from its
        /// current batch times (waitTime - 100). For a batch of 5 with 2 left and waitTime 1000,
        /// that is 3 * 900 = 2700.
        /// </summary>
        public void SetIsKillOut(bool flag)
        {
            if (!isKillOut && flag)
            {
                dicMonsterDieNum = new Dictionary<int, int> { { 1, 0 }, { 2, 0 } };
            }
            if (isKillOut && flag == false)
            {

                int groupIndex = 1;
                // Only group 1 is adjusted; group 2's batch is left as it is.
                int id = dicId[groupIndex];
                Queue<GenUnitElement> dic = dicOutUnitQueue[groupIndex];
                if (dic.Count > 0)
                {
                    GenUnitElement each = dic.First();
                    RoundElement roundInfoTemp = battleLevelProxy.rounds[each.round];
                    if (unitQueue.Count <= id)
                    {
                        Debug.LogError("这里越界了,是不是有逻辑问题?");
                    }
                    else
                    {
                        int minMergeCount = unitQueue[id];
                        // minMergeCount - dic.Count counts the elements of this batch already
                        // released, because the out queue started at the full batch size.
                        roundInfoTemp.realTime += (minMergeCount - dic.Count) * (each.waitTime - 100);
                    }
                }
            }

            isKillOut = flag;
        }

        public bool GetIsKillOut()
        {
            return isKillOut;
        }

        public void SetFixHpPct(float value)
        {
            fixHp = value;
        }

        public void SetEnabled(int groupIndex, bool flag)
        {
            dicEnabled[groupIndex] = flag;
        }

        /// <summary>
        /// Returns the group's in-queue length after adding the element, or 0 if the group has no
        /// queue, in which case the element is dropped.
        /// </summary>
        public int EnQueue(int groupIndex, GenUnitElement element)
        {
            Queue<GenUnitElement> dicQueue;
            if (dicInUnitQueue.TryGetValue(groupIndex, out dicQueue))
            {
                dicQueue.Enqueue(element);
                return dicQueue.Count;
            }

            return 0;
        }

        /// <summary>
        /// Uses an indexer, so a group index other than 1 or 2 throws instead of being ignored.
        /// </summary>
        public void EnPingPongQueue(int groupIndex, GenUnitElement element)
        {
            dicPingPongQueue[groupIndex].Enqueue(element);
        }

        /// <summary>
        /// Appends; the nth call sets the size of the nth batch for each group, so sizes must be
        /// added in spawn order.
        /// </summary>
        public void SetMinMergeCount(int minMergeCount)
        {
            unitQueue.Add(minMergeCount);
        }

        /// <summary>
        /// Advances spawn timers by delta, in the same units as waitTime. It releases at most one
        /// batch element and one ping-pong element per group per call, then runs the copCrazyState
        /// round-end checks.
        /// </summary>
        public void UpdateLogic(int delta, bool isNewRound)
        {
            // While paused, isGenning keeps its value from the last call that ran.
            if (BattleDefine.isPauseGenUnit)
            {
                return;
            }
            isGenning = false;

            bool isPvp = battleProxy.battleType == BattleDefine.BattleType.pvp;
            bool isCop = battleProxy.battleType == BattleDefine.BattleType.cooperate;
            bool isSingle = battleProxy.battleType == BattleDefine.BattleType.single;
            bool isGoldDungeon = battleProxy.IsSingleGoldDungeon();
            bool isWeekChallenge = battleProxy.IsSingleWeekChallenge();
            bool isTowerChallenge = battleProxy.IsSingleTower();

            // Number of groups to process; single-player battles handle only group 1.
            int len = 2;

            // A new round in any crazy state stops a pending rainbow countdown.
            if (battleProxy.copCrazyState != 0 && isNewRound)
            {
                rainbowTime = 0;
                rainbowStartCal = false;
            }

            if (isPvp)
            {
                if (isNewRound)
                {
                    // In pvp, and in tower challenge below, kill counts restart each round, so
                    // early releases only spend kills from the current round.
                    dicMonsterDieNum.Clear();
                    dicMonsterDieNum[1] = 0;
                    dicMonsterDieNum[2] = 0;
                }
            }
            else if (isSingle)
            {
                len = 1;
            }

            if (isTowerChallenge && isNewRound)
            {
                dicMonsterDieNum.Clear();
                dicMonsterDieNum[1] = 0;
                dicMonsterDieNum[2] = 0;
            }

            for (int i = 1; i <= len; i++)
            {
                //处理乒乓怪
                if (isPvp)
                {
                    GenUnitElement pingPongEach;
                    Queue<GenUnitElement> pingPongQueue = dicPingPongQueue[i];
                    // Only the head of the queue runs its timer, so ping-pong units come out one
                    // at a time in the order they were queued.
                    if (pingPongQueue.TryPeek(out pingPongEach))
                    {
                        pingPongEach.realTime += delta;
                        if (pingPongEach.realTime >= pingPongEach.waitTime)
                        {
                            pingPongEach = pingPongQueue.Dequeue();
                            CreatePingPongUnit(pingPongEach);
                        }
                    }
                }

                bool dequeueFlag = false;
                int id = dicId[i];
                // When the cursor is past the end of unitQueue, the size is 0 and CheckoutGen
                // refuses, so the group waits until SetMinMergeCount adds the next size.
                int minMergeCount = unitQueue.Count > id ? unitQueue[id] : 0;
                if (CheckoutGen(i, minMergeCount))
                {
                    Queue<GenUnitElement> dicOutQueue = dicOutUnitQueue[i];
                    GenUnitElement each = (dicOutQueue.Count > 0) ? dicOutQueue.Peek() : null;
                    if (each != null)
                    {
                        each.realTime += delta;

                        RoundElement roundInfoTemp = null;
                        // A round index outside the table triggers the assert, and break leaves
                        // the group loop, so the later group is also skipped this tick; the
                        // crazy-state checks below still run.
                        if (each.round < battleLevelProxy.rounds.Count)
                        {
                            roundInfoTemp = battleLevelProxy.rounds[each.round];
                        }
                        else
                        {
                            AssertExUtils.IsNotNull(roundInfoTemp, "无法找到round[{0}]的数据", each.round);
                            break;
                        }
                        bool flag = false;
                        bool waitOkFlag = false;
                        int waitTime = each.waitTime;
                        //跟随出生
                        if (isGoldDungeon)
                        {
                            // Gold dungeon: release by time, or early for a carriage that follows
                            // another one. The car member at carPreIndex - 1 must exist and lie at
                            // least 1800 below this element's grid on z. With the grid at z 5000,
                            // a member at 3100 allows the release.
                            flag = each.realTime >= waitTime;

                            MonsterEntityData entityData = each.entityStructure.entityData;
                            if (entityData.isSpeedUpTogether && !entityData.isCarHead)
                            {
                                int carId = entityData.carId;
                                int nextPreIndex = entityData.carPreIndex - 1;
                                List<CarElement> car;
                                if (dicCars.TryGetValue(carId, out car) && car.Count > nextPreIndex && car[nextPreIndex].entity != null)
                                {
                                    var nextPos = car[nextPreIndex].entity.GetPos();
                                    var curGridPos = battleLevelProxy.GetGridPos(each.grid);
                                    if (nextPos.z <= curGridPos.z - 1800)
                                    {
                                        flag = true;
                                        // Set only on this early path; it is applied after
                                        // creation in the createAddBuffId block below.
                                        entityData.createAddBuffId = 7100123;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (isKillOut)
                            {
                                // Changes only this call's local wait; the element's own waitTime
                                // stays as it is.
                                waitTime = 300;
                            }
                            // Also releases once the round clock is past 1500 and
                            // GetConfigMonsterNum reports nothing left for this group.
                            if (each.realTime >= waitTime || (roundInfoTemp.realTime > 1500 && battleLevelProxy.GetConfigMonsterNum(i) <= 0))
                            {
                                flag = true;
                            }

                            // Week challenge: a positive cached kill value forces a release on
                            // every call and takes that value off the kill count, which can go
                            // below zero.
                            if (isWeekChallenge)
                            {
                                var cacheData = battleHeroEchoAttributeCtrl.GetWeekChallengeKill(i);

                                if (cacheData != null)
                                {
                                    int val = ConfigUtils.GetParamInt(cacheData, "value");
                                    if (val > 0)
                                    {
                                        int count = dicMonsterDieNum[i];
                                        dicMonsterDieNum[i] = count - val;
                                        flag = true;
                                        waitOkFlag = true;
                                    }
                                }
                            }
                            // Tower challenge: only when the timer has not already released, and
                            // only when kills are above the value. With count 5 and value 3, the
                            // count becomes 2 and one monster spawns.
                            if (isTowerChallenge)
                            {
                                var cacheData = battleHeroEchoAttributeCtrl.GetTowerChallengeKill(i);
                                if (cacheData != null)
                                {
                                    int count = dicMonsterDieNum[i];
                                    int val = ConfigUtils.GetParamInt(cacheData, "value");
                                    if (!flag)
                                    {
                                        if (count > val)
                                        {
                                            dicMonsterDieNum[i] = count - val;
                                            flag = true;
                                            waitOkFlag = true;
                                        }
                                    }
                                }
                            }
                        }

                        if (flag)
                        {
                            // Dequeues only now, so an element that is not released stays at the
                            // head and keeps adding delta.
                            each = dicOutQueue.Dequeue();
                            //创建怪物
                            BattleNpcEntity entity = CreateNpcEntity(each, isCop, isPvp, isGoldDungeon, isWeekChallenge);
                            //出生增加buff
                            if (entity.GetEntityData().createAddBuffId != 0)
                            {
                                // The delay grows with position in the car: carPreIndex 2 gives
                                // addLastTime -3000.
                                int forwardEnityMaxPreIndex = each.entityStructure.entityData.carPreIndex;
                                int delay = -forwardEnityMaxPreIndex * 1500;
                                Dictionary<string, object> extraData = new Dictionary<string, object> { { "addLastTime", delay } };
                                BuffBase.Create(entity.GetEntityData().createAddBuffId, entity, extraData);
                            }
                            //添加行为树buff
                            AppendBuff(each);

                            //是村庄时,特殊处理
                            if (battlePvpProxy.IsMe(entity.entityData.groupIndex))
                            {
                                // Right after the first element of a batch is dequeued, the queue
                                // holds minMergeCount - 1, so only that first monster gets isHead.
                                // In a batch of 4 it is the one dequeued while 3 remain.
                                if (dicOutQueue.Count == minMergeCount - 1)
                                {
                                    entity.GetEntityData().isHead = true;
                                }
                                dicMonsterNoticeData[entity.entityData.baseId] = entity.GetAttr(BattleDefine.Attr.max_hp);
                            }
                            else
                            {
                                dicMyMonsterRecord.Add(entity.entityData.id);
                            }
                        }

                        // The cursor moves on only after the batch is empty, so the next batch
                        // size takes effect on a later call.
                        if (dicOutQueue.Count == 0)
                        {
                            dequeueFlag = true;
                        }

                        // After a kill-triggered release, the next element takes over the released
                        // element's elapsed time instead of starting its own wait from what it
                        // has.
                        if (dicOutQueue.TryPeek(out GenUnitElement nextEach) && waitOkFlag)
                        {
                            nextEach.realTime = each.realTime;
                        }

                        // Set whenever a batch head was handled, even if no monster was created
                        // this call.
                        isGenning = true;
                    }
                }

                if (dequeueFlag)
                {
                    dicId[i] = id + 1;
                }
            }

            // State 1 watches group 1: no elites or bosses, round still open, overNum equal to the
            // live monster count, and fewer than 15 monsters. When all hold, the 10000 countdown
            // starts.
            if (battleProxy.copCrazyState == 1 && !rainbowStartCal)
            {
                int leftGroupIndex = 1;
                int eliteNum = battleEntityProxy.GetEliteAndBossCountByGroupIndex(leftGroupIndex);
                int monsterNum = battleEntityProxy.GetMonsterCountByGroupIndex(leftGroupIndex);
                bool result = battleLevelProxy.rounds.TryGetValue(battlePvpProxy.round, out RoundElement roundInfoTemp);
                if (eliteNum == 0 && result && !roundInfoTemp.isOver && roundInfoTemp.overNum == monsterNum)
                {
                    if (monsterNum < 15)
                    {
                        rainbowTime = 0;
                        rainbowStartCal = true;
                    }
                }
            }
            else if (battleProxy.copCrazyState == 2 && !rainbowStartCal)
            {
                int leftGroupIndex = 1;
                int eliteNum = battleEntityProxy.GetEliteAndBossCountByGroupIndex(leftGroupIndex);
                int monsterNum = battleEntityProxy.GetMonsterCountByGroupIndex(leftGroupIndex);
                if (battleLevelProxy.rounds.TryGetValue(battlePvpProxy.round, out RoundElement roundInfoTemp) && !roundInfoTemp.isOver && roundInfoTemp.overNum == monsterNum)
                {
                    if (eliteNum == 0 && monsterNum <= 20)
                    {
                        if (battleLevelProxy.rounds.TryGetValue(battlePvpProxy.round, out roundInfoTemp) && !roundInfoTemp.isOver)
                        {
                            roundInfoTemp.isOver = true;
                        }
                    }
                    else if (eliteNum > 0 && eliteNum <= 1 && monsterNum <= 20)
                    {
                        rainbowTime = 0;
                        rainbowStartCal = true;
                    }
                }
            }

            // rainbowSecond is 10000 only in state 1; in any other state it stays 0, so the round
            // ends the first time this block runs.
            if (rainbowStartCal)
            {
                rainbowTime += delta;
                int rainbowSecond = 0;
                if (battleProxy.copCrazyState == 1)
                {
                    rainbowSecond = 10000;
                }
                if (rainbowTime >= rainbowSecond)
                {
                    RoundElement roundData = battleLevelProxy.rounds[battlePvpProxy.round];
                        
                    if (roundData != null && !roundData.isOver)
                    {
                        roundData.isOver = true;
                    }
                    rainbowStartCal = false;
                }
            }
        }

        /// <summary>
        /// Returns true while a batch is being released, or after it moves a new batch in; returns
        /// false for a zero size, a disabled group, or too few waiting elements.
        /// </summary>
        private bool CheckoutGen(int groupIndex, int minMergeCount)
        {
            if (minMergeCount == 0)
            {
                return false;
            }

            if (!dicEnabled[groupIndex])
            {
                return false;
            }

            Queue<GenUnitElement> dicOutQueue = dicOutUnitQueue[groupIndex];
            // A batch in progress always finishes first, even if the in queue now holds more
            // elements.
            if (dicOutQueue.Count > 0)
            {
                return true;
            }

            Queue<GenUnitElement> dicInQueue = dicInUnitQueue[groupIndex];
            if (dicInQueue.Count < minMergeCount)
            {
                return false;
            }

            List<GenUnitElement> eachs = new List<GenUnitElement>();
            // Moves exactly minMergeCount elements. With 7 waiting and a size of 5, 5 move and 2
            // stay for a later batch. The moved list is sent to OnMergingGenUnit.
            while (dicInQueue.Count > 0 && dicOutQueue.Count < minMergeCount)
            {
                GenUnitElement each = dicInQueue.Dequeue();
                eachs.Add(each);

                dicOutQueue.Enqueue(each);
            }

            battleEventCtrl.OnMergingGenUnit(groupIndex, eachs);
            return true;
        }

        /// <summary>
        /// Reports the active batch's remaining size, or, when no batch is active, how many
        /// elements are waiting.
        /// </summary>
        public int CountMergingGenUnit(int groupIndex)
        {
            Queue<GenUnitElement> dicOutQueue = dicOutUnitQueue[groupIndex];
            if (dicOutQueue.Count > 0)
            {
                return dicOutQueue.Count;
            }

            Queue<GenUnitElement> dicInQueue = dicInUnitQueue[groupIndex];
            return dicInQueue.Count;
        }

        public bool IsGenning()
        {
            return isGenning;
        }

        public void RemoveWaitEnterUnits()
        {
        }

        /// <summary>
        /// Returns the field itself, so the caller's view and ClearMonsterNoticeData act on the
        /// same map.
        /// </summary>
        public Dictionary<int, long> GetMonsterNoticeData()
        {
            return dicMonsterNoticeData;
        }

        public void ClearMonsterNoticeData()
        {
            dicMonsterNoticeData.Clear();
        }

        public void RemoveRecord(int entityId)
        {
            dicMyMonsterRecord.Remove(entityId);
        }

        /// <summary>
        /// True once every monster recorded for the other side has been removed through
        /// RemoveRecord.
        /// </summary>
        public bool IsRecordEmpty()
        {
            int count = dicMyMonsterRecord.Count();
            return count == 0;
        }

        private void OnPreBorn(GenUnitElement genUnitElement, int delta, int groupIndex)
        {
            int preBornTime = 500;
            if (!genUnitElement.showBornEffect)
            {
                PrintUtils.LogErrorFormat("genUnitElement[{0}], realTime:{1}, waitTime:{2}", genUnitElement.entity.entityData.id, genUnitElement.realTime, genUnitElement.waitTime);
                if (genUnitElement.waitTime - genUnitElement.realTime <= preBornTime)
                {
                    genUnitElement.showBornEffect = true;
                }
            }
        }
        /// <summary>
        /// Kill listener that Initialize registers. Returns 0 for non-monsters and for hole or
        /// scDrop units. For other monsters it counts the kill and returns 1. In pvp it also
        /// handles the bounce, unless pingPongCount is -1.
        /// </summary>
        public long OnMonsterDieEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventKillUnitCallParam param = (BattleEventKillUnitCallParam)_param;
            int groupIndex = param.groupIndex;
            BattleBaseEntity dieEntity = battleEntityProxy.GetEntity(param.targetId.GetValueOrDefault());
            if (dieEntity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                //表示不是怪物死亡,而是英雄死亡
                return 0;
            }
            BattleNpcEntity npcEntity = (BattleNpcEntity)dieEntity;
            if (npcEntity.GetConfigData().unit_category_type == (int)BattleDefine.UnitCategoryType.hole)
            {
                return 0;
            }
            if (npcEntity.GetConfigData().unit_category_type == (int)BattleDefine.UnitCategoryType.scDrop)
            {
                return 0;
            }

            dicMonsterDieNum[groupIndex] += 1;
            int pingPongCount = npcEntity.GetEntityData().pingPongCount;
            bool isMergeConditions = (battleProxy.battleType == BattleDefine.BattleType.pvp && pingPongCount != -1);
            if (isMergeConditions)
            {
                // A kill in one group sends the copy to the other: 1 becomes 2 and 2 becomes 1.
                int nextGroupIndex = groupIndex == 1 ? 2 : 1;
                pingPongCount++;
                float pvpHpFix = 1f;
                // A count that is missing from the table gets the last row's multiplier; with the
                // example table in Initialize, count 7 gets 1.5.
                if (dicPvpHpFix.ContainsKey(pingPongCount))
                {
                    pvpHpFix = dicPvpHpFix[pingPongCount];
                }
                else
                {
                    pvpHpFix = pvpMaxHpFix;
                }
                if (battleProxy.IsCrossPvp())
                {
                    UnitAddBuffEvent buffEvent = battleEntityProxy.GetEvent(10202) as UnitAddBuffEvent;
                    if (buffEvent != null)
                    {
                        int lastRageTimes = buffEvent.rageLastingTime;
                        if (lastRageTimes > 0)
                        {
                            // Only the first matching rage row applies: with rage time 7 and a row
                            // of [5, 10, 1.2], a multiplier of 1.5 becomes 1.8.
                            foreach (var range in pvpRageHpFixData)
                            {
                                if (lastRageTimes >= range[0] && lastRageTimes <= range[1])
                                {
                                    pvpHpFix = pvpHpFix * range[2];
                                    break;
                                }
                            }
                        }

                    }
                }

                // Batch monsters created later start from this highest count, so their hp matches
                // the latest bounce level.
                if (pingPongCount > pingPongMax)
                {
                    pingPongMax = pingPongCount;
                }
                AddPingPongUnit(param.relId, npcEntity, nextGroupIndex, dieEntity.posY, pvpHpFix, pingPongCount);

                // The counter counts every qualifying kill, including small monsters that
                // AddPingPongUnit skips. With killSendLimit 3, the third kill fires event 10108
                // for the other group, returns the counter to 0 and adds one to the report.
                int sendPigNum = dicCalSendPig[groupIndex - 1] + 1;
                if (sendPigNum >= killSendLimit)
                {
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    dict["pvpHpFix"] = pvpHpFix;
                    dict["groupIndex"] = nextGroupIndex;
                    EventBase.Create(10108, dict);

                    sendPigNum -= killSendLimit;
                    battleReportCtrl.dicGroupIndexPvpPigNum[groupIndex] += 1;
                }
                dicCalSendPig[groupIndex - 1] = sendPigNum;
                pvpKillNum += 1;
                // When the shared kill total reaches the limit, the round ends and only the limit
                // is taken off, so any extra kills count toward the next round. If the round entry
                // is null, nothing is taken off and the check repeats on the next kill.
                if (pvpKillNum >= killToNextLimit)
                {
                    RoundElement round = battleLevelProxy.rounds[battlePvpProxy.round];
                    if (round != null)
                    {
                        round.isOver = true;
                        pvpKillNum -= killToNextLimit;
                    }
                }
            }

            return 1;

        }
        /// <summary>
        /// Career to cross-pvp monster id, and the plain id list; both are rebuilt in Initialize
        /// from the level table.
        /// </summary>
        public Dictionary<int, int> dicCrossPvpCareerMonsterId = new Dictionary<int, int>();
        public List<int> aryCrossPvpMonsterId = new List<int>();
        /// <summary>
        /// Builds and places one batch monster. It works out its hp factor, picks the hole or
        /// normal spawn path, runs InitUnit and route correction, registers car membership, and in
        /// gold dungeons attaches passengers.
        /// </summary>
        private BattleNpcEntity CreateNpcEntity(GenUnitElement each, bool isCop, bool isPvp, bool isGoldDungeon, bool isWeekChallenge)
        {
            GenUnitEntityStructure entityStructure = each.entityStructure;
            MonsterEntityData entityData = entityStructure.entityData;
            bool isHole = entityData.config.unit_category_type == (int)BattleDefine.UnitCategoryType.hole;
            int deltaZ = entityStructure.deltaZ;
            int groupIndex = entityData.groupIndex;

            entityData.attr = EntityData.CreateEntityAttr();

            // With hpFactor 1.0, fixHp 0.8 and a pvp multiplier of 1.5: the kill-out step gives
            // 0.8, baseHpFactor stores 0.8, and the final hpFactor becomes 1.2.
            float hpFactor = entityData.hpFactor;
            if (isKillOut && fixHp > 0)
            {
                hpFactor *= fixHp;
                entityData.missionFixHp = fixHp;
            }
            entityData.hpFactor = hpFactor;
            // A batch monster in pvp takes the current pingPongMax, so it uses the same hp
            // multiplier as the newest bounce.
            if (isPvp)
            {
                //孵化怪物 创建
                entityData.pingPongCount = pingPongMax;
                entityData.baseHpFactor = hpFactor;
                float fixvalue;
                if (dicPvpHpFix.TryGetValue(entityData.pingPongCount, out fixvalue))
                {
                    entityData.pvpHpFix = fixvalue;
                }
                else
                {
                    entityData.pvpHpFix = pvpMaxHpFix;
                }

                if (battleProxy.IsCrossPvp()) //跨服
                {
                    UnitAddBuffEvent buffEvent = battleEntityProxy.GetEvent(10202) as UnitAddBuffEvent;
                    if (buffEvent != null)
                    {
                        int lastRageTimes = buffEvent.rageLastingTime;
                        if (lastRageTimes > 0)
                        {
                            foreach (var range in pvpRageHpFixData)
                            {
                                if (lastRageTimes >= range[0] && lastRageTimes <= range[1])
                                {
                                    entityData.pvpHpFix = entityData.pvpHpFix * range[2];
                                    break;
                                }
                            }
                        }

                    }
                }

                entityData.hpFactor = entityData.hpFactor * entityData.pvpHpFix;
            }
            // The factors and the fresh attribute dictionary go to battleProxy before the entity
            // is built from entityData.
            UnitAttrData data = new UnitAttrData();
            data.hpFactor = entityData.hpFactor;
            data.phyFactor = entityData.phyFactor;
            data.baseId = entityData.baseId;
            data.attrDict = entityData.attr;
            data.lev = entityData.lev;
            data.attrCalLev = entityData.attrCalLev;
            data.groupIndex = entityData.groupIndex;
            data.gateId = entityData.gateId;
            battleProxy.SetUnitAttr(data);

            BattleNpcEntity entity = null;
            int lineIndex = 0;
            // Hole units spawn on a fixed grid: 45, or 61 in week challenge, or 91 in cooperative
            // mode, which overrides the other two. Cooperative mode uses SetSpecLine; the other
            // modes use SetBossLine.
            if (isHole)
            {
                int specGrid = 45;
                if (isWeekChallenge)
                {
                    specGrid = 61;
                }

                List<int> aryTempLineIndex;

                if (isCop)
                {
                    specGrid = 91;
                    lineIndex = battlePvpProxy.SetSpecLine(groupIndex, specGrid, entityData.baseId, entityData.tempRouteIndex, false, out aryTempLineIndex);
                }
                else
                {
                    lineIndex = battlePvpProxy.SetBossLine(groupIndex, specGrid, entityData.baseId, entityData.tempRouteIndex, out aryTempLineIndex);
                }
                each.grid = specGrid;

                entity = new BattleNpcEntity(entityData);
                entity.Create();
                // Position and facing are set only when a line list came back; node 2 of the line
                // gives the direction of travel.
                if (aryTempLineIndex != null)
                {
                    RouteElement specLine = battleLevelProxy.GetLine(lineIndex);

                    entityData.routeIndex = lineIndex;

                    entity.SetState(BattleDefine.EntityState.move_lineing, specLine);

                    int nextGridIndex = specLine.nodes[2].grid;
                    VInt3 bornPos = BattleUtils.GetGridPosByOffset(specGrid, nextGridIndex, 0, entityData.offsetDir, specGrid, battleProxy.battleType);
                    VInt3 movePos = BattleUtils.GetGridPosByOffset(specGrid, nextGridIndex, 0, entityData.offsetDir, nextGridIndex, battleProxy.battleType);
                    entity.InitPos(bornPos.x, entityStructure.posY, bornPos.z);
                    entity.RotateToPos(movePos, false, 0f);
                }

                //跳过所有小怪
                if (!isCop)
                {
                    List<BattleBaseEntity> monsters = battleLevelProxy.GetGridEntitys(groupIndex, bossJumpGrids);
                    foreach (var monster in monsters)
                    {
                        if (monster.IsMonster())
                        {
                            int target;
                            if (dicbossJumpGrids.TryGetValue(monster.curGrid, out target))
                            {
                                Dictionary<string, object> param = new Dictionary<string, object>();
                                param["targetGrid"] = target;
                                BuffBase.Create(210002, monster, param);
                            }
                        }
                    }
                }
            }
            else
            {
                // Normal units may be moved to a changed route first; the line object is reloaded
                // only when the index actually differs.
                lineIndex = battlePvpProxy.GetChangeLine(groupIndex, entityData.tempRouteIndex);
                if (lineIndex != entityData.routeIndex)
                {
                    entityData.routeIndex = lineIndex;
                    entityStructure.line = battleLevelProxy.GetLine(entityData.routeIndex);
                }

                // The monster is born on the grid at lineNodeIndex and faces the grid of the next
                // node, so the line needs a node after lineNodeIndex.
                int fromLineIndex = entityData.lineNodeIndex;
                int curGridIndex = entityStructure.line.nodes[fromLineIndex].grid;
                int nextLineIndex = fromLineIndex + 1;
                int nextGridIndex = entityStructure.line.nodes[nextLineIndex].grid;
                each.grid = curGridIndex;

                VInt3 bornPos = BattleUtils.GetGridPosByOffset(curGridIndex, nextGridIndex, 0, entityData.offsetDir, curGridIndex, battleProxy.battleType);
                VInt3 movePos = BattleUtils.GetGridPosByOffset(curGridIndex, nextGridIndex, 0, entityData.offsetDir, nextGridIndex, battleProxy.battleType);

                entity = new BattleNpcEntity(entityData);
                entity.Create();
                entity.SetState(BattleDefine.EntityState.move_lineing, entityStructure.line);

                // In the skill-preview mode of this world, the spawn point is narrowed to a third
                // of x and moved 400 back on z, and the unit is rescaled and buffed.
                if (Define.IS_ICEWORLD && BattleDefine.isHeroSkillPreview)
                {
                    bornPos.x = IntMath.Divide(bornPos.x, 3);
                    bornPos.z = bornPos.z - 400;
                    entity.SetScale(800, 100000);
                    entity.SetScale(1000, null, 10000);
                    BuffBase.Create(210074, entity, null);
                    BuffBase.Create(210075, entity, null);
                }

                entity.InitPos(bornPos.x, entityStructure.posY, bornPos.z);
                entity.RotateToPos(movePos, false, 0f);

                if (Define.IS_ICEWORLD && BattleDefine.isHeroSkillPreview)
                {
                    entity.PlayAnim("move", 0.0f, false);
                }

                battleEventCtrl.OnQueueCreateUnit(entity.entityData.groupIndex, entity);
            }

            InitUnit(entity, each.grid);

            // 重新计算线路(改变线路流向) begin
            //每次怪走的时候都要重新更新怪的线路
            lineIndex = battlePvpProxy.GetChangeLine(entityData.groupIndex, entityData.tempRouteIndex);
            if (lineIndex != entityData.routeIndex)
            {
                AIBase autoMove = entity.GetAI(1001);

                if (autoMove != null)
                {
                    ((MoveAutoAi)autoMove).ChangeAILine(lineIndex, each.grid, true);
                }
            }

            //金币怪生成其他怪
            int preBaseId = entity.GetEntityData().goldBaseId;
            int preNum = entity.GetEntityData().goldCount;
            int carId = entity.GetEntityData().carId;
            // A head starts a new list, replacing any earlier car with the same id, and records
            // its base move speed.
            if (FindEntityUtils.IsCarHead(entity))
            {
                List<CarElement> car = new List<CarElement>();
                dicCars[carId] = car;

                car.Add(new CarElement { entity = entity });
                long speed = entity.GetBaseAttr(BattleDefine.Attr.move_speed);
                dicCarInfo[carId] = speed;
            }
            // The car entry must already exist here. If any earlier member is gone or dead, the
            // new carriage gets buff 210019 at once. It is then appended and given the head's
            // speed.
            if (FindEntityUtils.IsCarriage(entity))
            {
                bool needDie = false;
                foreach (CarElement item in dicCars[carId])
                {
                    if (item.entity == null || item.entity.IsState(BattleDefine.EntityState.die))
                    {
                        needDie = true;
                        break;
                    }
                }
                if (needDie)
                {
                    BuffBase.Create(210019, entity);
                }

                dicCars[carId].Add(new CarElement { entity = entity });
                long speed;
                if (dicCarInfo.TryGetValue(carId, out speed))
                {
                    entity.InitAttr("base_move_speed", speed);
                }
            }

            // Passenger count is capped at 18 and then matched to a layout: 5 uses the six-slot
            // array with 5 filled, 7 is raised to 10, and 12 is raised to 18.
            if (isGoldDungeon && preBaseId != 0 && preNum != 0 && preBaseId != 0)
            {
                preNum = Math.Min(maxCoinPosNum, preNum);
                List<BattlePassengerNpcEntity> passengers = new List<BattlePassengerNpcEntity>();
                entity.GetEntityData().passengers = passengers;
                VInt3[] coinPos = null;
                if (preNum <= 3)
                {
                    coinPos = coinOffsetPos3;
                }
                else if (preNum == 4)
                {
                    coinPos = coinOffsetPos4;
                }
                else if (preNum <= 6)
                {
                    coinPos = coinOffsetPos6;
                }
                else if (preNum > 6 && preNum <= 10)
                {
                    preNum = 10;
                    coinPos = coinOffsetPos10;
                }
                else if (preNum > 10)
                {
                    preNum = 18;
                    coinPos = coinOffsetPos18;
                }

                for (int j = 0; j < preNum; j++)
                {
                    BattlePassengerNpcEntity passengerEntity;
                    // Each passenger gets a fresh unique id in the owner's group, is marked
                    // friend, and is excluded from round unit counts.
                    MonsterEntityData npcNodeTemp = new MonsterEntityData();
                    npcNodeTemp.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                    npcNodeTemp.baseId = preBaseId;
                    npcNodeTemp.group = BattleDefine.EntityGroup.friend;
                    npcNodeTemp.entityType = BattleDefine.EntityType.monster;
                    npcNodeTemp.groupIndex = groupIndex;
                    npcNodeTemp.genFrame = BattleDefine.logicFrame;
                    npcNodeTemp.attr = EntityData.CreateEntityAttr();
                    npcNodeTemp.notCalRoundUnit = true;
                    passengerEntity = new BattlePassengerNpcEntity(npcNodeTemp);
                    passengerEntity.Create();
                    VInt3 offsetHeight = coinPos[j];
                    // Offsets are scaled from the integer layout, and z is pulled back by a
                    // further 0.2.
                    passengerEntity.SetEntityParent(entity, offsetHeight.x * 0.001f, offsetHeight.y * 0.001f, offsetHeight.z * 0.001f - 0.2f);
                    passengers.Add(passengerEntity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Clears the dead member's slot and buffs every living member after it: 210000 when
        /// isJumpingBehind is true, 210019 otherwise. In [head, c1, c2, c3], if c1 dies, c2 and c3
        /// get the buff and the head does not.
        /// </summary>
        public void OnCarEntityDie(BattleNpcEntity dieEntity, bool isJumpingBehind)
        {
            int carId = dieEntity.GetEntityData().carId;
            List<CarElement> car = dicCars[carId];
            if (isJumpingBehind)
            {
                bool addBuff = false;
                foreach (var item in car)
                {
                    if (item.entity != null && item.entity.entityData.id == dieEntity.entityData.id)
                    {
                        addBuff = true;
                        item.entity = null;
                    }

                    if (item.entity != null && addBuff)
                    {
                        BuffBase.Create(210000, item.entity);
                    }
                }
            }
            else
            {
                bool reverseTail = false;
                foreach (var item in car)
                {
                    if (item.entity != null && item.entity.entityData.id == dieEntity.entityData.id)
                    {
                        reverseTail = true;
                        item.entity = null;
                    }

                    //反正是尾部死亡
                    if (item.entity != null && reverseTail)
                    {
                        BuffBase.Create(210019, item.entity);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for an unknown or empty car, and also after the head's slot was cleared on
        /// its death.
        /// </summary>
        public BattleNpcEntity GetCarHead(int carId)
        {
            List<CarElement> car;
            if (dicCars.TryGetValue(carId, out car) && car.Count > 0)
            {
                return car[0].entity;
            }
            return null;
        }
        /// <summary>
        /// Skips index 0, the head, and any cleared slot; when includeId is not zero, the entity
        /// with that id is left out.
        /// </summary>
        public List<BattleBaseEntity> GetCarriages(int carId, int includeId)
        {
            List<BattleBaseEntity> entitys = new List<BattleBaseEntity>();
            // Uses an indexer, so an unknown carId throws.
            List<CarElement> car = dicCars[carId];
            for (int i = 0; i < car.Count; i++)
            {
                CarElement item = car[i];
                if (i > 0 && item.entity != null)
                {
                    bool addFlag = true;
                    if (includeId != 0)
                    {
                        addFlag = (item.entity.entityData.id == includeId) ? false : true;
                    }
                    if (addFlag)
                    {
                        entitys.Add(item.entity);
                    }
                }
            }
            return entitys;
        }

        /// <summary>
        /// Gives buff 7100017 to exactly one member: the first living one if the dead entity is the
        /// head, otherwise the first living one that is not the dead entity.
        /// </summary>
        public void AddWeelMars(BattleNpcEntity dieEntity)
        {
            int carId = dieEntity.GetEntityData().carId;
            bool isCarHead = FindEntityUtils.IsCarHead(dieEntity);
            List<CarElement> car = dicCars[carId];
            foreach (var item in car)
            {
                if (isCarHead && item.entity != null)
                {
                    BuffBase.Create(7100017, item.entity);
                    return;
                }

                if (item.entity != null && dieEntity.GetEntityData().id != item.entity.entityData.id)
                {
                    BuffBase.Create(7100017, item.entity);
                    return;
                }
            }
        }

        /// <summary>
        /// Mutable slot, so a death can null the entity while its list position, which carPreIndex
        /// relies on, stays the same.
        /// </summary>
        class CarElement
        {
            public BattleNpcEntity entity;
        }


        /// <summary>
        /// Queues a copy of a killed non-small monster for the other group. It draws a route from
        /// the pool, may swap baseId by career in cross pvp, and sets hp from the base factor and
        /// the given multiplier.
        /// </summary>
        private void AddPingPongUnit(int atkEntityId, BattleNpcEntity oldEntity, int groupIndex, int posY, float pvpHpFix, int pingPongCount)
        {
            MonsterEntityData oldEntityData = oldEntity.GetEntityData();
            if (oldEntityData.config.unit_category_type == (int)BattleDefine.UnitCategoryType.small_monster)
            {
                return;
            }
            if (pvpRandLineId == null || pvpRandLineId.Count == 0)
            {
                pvpRandLineId = new List<int> { 2, 3, 4, 5, 6 };
            }

            // Removing the drawn route means the five routes are each used once before the pool
            // refills.
            int randomLineIndex = BattleHelper.Random(0, pvpRandLineId.Count - 1);
            int tempRouteIndex = pvpRandLineId[randomLineIndex];
            pvpRandLineId.RemoveAt(randomLineIndex);
            int baseId = oldEntityData.baseId;
            if (battleProxy.IsCrossPvp())
            {
                if (baseId == BattleDefine.crossPvpBaseMonsterId || BattleDefine.dicCrossPvpMonsterIdCareer.ContainsKey(baseId))
                {
                    // A hero attacker supplies its career. A summon of any hero other than
                    // roleStrategyId maps to Forwards. Any other case falls through to the
                    // damage-based choice below.
                    BattleHeroEntity atk = battleEntityProxy.GetEntity(atkEntityId) as BattleHeroEntity;
                    if (atk != null)
                    {
                        int career = 0;
                        if (atk.IsHero())
                        {
                            career = atk.GetConfigData().career;
                        }
                        else if (atk.IsHeroSummonMonster())
                        {
                            if (atk.entityData.heroBaseId != battleEnterCtrl.roleStrategyId)
                            {
                                career = (int)BattleDefine.HeroProfession.Forwards;
                            }
                        }

                        if (career != 0 && dicCrossPvpCareerMonsterId.ContainsKey(career))
                        {
                            baseId = dicCrossPvpCareerMonsterId[career];
                        }
                        else
                        {
                            // Finds the two heroes with the most damage, leaving out
                            // roleStrategyId. An equal or smaller value only takes second place if
                            // it beats the current second.
                            Dictionary<int, BattleResultRoundInfo> allDmg = battleResultProxy.dicHeroAllDmg[atk.entityData.groupIndex];
                            int maxIndex = 0;//标题需要的怪id
                            int minIndex = 0;//副标题需要的怪id
                            long maxDmg = 0;
                            long minDmg = 0;
                            foreach (var item in allDmg)
                            {
                                int heroBaseId = item.Key;
                                BattleResultRoundInfo info = item.Value;
                                if (heroBaseId != battleEnterCtrl.roleStrategyId)
                                {
                                    long dmg = info.realDmgValue;
                                    if (dmg > maxDmg)
                                    {
                                        minIndex = maxIndex;
                                        minDmg = maxDmg;
                                        maxIndex = heroBaseId;
                                        maxDmg = dmg;
                                    }
                                    else if (dmg > minDmg)
                                    {
                                        minIndex = heroBaseId;
                                        minDmg = dmg;
                                    }
                                }
                            }

                            if (maxIndex != 0 && minIndex != 0)
                            {
                                // Chance of picking the second hero, with a floor of 5 percent: a
                                // top hero at 800 and a second at 200 give 200 * 100 / 1000 = 20.
                                long maxMinPer = IntMath.Divide(minDmg * 100, maxDmg + minDmg);
                                if (maxMinPer < 5)
                                {
                                    maxMinPer = 5;
                                }
                                int searchId = BattleHelper.ProbPctValue(maxMinPer) ? minIndex : maxIndex;
                                HeroInfo heroCharacterInfo;
                                if (DT.HeroData.data_get_base.TryGetValue(searchId, out heroCharacterInfo))
                                {
                                    if (dicCrossPvpCareerMonsterId.ContainsKey(heroCharacterInfo.career))
                                    {
                                        baseId = dicCrossPvpCareerMonsterId[heroCharacterInfo.career];
                                    }
                                }
                            }
                            else
                            {
                                // With only one damaging hero, that hero's career decides the
                                // monster, if the career has an entry.
                                HeroInfo heroCharacterInfo;
                                if (maxIndex != 0 && DT.HeroData.data_get_base.TryGetValue(maxIndex, out heroCharacterInfo))
                                {
                                    if (dicCrossPvpCareerMonsterId.ContainsKey(heroCharacterInfo.career))
                                    {
                                        baseId = dicCrossPvpCareerMonsterId[heroCharacterInfo.career];
                                    }
                                }
                            }
                        }
                    }

                    // The first bounce starts the cross-pvp monster guide.
                    if (pingPongCount == 1)
                    {
                        PlayerBattleGuideCtrl playerBattleGuideCtrl = Facade.GetCtrl<PlayerBattleGuideCtrl>();
                        playerBattleGuideCtrl.StartCrossPvpMonsterGuide();
                    }
                }
            }
            MonsterEntityData monsterEntityData = new MonsterEntityData();
            monsterEntityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            monsterEntityData.baseId = baseId;
            monsterEntityData.rotateSpeed = oldEntityData.rotateSpeed;
            monsterEntityData.group = oldEntityData.group;
            monsterEntityData.round = oldEntityData.round;
            monsterEntityData.gateId = oldEntityData.gateId;
            monsterEntityData.entityType = oldEntityData.entityType;
            monsterEntityData.isFly = oldEntityData.isFly;
            monsterEntityData.config = oldEntityData.config;
            // Starts at node 1 of its route, so CreatePingPongUnit places it on the second node
            // and faces it toward the third.
            monsterEntityData.lineNodeIndex = 1;
            monsterEntityData.phyFactor = oldEntityData.phyFactor;
            monsterEntityData.roundIndex = GenUnitIndexCreator.Instance.InfalteRoundIndex(groupIndex, monsterEntityData.round);
            monsterEntityData.offsetDir = oldEntityData.offsetDir;
            monsterEntityData.attrCalLev = oldEntityData.attrCalLev;
            monsterEntityData.lev = oldEntityData.lev;
            monsterEntityData.groupIndex = groupIndex;
            monsterEntityData.tempRouteIndex = tempRouteIndex;
            monsterEntityData.isPingPong = true;

            monsterEntityData.attr = EntityData.CreateEntityAttr();
            float baseHpFactor = oldEntityData.baseHpFactor;
            // Uses baseHpFactor rather than the old hpFactor, so multipliers do not stack from
            // bounce to bounce: base 0.8 with 1.5 gives 1.2 each time.
            monsterEntityData.hpFactor = baseHpFactor * pvpHpFix;
            monsterEntityData.baseHpFactor = baseHpFactor;
            monsterEntityData.pingPongCount = pingPongCount;
            monsterEntityData.pvpHpFix = pvpHpFix;
            GenUnitEntityStructure entityStructure = new GenUnitEntityStructure
            {
                entityData = monsterEntityData
            };
            // pvpInterval is passed to the element; UpdateLogic compares the element's realTime
            // with its waitTime before it calls CreatePingPongUnit.
            GenUnitElement genUnitElement = new GenUnitElement(entityStructure, pvpInterval, 0);
            EnPingPongQueue(monsterEntityData.groupIndex, genUnitElement);
        }

        /// <summary>
        /// Spawns a queued ping-pong monster. It resolves the current route from tempRouteIndex,
        /// sets attributes, places the unit at BattleDefine.offsetY on its node grid, runs
        /// InitUnit, and adds one unit to the round count for its group.
        /// </summary>
        public void CreatePingPongUnit(GenUnitElement pingPongEach)
        {
            MonsterEntityData nodeData = pingPongEach.entityStructure.entityData;
            int groupIndex = nodeData.groupIndex;
            int routeIndex = nodeData.tempRouteIndex;
            // The route is resolved only now, at release time, so route changes made while the
            // element waited in the queue take effect.
            nodeData.routeIndex = battlePvpProxy.GetChangeLine(groupIndex, routeIndex);

            UnitAttrData data = new UnitAttrData();
            data.hpFactor = nodeData.hpFactor;
            data.phyFactor = nodeData.phyFactor;
            data.baseId = nodeData.baseId;
            data.attrDict = nodeData.attr;
            data.lev = nodeData.lev;
            data.attrCalLev = nodeData.attrCalLev;
            data.groupIndex = nodeData.groupIndex;
            battleProxy.SetUnitAttr(data);


            BattleNpcEntity entity = null;
            RouteElement line = battleLevelProxy.GetLine(nodeData.routeIndex);
            int fromLineIndex = nodeData.lineNodeIndex;
            int curGridIndex = line.nodes[fromLineIndex].grid;
            int nextLineIndex = fromLineIndex + 1;
            int nextGridIndex = line.nodes[nextLineIndex].grid;

            VInt3 bornPos = BattleUtils.GetGridPosByOffset(curGridIndex, nextGridIndex, 0, nodeData.offsetDir, curGridIndex, battleProxy.battleType);
            VInt3 movePos = BattleUtils.GetGridPosByOffset(curGridIndex, nextGridIndex, 0, nodeData.offsetDir, nextGridIndex, battleProxy.battleType);

            entity = new BattleNpcEntity(nodeData);
            entity.Create();
            entity.SetState(BattleDefine.EntityState.move_lineing, line);
            if (Define.IS_ICEWORLD && BattleDefine.isHeroSkillPreview)
            {
                bornPos.x = IntMath.Divide(bornPos.x, 3);
                bornPos.z = bornPos.z - 400;
                entity.SetScale(800, 100000);
                entity.SetScale(1000, null, 10000);
                BuffBase.Create(210074, entity, null);
                BuffBase.Create(210075, entity, null);
            }

            entity.InitPos(bornPos.x, BattleDefine.offsetY, bornPos.z);
            entity.RotateToPos(movePos, false, 0f);

            if (Define.IS_ICEWORLD && BattleDefine.isHeroSkillPreview)
            {
                entity.PlayAnim("move", 0.0f, false);
            }
            InitUnit(entity, curGridIndex);

            //每次乒乓怪创建的时候都要刷新怪的轮次信息
            battleLevelProxy.AddRoundUnitNum(nodeData.round, (BattleDefine.UnitCategoryType)nodeData.config.unit_category_type, 1, groupIndex, BattleDefine.EntityType.monster);
        }
    }
}
