/*
 * Places hand-specified monsters for the main UI and holds them until they are released.
 * CreateSpecUnit fills a request for gate 1, lane 1 and level 1 and passes it to CreateUnitInner.
 * That method builds the entity data and attributes, works out start and target positions from
 * explicit coordinates or from the route, and creates the entity. InitUnit then registers the
 * entity with a move-to-position AI and keeps it hidden. Each entity waits in aryMonster until
 * StartMove shows or starts all of them, sets their move speed and empties the list.
 */
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    public class MainUiManualGenUnit : GenUnitBase
    {
        public MainUiManualGenUnit(GateElement gate, RoundElement roundInfo) : base(gate, roundInfo)
        {
        }

        /// <summary>
        /// One spawn request; CreateSpecUnit never sets gridIndex, so it stays 0 on that path.
        /// </summary>
        private class MainUiInnerCreateGenUnitElement
        {
            public int order;
            public int round;
            public int gateId;
            public int grid;
            public int baseId;
            public int lineId;
            public int level;
            public int initPosX;
            public int initPosZ;
            public int endPosX;
            public int endPosZ;
            public int gridIndex;
        }

        // Vector3.zero | Vector3.zero 的时候 使用线路的值
        public void CreateSpecUnit(int order, int baseId, int initPosX, int initPosZ, int endPosX, int endPosZ)
        {
            // Round, gate, lane and level are fixed here; order ranks the unit, and order 1
            // becomes firstMonster.
            var data = new MainUiInnerCreateGenUnitElement();
            data.order = order;
            data.round = 1;
            data.gateId = 1;
            data.grid = 0;
            data.baseId = baseId;
            data.lineId = 1;
            data.level = 1;
            data.initPosX = initPosX;
            data.initPosZ = initPosZ;
            data.endPosX = endPosX;
            data.endPosZ = endPosZ;

            GateElement gateElement = battleLevelProxy.GetGate(data.gateId);
            CreateUnitInner(data, gateElement);
        }

        private void CreateUnitInner(MainUiInnerCreateGenUnitElement data, GateElement gate)
        {
            var order = data.order;
            var round = data.round;
            var gateId = data.gateId;
            var grid = data.grid;
            var baseId = data.baseId;
            var lineId = data.lineId;
            var gridIndex = data.gridIndex;
            var level = data.level;
            var initPosX = data.initPosX;
            var initPosZ = data.initPosZ;
            var endPosX = data.endPosX;
            var endPosZ = data.endPosZ;

            // The group comes from battlePvpProxy's current group, not from the request.
            var groupIndex = battlePvpProxy.groupIndex;
            UnitInfo baseInfo;
            AssertExUtils.IsTrue(DT.UnitData.data_unit_data.TryGetValue(baseId, out baseInfo), "手动发怪时无法根据[baseId.{0}]找到配置",baseId);
            BattleDefine.EntityType type = BattleDefine.EntityType.monster;
            MonsterEntityData data1 = new MonsterEntityData();
            var entityId = battleEntityProxy.GetEntityUniqueId(groupIndex);
            data1.id = entityId;
            data1.baseId = baseId;
            data1.rotateSpeed = baseInfo.rotate_speed;
            data1.group = BattleDefine.EntityGroup.enemy;
            data1.round = round;
            data1.gateId = gate.gateId;
            data1.entityType = type;
            data1.isFly = baseInfo.walk_type == 1;
            data1.config = baseInfo;
            data1.groupIndex = groupIndex;
            // Lane 0 falls back to route 1 for movement, while tempRouteIndex keeps the raw lane.
            data1.routeIndex = lineId == 0 ? 1 : lineId;
            data1.lineNodeIndex = 1;
            data1.step = 1;
            data1.tempRouteIndex = lineId;
            data1.offsetDir = BattleDefine.GridOffsetDir.mid;
            data1.genFrame = BattleDefine.logicFrame;
            data1.notCalRoundUnit = true;
            // Level 0 means the proxy's shared monster level is used, and a nonzero level
            // overrides it; CreateSpecUnit always passes 1.
            data1.attrCalLev = battlePvpProxy.monsterLev;
            if (level != 0)
            {
                data1.attrCalLev = level;
            }

            data1.lev = data1.attrCalLev;
            data1.order = order;
            var hpFactor = 1;
            var phyFactor = 1;
            data1.attr = EntityData.CreateEntityAttr();
            // Attributes are filled into the freshly created dictionary by SetUnitAttr, with both
            // factors fixed at 1.
            battleProxy.SetUnitAttr(new UnitAttrData()
            {
                hpFactor = hpFactor,
                phyFactor = phyFactor,
                baseId = data1.baseId,
                attrDict = data1.attr,
                lev = data1.lev,
                attrCalLev = data1.attrCalLev,
                groupIndex = data1.groupIndex,
                gateId = data1.gateId
            });
            // Base move speed is overwritten with 100000 scaled by encryptMultNum from the same
            // attribute set.
            data1.attr["base_move_speed"] = 100000 * data1.attr["encryptMultNum"];
            VInt3 targetPos;
            RouteElement routeElement = null;
            int posFor = 0;
            int posTo = 0;
            int moveIndex = 1;
            // The explicit target is used only when both X and Z are nonzero. A zero on either
            // axis falls back to the route, and in the explicit case routeElement stays null.
            if (endPosX != 0 && endPosZ != 0)
            {
                targetPos = VInt3.Pop(endPosX, 0, endPosZ);
            }
            else
            {
                routeElement = battleLevelProxy.GetLine(data1.routeIndex);
                if (routeElement == null)
                {
                    AssertExUtils.IsTrue(false, "手动发怪时路线为空 baseId[{0}], gridIndex[{1}], routeIndex[{2}]", baseId, gridIndex, data1.routeIndex);
                    return;
                }
                if (routeElement != null) // 按照路线走，那么就要按照index或者grid进行计算
                {
                    // With a gridIndex, the segment runs from the grid at that index to the next
                    // one (reused if the next is 0), and moveIndex becomes that grid's node.
                    // Without one, the segment runs from route node 1 to node 2.
                    if (gridIndex != 0) // 计算目标点，使用网格的OFFSET方式   配置线路要个刷新点
                    {
                        posFor = battleLevelProxy.GetLineGridByIndex(routeElement, gridIndex);
                        posTo = battleLevelProxy.GetLineGridByIndex(routeElement, gridIndex + 1);
                        if (posTo == 0) posTo = posFor;
                        moveIndex = battleLevelProxy.GetLineNodeIndexByGridIndex(routeElement, gridIndex);
                    }
                    else
                    {
                        posFor = routeElement.nodes[moveIndex].grid;
                        posTo = routeElement.nodes[moveIndex + 1].grid;
                    }
                }

                // A fixed grid overrides both ends of the segment.
                if (grid != 0)
                {
                    posFor = grid;
                    posTo = grid;
                }

                if (posTo == 0) posTo = posFor;

                if (posFor == 0)
                {
                    AssertExUtils.IsTrue(false, "baseId[{0}] gridIndex[{1}] nodeIndex[{2}]", data1.baseId, gridIndex, moveIndex);
                }

                // The target is the mid-offset position toward posTo; the fallback start below is
                // the same offset taken at posFor.
                targetPos = BattleUtils.GetGridPosByOffset(posFor, posTo, 0, data1.offsetDir, posTo, battleProxy.battleType);
            }

            VInt3 initPos;
            if (initPosX != 0 && initPosZ != 0)
            {
                initPos = VInt3.Pop(initPosX, 0, initPosZ);
            }
            else
            {
                initPos = BattleUtils.GetGridPosByOffset(posFor, posTo, 0, data1.offsetDir, posFor, battleProxy.battleType);
            }

            BattleTransitionNpcEntity entity = new BattleTransitionNpcEntity(data1);
            entity.Create();
            entity.InitPos(initPos.x, BattleDefine.offsetY, initPos.z);
            entity.RotateToPos(targetPos, false, 0);
            // Route-following states are set only when a route was used: movement resumes at node
            // moveIndex, with posTo and node moveIndex + 1 as the next target.
            if (routeElement != null)
            {
                entity.SetState(BattleDefine.EntityState.move_lineing, routeElement);
                entity.SetState(BattleDefine.EntityState.target_node_grid,
                    new TargetNodeGridParam() {targetGrid = posTo, moveIndex = moveIndex + 1});
                entity.SetState(BattleDefine.EntityState.need_recover_move, moveIndex);
            }

            // Entities stay hidden after InitUnit and wait in aryMonster until StartMove; each
            // creation raises IncreasePreCreateMonsterCount on the battle facade.
            InitUnit(entity, targetPos);
            if (order == 1)
            {
                firstMonster = entity;
            }

            aryMonster.Add(entity);
            Facade.GetFacade<BattleFacade>().NotifyEvent("IncreasePreCreateMonsterCount");
        }

        /// <summary>
        /// Registers the entity with the entity proxy under its id and places it on the grid. It
        /// then adds buff 210011, sets firstSpeedUp, attaches MoveToPosAi aimed at targetPos and
        /// hides the entity.
        /// </summary>
        public void InitUnit(BattleNpcEntity entity, VInt3 targetPos)
        {
            EntityData data = entity.entityData;
            var baseId = data.baseId;
            var id = data.id;
            UnitInfo unitInfo = battleConfigProxy.Get_UnitData_data_unit_data(baseId);
            battleEntityProxy.AddEntity(id, entity);
            entity.InitGrid();
            BuffBase.Create(210011, entity, new Dictionary<string, object>());
            entity.firstSpeedUp = true;
            var p1 = new AiCreateParam();
            p1.targetPos = targetPos;
            AIBase.Create(AIDefine.NameToId.MoveToPosAi, entity, p1);
            entity.SetActive(false);
        }

        private BattleTransitionNpcEntity firstMonster = null;
        private List<BattleTransitionNpcEntity> aryMonster = new List<BattleTransitionNpcEntity>();

        /// <summary>
        /// Releases every pending entity whose gameObject still exists: on IS_ICEWORLD it starts
        /// moving, otherwise it is only shown. The AI with id 1017 is enabled if present, and buff
        /// 210012 is added. Clearing the list afterwards means each entity is released once and
        /// skipped ones are dropped.
        /// </summary>
        public void StartMove()
        {
            foreach (var entity in aryMonster)
            {
                if (BaseUtils.IsNull(entity.gameObject))
                    continue;
                if (Define.IS_ICEWORLD)
                {
                    entity.StartMove();
                }
                else
                {
                    entity.SetActive(true);
                }
                var data = entity.entityData;
                var ai = entity.GetAI(1017);
                if (ai != null)
                {
                    ai.SetEnabled(true);
                }

                if (Define.IS_ICEWORLD)
                {
                    int height = 1280;
                    // Max move speed scales with screen height against 1280: SCREEN_HEIGHT 1920
                    // gives 4000*1920/1280 = 6000 here and 7000*1920/1280 = 10500 in the other
                    // branch.
                    entity.attrMaxValue[BattleDefine.Attr.move_speed] = IntMath.DivideFloor(4000 * (int)Define.SCREEN_HEIGHT, height);
                }
                else
                {
                    int height = 1280;
                    entity.attrMaxValue[BattleDefine.Attr.move_speed] = IntMath.DivideFloor(7000 * (int)Define.SCREEN_HEIGHT, height);
                }
                //插入buff
                BuffBase.Create(210012, entity, new Dictionary<string, object>());
            }

            aryMonster.Clear();
        }
    }
}
