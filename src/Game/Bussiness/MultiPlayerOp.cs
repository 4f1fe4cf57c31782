/*
 * Tracks grid unlocking and rogue usage per player group through one shared instance. Initialize
 * loads the per-step placement requirements for the current battle mode and resets the per-group
 * maps. The getters index those maps directly, so Initialize must run first. Each finished
 * placement adds a credit. Once the credits reach the requirement, OpenGrid picks a random
 * eligible highland grid, deducts the requirement, and sends or queues the unlock;
 * OnOpenGridSuccess then advances the group to the next requirement. CountUseRogue keeps per-group
 * rogue totals and per-hero counters.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.BussinessData;
using System;
using Game.Logic;
using static Game.BussinessData.DT;

namespace Game.Bussiness
{
    public class MultiPlayerOp
    {
        /// <summary>
        /// Created when the type loads. Its state carries over between battles until Initialize is
        /// called again.
        /// </summary>
        public static MultiPlayerOp Instance = new MultiPlayerOp();

        private BattleLevelProxy battleLevelProxy;

        private BattleChessProxy battleChessProxy;

        private BattlePvpProxy battlePvpProxy;

        private BattleFrameActionCtrl battleFrameActionCtrl;

        private BattleEnterCtrl battleEnterCtrl;

        private BattleProxy battleProxy;

        /// <summary>
        /// Length of the requirement list for the current mode. A group is full once its opened
        /// count exceeds this value.
        /// </summary>
        private int maxOpenGridCount;

        private int currentOpenGridCount;
        //下一个需要开启的格子数量
        private int perNeedOpenGridCount;

        /// <summary>
        /// Groups are numbered 1 through playerCount, and Initialize seeds every per-group map for
        /// each of them.
        /// </summary>
        private int playerCount = 2;

        /// <summary>
        /// Maps an opened-grid count, starting at 1, to the placements needed for the next unlock.
        /// </summary>
        private Dictionary<int, int> dicNeedOpenGridCount = new Dictionary<int, int>();

        /// <summary>
        /// Per group, the current opened-grid count; it starts at 1 and grows only in
        /// OnOpenGridSuccess.
        /// </summary>
        private Dictionary<int, int> dicCurrentOpenGridCount = new Dictionary<int, int>();

        /// <summary>
        /// Per group, placement credits not yet spent; OpenGrid subtracts the current requirement
        /// when it unlocks.
        /// </summary>
        private Dictionary<int, int> dicRemianOpenGridCount = new Dictionary<int, int>();

        /// <summary>
        /// Per group, the total number of heroes placed; unlocks never reduce it.
        /// </summary>
        private Dictionary<int, int> dicPlaceHeroCount = new Dictionary<int, int>();
        //groupIndex->perNeedOpenGridCount
        private Dictionary<int, int> dicPerNeedOpenGridCount = new Dictionary<int, int>();
        //strategyID->rogueCounter
        private Dictionary<int, FifoMap<int, HeroRogueCounter>> dicRogueCounter = new Dictionary<int, FifoMap<int, HeroRogueCounter>>();
        //groupIndex->rogueId->UseRogueData
        private Dictionary<int, Dictionary<int, UseRogueData>> dicGroupIndexUseRogueData = new Dictionary<int, Dictionary<int, UseRogueData>>
        {
            {1,new Dictionary<int, UseRogueData>()},
            {2,new Dictionary<int, UseRogueData>()}
        };

        /// <summary>
        /// Per group, rogue uses counted by CountUseRogue, excluding plane-tagged rogues and the
        /// remore_rogue use type.
        /// </summary>
        private Dictionary<int, int> dicGroupIndexRogueCount = new Dictionary<int, int>
        {
            {1,0},{2,0}
        };

        private BattleFacade battleFacade;

        /// <summary>
        /// The list for table entry 106 is the default. PvP and single-tower modes replace it with
        /// entries 205 and 803. maxOpenGridCount always equals the length of the list in use.
        /// </summary>
        public void Initialize()
        {
            battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            battleFrameActionCtrl = Facade.GetCtrl<BattleFrameActionCtrl>();
            battleEnterCtrl = Facade.GetCtrl<BattleEnterCtrl>();
            battleProxy = Facade.GetProxy<BattleProxy>();
            // battleFacade is fetched once and kept across later Initialize calls.
            if (battleFacade == null)
            {
                battleFacade = Facade.GetFacade<BattleFacade>();
            }

            List<int> perOpenNeedGridCountList = DT.BattleData.data_chess_const[106].GetArrayArrayInt()[0];

            if (battleProxy.IsPvp())
            {
                perOpenNeedGridCountList = DT.BattleData.data_chess_const[205].GetArrayArrayInt()[0];
                maxOpenGridCount = perOpenNeedGridCountList.Count;
            }
            else if (battleProxy.IsSingleTower())
            {
                perOpenNeedGridCountList = DT.BattleData.data_chess_const[803].GetArrayArrayInt()[0];
                maxOpenGridCount = perOpenNeedGridCountList.Count;
            }
            else
            {
                maxOpenGridCount = DT.BattleData.data_chess_const[106].GetArrayArrayInt()[0].Count;
            }

            dicRemianOpenGridCount.Clear();
            dicCurrentOpenGridCount.Clear();
            dicPerNeedOpenGridCount.Clear();
            dicPlaceHeroCount.Clear();
            dicRogueCounter.Clear();
            // The rogue maps are rebuilt with empty entries for groups 1 and 2, so lookups for
            // either group succeed.
            dicGroupIndexUseRogueData = new Dictionary<int, Dictionary<int, UseRogueData>>(){
            {1,new Dictionary<int, UseRogueData>()},
            {2,new Dictionary<int, UseRogueData>()}
            };

            dicGroupIndexRogueCount = new Dictionary<int, int>
        {
            {1,0},{2,0}
        };

            dicNeedOpenGridCount.Clear();
            // For example, a list [2, 3, 4] gives need[1]=2, need[2]=3, need[3]=4 and
            // maxOpenGridCount 3. A group at opened count 1 then needs 2 placements for its first
            // unlock.
            for (int i = 0; i < perOpenNeedGridCountList.Count; i++)
            {
                //第一个格子无需计数，所以需要用户的格子从第2个开始
                int openCount = i + 1;
                int need = perOpenNeedGridCountList[i];
                dicNeedOpenGridCount[openCount] = need;
            }

            // Each group starts at opened count 1 with no credits; reading dicNeedOpenGridCount[1]
            // throws if the chosen list is empty.
            for (int i = 1; i <= playerCount; i++)
            {
                dicCurrentOpenGridCount[i] = 1;
                dicRemianOpenGridCount[i] = 0;
                dicPlaceHeroCount[i] = 0;
                dicPerNeedOpenGridCount[i] = dicNeedOpenGridCount[dicCurrentOpenGridCount[i]];
                dicRogueCounter[i] = new FifoMap<int, HeroRogueCounter>();
            }
        }

        public void OnPlaceHeroFinish(int groupIndex)
        {
            //技能预览中不需要处理开放格子
            if (BattleDefine.isHeroSkillPreview)
            {
                return;
            }

            // In cooperative mode with synced grid opening, only the local player's group is
            // counted here; placements by other groups return early.
            if (battleProxy.IsCooperate() && BattleDefine.isSyncOpenGrid)
            {
                if (!battlePvpProxy.IsMe(groupIndex))
                {
                    return;
                }
            }

            // The credit and the placement total are both increased before the unlock check, so
            // the placement that reaches the requirement triggers OpenGrid at once.
            int remianCount = dicRemianOpenGridCount[groupIndex];
            remianCount = remianCount + 1;
            dicRemianOpenGridCount[groupIndex] = remianCount;

            int count = dicPlaceHeroCount[groupIndex];
            count = count + 1;
            dicPlaceHeroCount[groupIndex] = count;

            if (battlePvpProxy.IsMe(groupIndex))
            {
                battleFacade.NotifyEvent("ShowOpenGridText");
            }

            // If OpenGrid finds no eligible grid, the credits stay unspent and are checked again
            // on the next placement.
            if (IsCanOpenGrid(groupIndex))
            {
                OpenGrid(groupIndex);
            }
        }

        /// <summary>
        /// Allows an unlock while the opened count is at most maxOpenGridCount and the credits
        /// cover the requirement. With max 3 and need 2, a group at count 3 holding 2 credits may
        /// still open; at count 4 it never can.
        /// </summary>
        public bool IsCanOpenGrid(int groupIndex)
        {
            //技能预览中不需要处理开放格子
            if (BattleDefine.isHeroSkillPreview)
            {
                return false;
            }

            int currentGrid = dicCurrentOpenGridCount[groupIndex];
            int remianCount = dicRemianOpenGridCount[groupIndex];
            int need = dicPerNeedOpenGridCount[groupIndex];
            return currentGrid <= maxOpenGridCount && remianCount >= need;
        }

        /// <summary>
        /// Adds one credit, calls IsCanOpenGrid, then removes the credit again. This tells whether
        /// one more placement would allow an unlock, leaving the state as it was.
        /// </summary>
        public bool IsNextCanOpenGrid(int groupIndex)
        {
            dicRemianOpenGridCount[groupIndex] = dicRemianOpenGridCount[groupIndex] + 1;
            bool res = IsCanOpenGrid(groupIndex);
            dicRemianOpenGridCount[groupIndex] = dicRemianOpenGridCount[groupIndex] - 1;
            return res;
        }

        /// <summary>
        /// True when the opened count equals maxOpenGridCount, which means one unlock remains
        /// before IsOpenGridFull becomes true.
        /// </summary>
        public bool IsFinalGrid(int groupIndex)
        {
            return dicCurrentOpenGridCount[groupIndex] == maxOpenGridCount;
        }

        /// <summary>
        /// Advances the opened count. Once it passes the last table key, no requirement is found
        /// and the previous requirement stays in place. With three entries, count 4 keeps need[3].
        /// </summary>
        public void OnOpenGridSuccess(int groupIndex, int grid)
        {
            int currentOpenGrid = dicCurrentOpenGridCount[groupIndex];
            currentOpenGrid = currentOpenGrid + 1;
            dicCurrentOpenGridCount[groupIndex] = currentOpenGrid;
            if (dicNeedOpenGridCount.TryGetValue(currentOpenGrid, out var need))
            {
                dicPerNeedOpenGridCount[groupIndex] = need;
            }
        }

        public int GetRemianOpenGridCount(int groupIndex)
        {
            return dicRemianOpenGridCount[groupIndex];
        }

        public int GetCurrentOpenGridCount(int groupIndex)
        {
            return dicCurrentOpenGridCount[groupIndex];
        }

        public int GetPerNeedOpenGridCount(int groupIndex)
        {
            return dicPerNeedOpenGridCount[groupIndex];
        }
        
        public int GetPlaceHeroCount(int groupIndex)
        {
            return dicPlaceHeroCount[groupIndex];
        }

        public int GetMaxOpenGridCount()
        {
            return maxOpenGridCount;
        }

        /// <summary>
        /// Placements still missing before the next unlock; zero or negative means the group
        /// already holds enough credits.
        /// </summary>
        public int GetOpenGridGap(int groupIndex)
        {
            return dicPerNeedOpenGridCount[groupIndex] - dicRemianOpenGridCount[groupIndex];
        }

        public bool IsOpenGridFull(int groupIndex)
        {
            return dicCurrentOpenGridCount[groupIndex] > maxOpenGridCount;
        }

        /// <summary>
        /// Collects every highland grid of the group that passes CanGridUnlock and picks one at
        /// random. A result of 0 means no choice; the method then returns false without spending
        /// credits.
        /// </summary>
        public bool OpenGrid(int groupIndex)
        {
            int unlockGrid = 0;
            //任选一个空地开启
            var ret = battleLevelProxy.GetHighlandGridListByGroupIndex(groupIndex);
            var canUnlockGrids = new List<int>();
            foreach (int grid in ret)
            {
                if (CanGridUnlock(groupIndex, grid))
                {
                    canUnlockGrids.Add(grid);
                }
            }
            if (canUnlockGrids.Count > 0)
            {
                int unLockIndex = -1;
                if (battleProxy.IsCooperate() && BattleDefine.isSyncOpenGrid)
                {
                    //这里不能用BattleHelper.RandomHero(有些客户端会用BattleHelper.RandomHero做随机而不用unity的随机)
                    unLockIndex = BaseUtils.MathRandom(0, canUnlockGrids.Count - 1);
                }
                else
                {
                    unLockIndex = BattleHelper.RandomHero(0, canUnlockGrids.Count - 1);
                }
                unlockGrid = canUnlockGrids[unLockIndex];
            }

            if (unlockGrid == 0)
            {
                return false;
            }

            //亲测这里不能性能优化，需要实时扣的
            int remianOpenGridCount = dicRemianOpenGridCount[groupIndex];
            // Credits are reduced by the current requirement rather than zeroed, so any surplus
            // carries over: 3 credits with need 2 leave 1.
            remianOpenGridCount -= dicPerNeedOpenGridCount[groupIndex];
            dicRemianOpenGridCount[groupIndex] = remianOpenGridCount;

            int strategyID = 0;

            // In synced cooperative mode, the unlock goes out as an OpenGridFrameAction through
            // SendMyCommonOp. Otherwise it is queued locally with AddOpenGrid. In both cases
            // strategyID is 0 and the last argument is false.
            if (battleProxy.IsCooperate() && BattleDefine.isSyncOpenGrid)
            {
                OpenGridFrameAction frame = BattleFrameActionData.GetOpenGridData(unlockGrid, strategyID, groupIndex, false);
                battlePvpProxy.SendMyCommonOp(frame);
            }
            else
            {
                battleFrameActionCtrl.AddOpenGrid(unlockGrid, strategyID, groupIndex, false);
            }
            return true;
        }

        /// <summary>
        /// Checks run in this order and stop at the first failure: already unlocked, barrier, scene
        /// object, no path for the group, or the strategy grid of either role.
        /// </summary>
        public bool CanGridUnlock(int groupIndex, int grid)
        {
            //格子已解锁
            if (battleLevelProxy.dicGroupIndexUnlockGrid[groupIndex].ContainsKey(grid))
            {
                return false;
            }

            //格子有障碍物
            if (battleChessProxy.GetBarrierStrategyEntityByGrid(grid, groupIndex) != null)
            {
                return false;
            }

            //格子有场景物件
            if (battleChessProxy.GetSceneObjectStrategyEntityByGrid(grid, groupIndex) != null)
            {
                return false;
            }

            if (battlePvpProxy.HasPath(groupIndex, grid) == false)
            {
                return false;
            }

            //格子有英雄
            for (int i = 1; i <= 2; i++)
            {
                int roleGrid = battleEnterCtrl.GetRoleStrategyGrid(i);
                if (roleGrid == grid)
                {
                    return false;
                }
            }

            //特殊处理：单金
            int row = battleLevelProxy.GetGridRow(grid);
            // In the single-gold dungeon, grids in rows 12 and below are never unlockable.
            if (battleProxy.IsSingleGoldDungeon() && row <= 12)
            {
                return false;
            }

            // A row may hold at most three unlocked grids. The candidate is also refused if the
            // sorted row would contain two gaps of exactly 2. For example, unlocked 5 and 7 plus
            // candidate 9 sort to 5, 7, 9, which has two such gaps, so it is refused; 5, 7, 8 has
            // only one and passes.
            bool isSameRow = battleLevelProxy.dicGroupIndexRowUnlockGrid[groupIndex].TryGetValue(row, out var sameRowGridList);
            if (isSameRow)
            {
                //同组已开启格子列表
                if (sameRowGridList.Count >= 3)
                {
                    return false;
                }
                int sameCount = 0;
                List<int> op = CloneUtils.Copytab(sameRowGridList);
                op.Add(grid);
                op.Sort(AlgoUtils.SortLessThan);
                for (int i = 0; i < op.Count; i++)
                {
                    int current = op[i];
                    int before = 0;
                    if (i > 0)
                    {
                        before = op[i - 1];
                    }
                    if (before != 0)
                    {
                        if (current - before == 2)
                        {
                            sameCount = sameCount + 1;
                            if (sameCount >= 2)
                            {
                                return false;
                            }
                        }
                    }
                }
            }


            if (BattleDefine.openGridNotLimit)
            {
                return true;
            }

            //格子上下左右至少有1个建筑格或者已经解锁的空地
            List<int> checkList = new List<int>();
            checkList.Add(battleLevelProxy.GetGridByDir(grid, BattleDefine.Dir.up));
            checkList.Add(battleLevelProxy.GetGridByDir(grid, BattleDefine.Dir.down));
            checkList.Add(battleLevelProxy.GetGridByDir(grid, BattleDefine.Dir.left));
            checkList.Add(battleLevelProxy.GetGridByDir(grid, BattleDefine.Dir.right));

            // Passes as soon as one of the four neighbours is an unlocked highland grid for this
            // group. Neighbours without grid attributes are skipped. If none qualifies, the grid
            // is refused.
            foreach (int gridIndex in checkList)
            {
                GridAttrElement gridAttr = battleLevelProxy.GetGridAttr(gridIndex, groupIndex);
                if (gridAttr == null)
                {
                    continue;
                }
                if (gridAttr.placeType == BattleDefine.PlaceType.highland)
                {
                    if (gridAttr.isLock == false)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Forces an unlock without placements. Credits are set to exactly the requirement, and a
        /// random eligible grid is picked with Random.Range, whose upper bound is exclusive so any
        /// index can come up. After the deduction, the credits are 0. It always queues locally and
        /// ignores maxOpenGridCount. It does nothing for an uninitialized group or when no grid is
        /// eligible.
        /// </summary>
        public void DebugOpenGrid(int groupIndex)
        {
            if (!dicPerNeedOpenGridCount.TryGetValue(groupIndex, out int per))
            {
                return;
            }
            dicRemianOpenGridCount[groupIndex] = per;
            int unlockGrid = 0;
            //任选一个空地开启
            List<int> ret = battleLevelProxy.GetHighlandGridListByGroupIndex(groupIndex);
            List<int> canUnlockGrids = new List<int>();
            foreach (int grid in ret)
            {
                if (CanGridUnlock(groupIndex, grid))
                {
                    canUnlockGrids.Add(grid);
                }
            }
            if (canUnlockGrids.Count > 0)
            {
                int unLockIndex = UnityEngine.Random.Range(0, canUnlockGrids.Count);
                unlockGrid = canUnlockGrids[unLockIndex];
            }
            if (unlockGrid == 0)
            {
                return;
            }

            int remianOpenGridCount = dicRemianOpenGridCount[groupIndex];
            remianOpenGridCount -= dicPerNeedOpenGridCount[groupIndex];
            dicRemianOpenGridCount[groupIndex] = remianOpenGridCount;

            int strategyID = 0;

            battleFrameActionCtrl.AddOpenGrid(unlockGrid, strategyID, groupIndex, false);
        }

        /// <summary>
        /// Updates three tallies for one rogue use: the group total, a counter keyed by hero, and
        /// usage data keyed by rogue id.
        /// </summary>
        public void CountUseRogue(int rogueId, int rogueIndex, int groupIndex, int type)
        {
            RogueInfo rogue = GetRogueConfig(rogueId);
            if (rogue == null)
            {
                PrintUtils.LogErrorFormat("无法根据[{0}]获取到rogue", rogueId);
                return;
            }
            //选择飞机不算入使用数量
            if(rogue.tag != (int)BattleDefine.RogueTag.plane && type != (int)BattleDefine.UseRogueType.remore_rogue)
            {
                int groupRogueCount = dicGroupIndexRogueCount[groupIndex];
                dicGroupIndexRogueCount[groupIndex] = groupRogueCount + 1;
            }

            int unionId = 0;
            int iconId = 0;
            int tempRogueId = 0;

            // Rogues tied to a hero are counted under that hero's id. All other rogues share key
            // 0, and that shared counter keeps the icon and id of the first such rogue only.
            if (rogue.hero_id != 0)
            {
                unionId = rogue.hero_id;
            }
            else
            {
                iconId = rogue.icon;
                tempRogueId = rogueId;
            }

            var rogueCounter = dicRogueCounter[groupIndex];
            HeroRogueCounter counter = null;
            // An existing counter is reused, so its count accumulates across every rogue that maps
            // to the same key.
            if (rogueCounter.Contains(unionId))
            {
                counter = rogueCounter.Get(unionId);
            }
            else
            {
                counter = new HeroRogueCounter() { count = 0, heroId = unionId, iconId = iconId, rogueId = tempRogueId };
                rogueCounter.PushBack(unionId, counter);
            }
            counter.count = counter.count + 1;

            Dictionary<int, UseRogueData> dicUseRogueData = dicGroupIndexUseRogueData[groupIndex];
            // rogueIndex is recorded only on the first use of a rogue id; later uses just increase
            // num.
            if (dicUseRogueData.TryGetValue(rogueId, out UseRogueData useRogueData))
            {
                useRogueData.num = useRogueData.num + 1;
            }
            else
            {
                useRogueData = new UseRogueData()
                {
                    rogueId = rogueId,
                    rogueIndex = rogueIndex,
                    num = 1
                };
                dicUseRogueData[rogueId] = useRogueData;
            }
        }

        public int GetRogueCount(int groupIndex)
        {
            return dicGroupIndexRogueCount[groupIndex];
        }

        public FifoMap<int, HeroRogueCounter> GetUseRogueCount(int groupIndex)
        {
            return dicRogueCounter[groupIndex];
        }

        /// <summary>
        /// Builds a Lua table mapping heroId to use count. An unknown group yields an empty table,
        /// and non-hero rogues all appear under key 0.
        /// </summary>
        public LuaInterface.LuaTable GetUseRogueCountTable(int groupIndex)
        {
            LuaInterface.LuaTable luaTB = GameContext.GetInstance().LuaState.NewTable(0, 0);
            if (dicRogueCounter.TryGetValue(groupIndex, out FifoMap<int, HeroRogueCounter> map))
            {
                foreach (var node in map.Items())
                {
                    luaTB[node.Value.heroId] = node.Value.count;
                }
            }
            return luaTB;
        }

        /// <summary>
        /// Returns null when the group has no data for rogueId. A group other than 1 or 2 throws,
        /// because the outer map is indexed directly.
        /// </summary>
        public UseRogueData GetHeroUseRogueData(int groupIndex, int rogueId)
        {
            if (!dicGroupIndexUseRogueData[groupIndex].TryGetValue(rogueId, out UseRogueData data))
            {
                return null;
            }
            return data;
        }

        public int GetHeroRogueCount(int groupIndex, int unionId)
        {
            var rogueCounter = dicRogueCounter[groupIndex];
            if (rogueCounter.Contains(unionId))
            {
                return rogueCounter.Get(unionId).count;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Looks in the rogue table first, then in the hero-rogue mapping. When both miss, the
        /// assertion check fails and rogue stays null, which CountUseRogue logs before returning.
        /// </summary>
        public RogueInfo GetRogueConfig(int rogueId)
        {
            bool isExists = DT.RogueData.data_rogue_data.TryGetValue(rogueId, out RogueInfo rogue);
            if (!isExists)
            {
                isExists = DT.RogueData.data_hero_rogue_id_to_data.TryGetValue(rogueId, out rogue);
            }
            AssertExUtils.IsTrue(isExists, "肉鸽配置不存在[rogueId.%s]", rogueId);
            return rogue;
        }
    }
}
