/*
 * Teleports units that step onto the listened grids. On entry a unit is put in a transmitting
 * state and moved to that grid's position with its health bar hidden. When the move completes it
 * is deactivated and queued with a timer. OnUpdate advances the timers, and when one reaches the
 * configured wait the unit is shown again and placed on a grid further along its route. A second
 * list holds units that failed CanTransmit; OnUpdate retries them each tick.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class TransmitEvent : EventBase
    {
        /// <summary>
        /// Grids from GetGrids; OnAwake passes them as the filter for unit_enter_grid callbacks.
        /// </summary>
        HashSet<int> listenGrids;

        private List<TransmitElement> checkoutCanTransmits = new List<TransmitElement>();

        private List<WaitTransmitElement> waitTransmits = new List<WaitTransmitElement>();

        public override void OnAwake()
        {

            listenGrids = GetGrids();

            // Registers this grid with the level proxy together with the configured grid count,
            // which TransmitEntity reads again to search the route.
            battleLevelProxy.AddTransmitGrid(grid,GetInt("格子",0));

            var param = new BattleEventParam();
            param.listenGrids = listenGrids;
            param.callParam = OnUnitEnterGrid;
            AddEvent(BattleDefine.Event.unit_enter_grid,param);
        }

        protected long OnUnitEnterGrid(BattleEventCallParam _param,int eventType)
        {
            var param = (BattleEventUnitEnterGridCallParam)_param;

            var entity = battleEntityProxy.GetEntity(param.id);
            if(CanTransmit(entity))
                SetTransmit(entity,param.grid);
            else
                checkoutCanTransmits.Add(new TransmitElement(){ entityId = entity.entityData.id,grid = param.grid});

            return 1;
        }

        protected bool CanTransmit(BattleBaseEntity entity)
        {
            return true;
        }

        protected void SetTransmit(BattleBaseEntity entity,int grid)
        {
            entity.SetState(BattleDefine.EntityState.transmiting,null);
            var pos = battleLevelProxy.GetGridPosByVint3(grid);
            entity.MoveToLockY(pos,OnMoveComplete);
            entity.RotateToPos(pos,false,0f);
            entity.SetMovable(true);
            HideEntityTop(entity);
        }

        protected void HideEntityTop(BattleBaseEntity entity)
        {
            entity.entityTop.SetBloodState(false);
            entity.entityTop.SetEnableBlood(false);
        }

        protected override void OnUpdate(int delta)
        {
            // Indices are collected in ascending order and removed from last to first so earlier
            // indices stay valid. For example, [1,3] removes 3 and then 1.
            var removeIndexs = new List<int>();
            //waitTransmit
            for(int i = 0;i < waitTransmits.Count;i++)
            {
                var element = waitTransmits[i];
                element.time += delta;
                // A wait setting of 0 (the default) releases the unit on the first update after
                // its move completes.
                if(element.time >= GetInt("停留时间",0))
                {
                    removeIndexs.Add(i);
                    TransmitEntity(element.entityId);
                }
            }

            for(int i = removeIndexs.Count;i >= 1;i--)
            {
                waitTransmits.RemoveAt(removeIndexs[i - 1]);
            }

            removeIndexs.Clear();
            //canTransmits
            for(int i = 0;i < checkoutCanTransmits.Count;i++)
            {
                var element = checkoutCanTransmits[i];
                var entity = battleEntityProxy.GetEntity(element.entityId);
                if(entity != null)
                {
                    if(CanTransmit(entity))
                    {
                        SetTransmit(entity,element.grid);
                        removeIndexs.Add(i); 
                    }
                }
                else
                    removeIndexs.Add(i); 
            }

            for(int i = removeIndexs.Count;i >= 1;i--)
            {
                checkoutCanTransmits.RemoveAt(removeIndexs[i - 1]);
            }
        }

        protected void TransmitEntity(int enityId)
        {
            var entity = battleEntityProxy.GetEntity(enityId);
            // Dead or missing units stay hidden, because ShowEntityTop and SetActive are skipped.
            if(entity == null || entity.IsState(BattleDefine.EntityState.die))
                return;

            ShowEntityTop(entity);

            entity.ClearState(BattleDefine.EntityState.transmiting);
            entity.SetActive(true);

            // Units with no line-movement route are only shown and reactivated, without
            // repositioning.
            var route = entity.GetStateParam<RouteElement>(BattleDefine.EntityState.move_lineing);
            if(route == null)
                return;

            var grid = entity.gridIndex;
            var gridLength = GetInt("格子",0);
            var index = 0;
            // Tries route offsets from the configured count down to 1, and the first nonzero grid
            // (the farthest) wins. For example, with a count of 3 and gridIndex 10, it tries 12,
            // then 11, then 10. If 12 yields 0 and 11 does not, gridLength becomes 2.
            for(int i = GetInt("格子",0);i >= 1;i--)
            {
                index = battleLevelProxy.GetLineGridByIndex(route,grid + i - 1);
                if(index != 0)
                {
                    gridLength = i;
                    break;
                }
            }

            if(index == 0)
                return;

            entity.EnterNewGrid(index,gridLength);
            var nodePos = battleLevelProxy.GetGridPos(index); 
            entity.SetEntityPos(nodePos.x,nodePos.z);

            var nextNodeIndex = battleLevelProxy.GetLineNodeIndexByGridIndex(route,entity.gridIndex);
            // Stores the route node for the new grid so movement can resume from there.
            entity.SetState(BattleDefine.EntityState.need_recover_move,nextNodeIndex);
        }

        protected void ShowEntityTop(BattleBaseEntity entity)
        {
            entity.entityTop.SetEnableBlood(true);
            entity.entityTop.SetBloodState(true);
            entity.entityTop.RefreshHp();
        }

        protected void OnMoveComplete(BattleBaseEntity entity)
        {
            entity.PlayAnim("stand",0f,false);
            // The unit stays inactive until OnUpdate finds its timer has reached the wait.
            entity.SetActive(false);


            var element = new WaitTransmitElement();
            element.entityId = entity.entityData.id;
            element.time = 0;
            waitTransmits.Add(element);
        }

        private class TransmitElement
        {
            public int entityId;
            public int grid;
        }

        private class WaitTransmitElement
        {
            public int entityId;
            public int time;
        }
    }
}
