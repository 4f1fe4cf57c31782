/*
 * Gives heroes created on watched grids the configured passives. OnAwake reads the watched grids
 * and subscribes to create_unit. OnEvent then creates each 被动ID passive on a newly created hero
 * whose grid is in that list.
 */
using System.Collections.Generic;
using Game.Logic;


namespace Game.Bussiness
{
    public class RangeAddPasvEvent : EventBase
    {
        private List<int> listenGrids;

        public override void OnAwake()
        {
            listenGrids = GetGridsByList();

            var eventParams = new BattleEventParam();
            eventParams.callParam = OnEvent;
            AddEvent(BattleDefine.Event.create_unit, eventParams);
        }

        /// <summary>
        /// Always false; the work happens in the create_unit callback.
        /// </summary>
        protected override bool OnCheckExecute()
        {
            return false;
        }

        public long OnEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventCreateUnitCallParam)_param;
            string unitType = GetString("单位类型");
            List<int> passiveIds = GetIntList("被动ID");

            // Only 单位类型 英雄 does anything. A grid listed twice creates the passives twice.
            foreach (int grid in listenGrids)
            {
                if (unitType == "英雄")
                {
                    if (param.entityType == BattleDefine.EntityType.hero && param.grid == grid)
                    {
                        var target = battleEntityProxy.GetEntity(param.id);
                        foreach (int passiveId in passiveIds)
                        {
                            Passive.Create(passiveId, target, null);
                        }
                    }
                }
            }
            return 0;
        }
    }
}
