/*
 * Gives the passives listed under "被动ID" to entities standing on the configured grids. On awake it
 * subscribes to grid enter and exit events filtered by the grid set. It then grants the passives
 * to entities already on those grids for the bound entity's group. A HashSet of ids prevents
 * granting twice. Exits untrack the id and remove the passives only when "退出范围移除" is 1. OnDestroy
 * marks the passives removed on every tracked entity that still exists.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 指定area内的单元增加被动技能
    /// </summary>
    public class InRangeAddPasvEvent : EventBase
    {
        private HashSet<int> inRangeEntitys = new HashSet<int>();

        /// <summary>
        /// Only forwards to the base reload.
        /// </summary>
        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
            var gridsHash = GetGrids();
            var grids = GetGridsByList();

            //永久生效
            BattleEventParam iter = new BattleEventParam() { listenGrids = gridsHash, callParam = OnUnitEnterGrid };
            AddEvent(BattleDefine.Event.unit_enter_grid, iter);
            iter = new BattleEventParam() { listenGrids = gridsHash, callParam = OnUnitExitGird };
            AddEvent(BattleDefine.Event.unit_exit_grid, iter);

            foreach (var curGrid in grids)
            {
                // Existing occupants are taken for the bound entity's group only, while the event
                // filters below depend on the grid set alone.
                var list = battleMonsterGridCtrl.GetGridEntitys(bindEntity.entityData.groupIndex, curGrid, 0);
                foreach (var _entity in list)
                {
                    // The passive id list is re-read for each entity rather than once.
                    var passiveIds = GetIntList("被动ID");
                    foreach (var passiveId in passiveIds)
                    {
                        Passive.Create(passiveId, _entity);
                    }
                    inRangeEntitys.Add(_entity.entityData.id);
                }
            }
        }

        long OnUnitEnterGrid(BattleEventCallParam _param, int eventType)
        {
            BattleEventUnitEnterGridCallParam param = (BattleEventUnitEnterGridCallParam)_param;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(param.id);
            // A tracked id returns 0, so re-entering without an exit does not stack passives.
            if (inRangeEntitys.Contains(param.id))
            {
                return 0;
            }
            inRangeEntitys.Add(param.id);
            var passiveIds = GetIntList("被动ID");
            foreach (var passiveId in passiveIds)
            {
                Passive.Create(passiveId, entity);
            }
            return 1;
        }

        long OnUnitExitGird(BattleEventCallParam _param, int eventType)
        {
            BattleEventUnitExitGridCallParam param = (BattleEventUnitExitGridCallParam)_param;
            RemoveEntity(param.id);
            return 1;
        }

        private void RemoveEntity(int id)
        {
            if (!inRangeEntitys.Contains(id))
            {
                return;
            }
            inRangeEntitys.Remove(id);
            // When "退出范围移除" is not 1, the entity is untracked but keeps its passives; OnDestroy
            // will then not remove them either, since it only visits tracked ids.
            if (GetInt("退出范围移除", 0) == 1)
            {
                var entity = battleEntityProxy.GetEntity(id);
                if (entity != null)
                {
                    var passiveIds = GetIntList("被动ID");
                    foreach (var passiveId in passiveIds)
                    {
                        var passive = entity.GetPassive(passiveId);
                        if (passive != null)
                        {
                            passive.SetRemove(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removal here covers only ids still in inRangeEntitys and skips entities that no longer
        /// resolve.
        /// </summary>
        protected override void OnDestroy()
        {
            foreach (var id in inRangeEntitys)
            {
                var entity = battleEntityProxy.GetEntity(id);
                if (entity != null)
                {
                    var passiveIds = GetIntList("被动ID");
                    foreach (var passiveId in passiveIds)
                    {
                        var passive = entity.GetPassive(passiveId);
                        if (passive != null)
                        {
                            passive.SetRemove(true);
                        }
                    }
                }
            }
        }
    }
}
