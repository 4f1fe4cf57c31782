/*
 * Adds a configured buff list to units on a set of listened grids and flags those buffs for
 * removal when the units leave. OnAwake picks the grids by target mode, registers enter and exit
 * listeners and buffs units already standing there. In dynamic mode OnChangeLine builds the grids
 * from the end of a new line instead, swapping listeners and stripping buffs given on the old
 * grids. addBuffEntitys tracks buffed units for those line changes and for OnDestroy. With
 * isCheckKillOut set, entering does nothing until the unit queue reports kill-out, and leaving
 * also cuts a unit's max HP once.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;


namespace Game.Bussiness
{
    /// <summary>
    /// 遇到格子增加BUFF
    /// </summary>
    public class EnterGridAddBuffEvent : EventBase
    {
        List<int> buffIdList;
        // 动态格子数目
        private int remainMaxGridIndex;
        private HashSet<int> dicListenerGrid = new HashSet<int>();
        /// <summary>
        /// The dynamic grids in the order OnChangeLine took them, used to find units already
        /// standing there.
        /// </summary>
        private List<int> listenerGrid = new List<int>();
        private BattleEventParam enterGridEventIter;
        private BattleEventParam exitGridEventIter;
        private BattleEventParam changeLineEventIter;
        /// <summary>
        /// Ids of units given buffs by this event; cleared when those buffs are flagged on a line
        /// change or destroy.
        /// </summary>
        private HashSet<int> addBuffEntitys = new HashSet<int>();
        // Ids of units whose max HP has already been reduced by the mission HP factor.
        private HashSet<int> hpFixedEntitys = new HashSet<int>();
        // 猛兽之巢关卡特殊状态记录
        private bool isCheckKillOut;
        
        /// <summary>
        /// Gates OnUnitEnterGrid; with isCheckKillOut set it stays false until OnUpdate sees the
        /// unit queue report kill-out.
        /// </summary>
        private bool isRunning;
        protected override void __delete()
        {
            // Each listener is removed only if it was registered, since dynamic mode registers
            // none until a line change.
            if (enterGridEventIter != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_enter_grid, enterGridEventIter);
                enterGridEventIter = null;
            }
            if (exitGridEventIter != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_exit_grid, exitGridEventIter);
                exitGridEventIter = null;
            }
            if (changeLineEventIter != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.change_line, changeLineEventIter);
                changeLineEventIter = null;
            }
            base.__delete();
        }

        public override void OnAwake()
        {

            // 需要改变状态
            isCheckKillOut = GetString("条件") == "主线重复打";
            isRunning = true;
            if (isCheckKillOut)
            {
                isRunning = false;
            }

            buffIdList = GetIntList("BUFFID") ?? new List<int>();

            var targetString = GetString("目标");
            if (targetString == "单位格子")
            {
                dicListenerGrid.Add(bindEntity.curGrid);
            }
            else if (targetString == "格子列表")
            {
                List<int> listGrid = GetIntList("Grids");
                foreach (int grid in listGrid)
                {
                    dicListenerGrid.Add(grid);
                }
            }
            else if (targetString == "动态格子")
            {
                changeLineEventIter = new BattleEventParam();
                changeLineEventIter.callParam = OnChangeLine;
                battleEventCtrl.AddListener(BattleDefine.Event.change_line, changeLineEventIter);

                // Dynamic mode returns before any grid listener is registered or any unit is
                // scanned; both happen in OnChangeLine.
                remainMaxGridIndex = GetInt("距离");

                return;
            }
            else if (targetString == "参数格子")
            {
                dicListenerGrid.Add(ConfigUtils.GetParamInt(param, "grid"));
            }

            enterGridEventIter = new BattleEventParam() { listenGrids = dicListenerGrid, callParam = OnUnitEnterGrid };
            battleEventCtrl.AddListener(BattleDefine.Event.unit_enter_grid, enterGridEventIter);

            exitGridEventIter = new BattleEventParam() { listenGrids = dicListenerGrid, callParam = OnUnitExitGird };
            battleEventCtrl.AddListener(BattleDefine.Event.unit_exit_grid, exitGridEventIter);

            // Units already standing on a listened grid raise no enter event, so monsters and hero
            // summons of groups 1 and 2 are sent through the enter handler by hand. With
            // isCheckKillOut set, isRunning is still false here, so this scan buffs nobody.
            var entitys = new List<BattleBaseEntity>();
            foreach (var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, 1).Items())
            {
                entitys.Add(node.Value);
            }
            foreach (var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, 2).Items())
            {
                entitys.Add(node.Value);
            }
            foreach (var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, 1).Items())
            {
                entitys.Add(node.Value);
            }
            foreach (var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, 2).Items())
            {
                entitys.Add(node.Value);
            }
            foreach (var entity in entitys)
            {
                if (dicListenerGrid.Contains(entity.curGrid))
                {
                    OnUnitEnterGrid(new BattleEventUnitEnterGridCallParam { id = entity.entityData.id },
                        BattleDefine.Event.unit_enter_grid);
                }
            }
        }

        // 整个关卡记录监听
        protected override void OnUpdate(int delta)
        {
            if (isCheckKillOut)
            {
                // Re-read on every update, so the enter handler switches off again whenever the
                // queue stops reporting kill-out.
                isRunning = GenUnitQueue.Instance.GetIsKillOut();
            }
        }

        long OnUnitEnterGrid(BattleEventCallParam _param, int eventType)
        {
            if (!isRunning)
                return 0;

            var param = (BattleEventUnitEnterGridCallParam)_param;
            int entityId = param.id;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(entityId);
            if (entity == null)
                return 0;

            // Strategy units and role strategies are never buffed.
            if (entity.IsStrategyUnit() || entity.IsRoleStrategy())
                return 0;

            //单位类型判断
            if (GetString("单位类型") == "非召唤物" && FindEntityUtils.IsSummonMonster(entity))
                return 0;
            // Any other unit type value applies no filter.
            if (GetString("单位类型") == "精英怪物" && !FindEntityUtils.IsElite(entity))
                return 0;


            foreach (var buffId in buffIdList)
            {
                BuffBase.Create(buffId, entity);
            }

            // Recorded so the buffs can be flagged later; the set keeps one entry per unit even if
            // it enters twice.
            addBuffEntitys.Add(entity.entityData.id);
            return 1;
        }

        long OnUnitExitGird(BattleEventCallParam _param, int eventType)
        {
            // Unlike entering, leaving is handled even while isRunning is false.
            var param = (BattleEventUnitExitGridCallParam)_param;
            int entityId = param.id;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(entityId);
            // The id is dropped before the null check, so a unit that no longer exists still
            // leaves tracking.
            addBuffEntitys.Remove(entityId);
            if (entity == null)
                return 0;

            if (entity.IsStrategyUnit() || entity.IsRoleStrategy())
                return 0;

            //单位类型判断
            if (GetString("单位类型") == "非召唤物" && FindEntityUtils.IsSummonMonster(entity))
                return 0;
            if (GetString("单位类型") == "精英怪物" && !FindEntityUtils.IsElite(entity))
                return 0;

            // 对猛兽之巢品质关做特殊处理，缩小boss格子的血量
            bool isAddBuff = this.isCheckKillOut && ((BattleNpcEntity)entity).GetEntityData().missionFixHp != 0f
                && hpFixedEntitys.Add(entityId);
            // The HP cut needs isCheckKillOut and a nonzero missionFixHp, and happens once per
            // unit, because hpFixedEntitys.Add is reached last and returns false for an id already
            // present.
            if (isAddBuff)
            {
                long oldHpLimit = entity.GetTotalAttr(BattleDefine.Attr.max_hp);
                float multiple = ((BattleNpcEntity)entity).GetEntityData().missionFixHp * 100;
                // Max HP is divided by missionFixHp in a ×100 integer form: 10000 max HP with
                // missionFixHp 2.5 gives multiple 250 and 1000000 / 250 = 4000. The int cast drops
                // anything below hundredths, so 1.234 counts as 1.23.
                long newHpLimit = IntMath.Divide(oldHpLimit * 100, (int)multiple);
                long oldHpValue = entity.GetAttr(BattleDefine.Attr.hp);
                entity.SetAttr(BattleDefine.Attr.max_hp, newHpLimit);
                if (oldHpValue > newHpLimit)
                {
                    entity.SetAttr(BattleDefine.Attr.hp, newHpLimit);
                }

                // Only bosses and elites with a top bar have it rebuilt to show the new cap.
                if (FindEntityUtils.IsBossOrElite(entity) && entity.entityTop != null)
                {
                    entity.entityTop.InitHp();
                    entity.entityTop.RefreshHp();
                }
            }

            foreach (var buffId in buffIdList)
            {
                var buff = entity.GetBuffById(buffId);
                if (buff != null)
                {
                    buff.SetRemove(true);
                }
            }
            return 1;
        }

        /// <summary>
        /// 路线改变，刷新监听格子
        /// </summary>
        long OnChangeLine(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventChangeLineCallParam)_param;
            var originLineId = param.originLineId;
            var lineId = GetInt("路线ID");
            // Only a change away from the line set in config rebuilds the grids; other line
            // changes are ignored.
            if (originLineId == lineId)
            {
                dicListenerGrid.Clear();
                listenerGrid.Clear();
                var gridMap = battleLevelProxy.GetLineGrids(param.newLineId);
                int index = remainMaxGridIndex;
                // Walks the new line's grids from the last one backward, taking remainMaxGridIndex
                // of them: with 10 grids and a value of 3, the last three are taken, last first. A
                // value of 0 or less takes none.
                for (var node = gridMap.Items().Last; node != null; node = node.Previous)
                {
                    if (index <= 0)
                        break;
                    var grid = node.Value.Value;
                    dicListenerGrid.Add(grid);
                    index--;
                    listenerGrid.Add(grid);
                }

                // 取消监听
                if (enterGridEventIter != null)
                {
                    // The old listeners are removed before new ones are registered for the rebuilt
                    // grid set.
                    battleEventCtrl.RemoveListener(BattleDefine.Event.unit_enter_grid, enterGridEventIter);
                    enterGridEventIter = null;
                }
                if (exitGridEventIter != null)
                {
                    battleEventCtrl.RemoveListener(BattleDefine.Event.unit_exit_grid, exitGridEventIter);
                    enterGridEventIter = null;
                }

                //重新注册监听
                enterGridEventIter = new BattleEventParam() { listenGrids = dicListenerGrid, callParam = OnUnitEnterGrid };
                battleEventCtrl.AddListener(BattleDefine.Event.unit_enter_grid, enterGridEventIter);

                exitGridEventIter = new BattleEventParam() { listenGrids = dicListenerGrid, callParam = OnUnitExitGird };
                battleEventCtrl.AddListener(BattleDefine.Event.unit_exit_grid, exitGridEventIter);

                // 移除原来格子上的Buff
                foreach (var id in addBuffEntitys)
                {
                    // Buffs given on the old grids are flagged on every tracked unit, then
                    // tracking starts afresh.
                    var entity = battleEntityProxy.GetEntity(id);
                    if (entity == null)
                        continue;
                    foreach (var buffId in buffIdList)
                    {
                        var buff = entity.GetBuffById(buffId);
                        if (buff != null)
                        {
                            buff.SetRemove(true);
                        }
                    }
                }
                // hpFixedEntitys is not cleared, so a unit keeps its one-time HP cut across line
                // changes.
                addBuffEntitys.Clear();

                // Units of param.groupIndex already on the new grids go through the enter handler,
                // since no enter event will come for them.
                var entityList = battleLevelProxy.GetGridEntitys(param.groupIndex, listenerGrid);
                foreach (var node in entityList)
                {
                    OnUnitEnterGrid(new BattleEventUnitEnterGridCallParam() { id = node.entityData.id },
                        BattleDefine.Event.unit_enter_grid);
                }
            }

            return 1;
        }

        protected override void OnDestroy()
        {
            // Flags this event's buffs for removal on every tracked unit, skipping units no longer
            // found.
            foreach (var id in addBuffEntitys)
            {
                var entity = battleEntityProxy.GetEntity(id);
                if (entity == null)
                    continue;
                foreach (var buffId in buffIdList)
                {
                    var buff = entity.GetBuffById(buffId);
                    if (buff != null)
                    {
                        buff.SetRemove(true);
                    }
                }

            }
            addBuffEntitys.Clear();
        }
    }
}
