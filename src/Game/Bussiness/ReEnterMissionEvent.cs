/*
 * Raises monster HP and toggles a kill-out speed-up mode by how close monsters are to row 15. Grid
 * enter and exit events keep two counters of monsters within 开启距离 and 结束距离. OnUpdate turns
 * speed-up on when no monster is inside the start zone, or when three gates have passed since it
 * opened. It turns speed-up off whenever a monster is inside the end zone. Gate starts raise the
 * HP multiplier from ratioList once 波数 is reached, and again 3, 6 and 9 gates after speed-up
 * opened.
 */
using Game.Logic;

namespace Game.Bussiness
{
    // 督军回归关卡
    public class ReEnterMissionEvent : EventBase
    {
        private bool opening;
        private bool isRunning;
        /// <summary>
        /// count1 counts monsters whose distance (15 minus row) is within 开启距离, and count2 those
        /// within 结束距离. Enter adds and exit subtracts with the same test, so the counts balance per
        /// grid.
        /// </summary>
        private int count1;
        private int count2;
        private bool isShowUITips;
        private float hpRatio;
        private int index;
        private int startGateId;
        private BattleEventParam enterGridEventIter;
        private BattleEventParam exitGridEventIter;
        private BattleEventParam gateStartEventIter;
        private float[] ratioList;

        /// <summary>
        /// Removes all three listeners and clears the references, so a repeated call skips the
        /// removals.
        /// </summary>
        protected override void __delete()
        {
            if (null != enterGridEventIter)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_enter_grid, enterGridEventIter);
                enterGridEventIter = null;
            }

            if (null != exitGridEventIter)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_exit_grid, exitGridEventIter);
                exitGridEventIter = null;
            }
            if (null != gateStartEventIter)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.gate_start, gateStartEventIter);
                gateStartEventIter = null;
            }
            base.__delete();
        }

        public override void OnAwake()
        {
            enterGridEventIter = new BattleEventParam()
            {
                callParam = OnUnitEnterGrid
            };
            battleEventCtrl.AddListener(BattleDefine.Event.unit_enter_grid, enterGridEventIter);
            exitGridEventIter = new BattleEventParam()
            {
                callParam = OnUnitExitGird
            };
            battleEventCtrl.AddListener(BattleDefine.Event.unit_exit_grid, exitGridEventIter);
            gateStartEventIter = new BattleEventParam()
            {
                callParam = OnGateStartEvent
            };
            battleEventCtrl.AddListener(BattleDefine.Event.gate_start, gateStartEventIter);
            isRunning = false;
            opening = false;
            count1 = 0;
            count2 = 0;
            isShowUITips = true;
            if (ExistsParams("显示UI"))
            {
                isShowUITips = GetBool("显示UI");
            }

            // index is incremented before each read, so ratioList[0] is read only after closings
            // have pushed index below 0.
            ratioList = new[] { 1.5f, 2f, 4f, 8f };
            hpRatio = 1f;
            index = 0;
        }

        private long OnGateStartEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventGateStartCallParam)_param;
            //达到指定波数后开启hp倍数增加
            if (!isRunning && param.gateId >= GetInt("波数", 0))
            {
                // isRunning is set only here, so this runs once: the first gate whose id reaches
                // 波数 raises HP to ratioList[1], which is 2×.
                isRunning = true;
                // 每固定波次，怪物血量上升
                index++;
                if (index >= 0 && index < ratioList.Length)
                {
                    hpRatio = ratioList[index];
                }
                GenUnitQueue.Instance.SetFixHpPct(hpRatio);
            }
            
            // 开启加速后每隔3波提升怪物血量倍率
            if (startGateId != 0 && param.gateId - startGateId == 3)
            {
                // startGateId 0 means speed-up is not open, so opening on gate 0 disables these
                // steps. Example: if speed-up opens at gate 10 with index 1, gates 13, 16 and 19
                // set HP to 4×, then 8×. At gate 19 it stays 8×, since index 4 is out of range.
                index++;
                if (index >= 0 && index < ratioList.Length)
                {
                    hpRatio = ratioList[index];
                }
                GenUnitQueue.Instance.SetFixHpPct(hpRatio);
            }
            if (startGateId != 0 && param.gateId - startGateId == 6)
            {
                index++;
                if (index >= 0 && index < ratioList.Length)
                {
                    hpRatio = ratioList[index];
                }
                GenUnitQueue.Instance.SetFixHpPct(hpRatio);
            }
            if (startGateId != 0 && param.gateId - startGateId == 9)
            {
                index++;
                if (index >= 0 && index < ratioList.Length)
                {
                    hpRatio = ratioList[index];
                }
                GenUnitQueue.Instance.SetFixHpPct(hpRatio);
            }

            return 1;
        }

        protected override void OnUpdate(int delta)
        {
            if (isRunning)
            {
                // Ignore remains when neither condition holds; it leaves opening as it is but
                // still sends SetIsKillOut(false) below.
                OptResult result = OptResult.Ignore;
                if ((count1 <= 0 ||
                        (startGateId != 0 && battlePvpProxy.curGateId - startGateId >= 3)))
                {
                    result = OptResult.True;
                }
                // A monster inside the end zone overrides the start condition.
                if (count2 > 0)
                {
                    result = OptResult.False;
                }

                if (!opening && result == OptResult.True)
                {
                    opening = true;
                    if (isShowUITips)
                    {
                        battleFacade.NotifyEvent("ShowMonsterSpeedupNode");
                    }
                    // The gate at opening time anchors the +3, +6 and +9 HP steps and the
                    // three-gate rule above.
                    startGateId = battlePvpProxy.curGateId;
                }
                if (opening && result == OptResult.False)
                {
                    opening = false;
                    if (isShowUITips)
                    {
                        battleFacade.NotifyEvent("HideMonsterSpeedupNode");
                    }

                    startGateId = 0;
                    // Closing steps index back by one without changing hpRatio, so the next step
                    // reuses the same ratio slot, for example 4× again.
                    index -= 1;
                }

                GenUnitQueue.Instance.SetIsKillOut(result == OptResult.True);
            }
        }

        private long OnUnitEnterGrid(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventUnitEnterGridCallParam)_param;
            int entityId = param.id;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(entityId);
            if (entity == null || entity.IsMonster() == false || param.grid == 0)
                return 0;
            int grid = param.grid;
            int row = battleLevelProxy.GetGridRow(grid);
            // Example: a monster entering row 12 has distance 3; with 开启距离 5 and 结束距离 2 it raises
            // count1 only.
            int distance = 15 - row;
            if (distance <= GetInt("开启距离", 0))
            {
                count1 += 1;
            }

            if (distance <= GetInt("结束距离", 0))
            {
                count2 += 1;
            }
            return 1;
        }

        private long OnUnitExitGird(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventUnitExitGridCallParam)_param;
            int entityId = param.id;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(entityId);
            // Non-monsters and grid 0 are skipped exactly as on entry, which keeps the counts
            // symmetric.
            if (entity == null || entity.IsMonster() == false || param.grid == 0)
                return 0;
            int grid = param.grid;
            int row = battleLevelProxy.GetGridRow(grid);
            int distance = 15 - row;
            if (distance <= GetInt("开启距离", 0))
            {
                count1 -= 1;
            }

            if (distance <= GetInt("结束距离", 0))
            {
                count2 -= 1;
            }
            return 1;
        }
    }
}
