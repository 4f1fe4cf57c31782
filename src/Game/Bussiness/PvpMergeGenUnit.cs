/*
 * Creates friendly monster units for a PvP merge mode and hands them to a generation queue.
 * CreateUnit looks up a configured gate by id, while CreateGuideUnit builds a temporary gate with
 * gateId 0 and level 1. Both go through CreateUnitInner, which fills a MonsterEntityData,
 * registers its attributes, builds a BattleNpcEntity on the first leg of its route, leaves it
 * inactive and enqueues it. ShowLine adds one route display at once and a second one from a timer
 * callback.
 */
using UnityEngine;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    public class PvpMergeGenUnit : GenUnitBase
    {
        private int minMergeCount;
        private int unitGenInterval;

        public PvpMergeGenUnit(GateElement gate, RoundElement roundInfo) : base(gate, roundInfo)
        {
        }
        
        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }
        
        public override void OnAwake()
        {
            minMergeCount = 10;
        }

        public void CreateGuideUnit(int round, int baseId, int lineId, int groupIndex, int attrCalLev)
        {
            // A throwaway gate where only gateId, attrCalLev and lev are set, so offsetDir and the
            // other fields keep whatever GateElement's constructor gives them when CreateUnitInner
            // reads them.
            GateElement gate = new GateElement();
            gate.gateId = 0;
            gate.attrCalLev = attrCalLev;
            gate.lev = 1;
            CreateUnitInner(round, gate, baseId, lineId, groupIndex);
         
        }
        
        public void CreateUnit(int round, int gateId, int baseId, int lineId, int groupIndex)
        {
            GateElement gate = battleLevelProxy.GetGate(gateId);
            CreateUnitInner(round, gate, baseId, lineId, groupIndex);
        }

        private BattleNpcEntity CreateUnitInner(int round, GateElement gate, int baseId, int lineId, int groupIndex)
        {
            UnitInfo synthesisData = battleConfigProxy.Get_UnitData_data_unit_data(baseId);
           
            MonsterEntityData entityData = new MonsterEntityData();
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.baseId = baseId;
            entityData.rotateSpeed = synthesisData.rotate_speed;
            entityData.group = BattleDefine.EntityGroup.friend;
            entityData.round = round;
            entityData.gateId = gate.gateId;
            entityData.entityType = BattleDefine.EntityType.monster;
            
            entityData.isFly = synthesisData.walk_type == 1;
     
            entityData.lev =  gate.lev;
            entityData.attrCalLev = gate.attrCalLev;
            entityData.groupIndex = groupIndex;
            entityData.routeIndex = lineId;
            entityData.source = true;
            entityData.lineNodeIndex = 1;
            entityData.genFrame = BattleDefine.logicFrame;
           

              
            // Raises the shared PvP monster level to this gate's attrCalLev when the gate is
            // higher, then takes the unit's level from that shared value. For example, a shared
            // level of 5 and a gate level of 3 make no call and give the unit level 5, not 3.
            if (gate.attrCalLev > GenUnitBase.battlePvpProxy.monsterLev)
            {
                GenUnitBase.battlePvpProxy.SetMonsterLevel(gate.attrCalLev);
            }
            entityData.attrCalLev =GenUnitBase.battlePvpProxy.monsterLev;
            entityData.lev = entityData.attrCalLev;
            // A fresh attribute dictionary is passed as attrDict to SetUnitAttr, along with the
            // baseId, both levels, the group and the gate.
            entityData.attr = EntityData.CreateEntityAttr();
            battleProxy.SetUnitAttr(new UnitAttrData()
            {
                baseId = entityData.baseId,
                attrDict = entityData.attr,
                lev = entityData.lev,
                attrCalLev = entityData.attrCalLev,
                groupIndex = entityData.groupIndex,
                gateId = entityData.gateId
            });
            // The unit starts at route node 1 and faces node 2, so the route needs at least three
            // nodes (indexes 0 to 2).
            RouteElement line = battleLevelProxy.GetLine(entityData.routeIndex);
            int nodeIndex = 1;
            int grid = line.nodes[nodeIndex].grid;
            int toGrid = line.nodes[nodeIndex + 1].grid;
            entityData.lineNodeIndex = nodeIndex;
            // Both positions use the same grid pair and the gate's offsetDir. Only the final grid
            // argument differs, which gives the start cell and the next cell.
            VInt3 fromPos = BattleUtils.GetGridPosByOffset(grid, toGrid, 0, gate.offsetDir, grid, battleProxy.battleType);
            VInt3 toPos = BattleUtils.GetGridPosByOffset(grid, toGrid, 0, gate.offsetDir, toGrid, battleProxy.battleType);
           
            BattleNpcEntity entity = new BattleNpcEntity(entityData);
            entity.Create();
            entity.SetState(BattleDefine.EntityState.move_lineing, line);
            int posY = BattleDefine.offsetY;
            entity.InitPos(fromPos.x, posY, fromPos.z);
            entity.RotateToPos(toPos);
            // The entity is created and positioned now but kept inactive, then enqueued below
            // rather than shown.
            entity.SetActive(false);


            GenUnitElement genUnitElement = new GenUnitElement()
            {
                entity = entity,
                waitTime = unitGenInterval,
                realTime = 0,
                grid = grid,
                speedUp = true
            };
            // In multi-queue mode the element is keyed by lane as well as group; otherwise it is
            // keyed by group alone.
            if (BattleDefine.isUseMultiGenUnit)
            {
                MultiGenUnitQueue.Instance.EnQueue(entityData.groupIndex, genUnitElement, lineId);
            }
            else
            { 
                GenUnitQueue.Instance.EnQueue(entityData.groupIndex, genUnitElement);
                
            }
            // Counts one more unit of this config's category in the entity's round for the group.
            battleLevelProxy.AddRoundUnitNum(entity.GetEntityData().round, (BattleDefine.UnitCategoryType)synthesisData.unit_category_type, 1
                ,groupIndex, BattleDefine.EntityType.monster, false);
            
            return entity;
        }
      
        
        /// <summary>
        /// Both RouteShow objects are initialised identically. The first is added at once and the
        /// second from a timer callback, so the route display appears twice in succession.
        /// </summary>
        public void ShowLine(int groupIndex, int startRound)
        {
            int tempGroupIndex = groupIndex;
            RouteShow routeShow = new RouteShow(groupIndex);
            routeShow.SetScaleTime(true);
            routeShow.Init(tempGroupIndex, 0, startRound, 0);
            battleEntityProxy.AddRouteShow(routeShow);
            RouteShow routeShowDelay = new RouteShow(groupIndex);
            routeShowDelay.SetScaleTime(true);
            routeShowDelay.Init(tempGroupIndex, 0, startRound, 0);
            TimerManager.Instance.AddTimer(1,0.3f,(args)=>
            {
                battleEntityProxy.AddRouteShow(routeShowDelay);
            },0);
        }
    }
}
