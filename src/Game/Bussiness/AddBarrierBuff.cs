
/*
 * Places a blocking obstacle on the grid where the bound entity stands when the buff executes.
 * Nothing is placed if that grid already holds a barrier, holds a hero platform, or
 * battlePvpProxy.HasPath returns false for it. A placed entity is built from the "障碍ID" config
 * entry and set to the enemy group. It is registered both as a barrier strategy and as a blocking
 * grid occupant. A placement event and a map effect then fire. Every branch returns true.
 */
namespace Game.Bussiness
{
    public class AddBarrierBuff : BuffBase
    {
        public override void OnAwake()
        {
            isBreakAway = true;
        }

        protected override bool OnExecute()
        {
            int grid = bindEntity.curGrid;
            int groupIndex = bindEntity.entityData.groupIndex;
            // A grid that already has a barrier for this group is left as it is.
            if (battleLevelProxy.GetDicBarrierGrids(groupIndex).TryGetValue(grid, out int entityId))
            {
                return true;
            }

            BattleStrategyEntity platEntity = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, groupIndex);
            if (platEntity != null && platEntity.entityData.subType == BattleDefine.EntitySubType.hero_platform)
            {
                return true;
            }

            if (!battlePvpProxy.HasPath(groupIndex, grid))
            {
                return true;
            }

            int baseId = ConfigUtils.GetParamInt(configParam, "障碍ID");
            BattleStrategyEntity entity = battleCtrl.CreateStrategy<BattleStrategyEntity>(baseId, grid, null, null, groupIndex);
            // A "时间" value of zero or less leaves the lasting time unset.
            int time = ConfigUtils.GetParamInt(configParam, "时间");
            if (time > 0)
            {
                entity.SetLastingTime(time);
            }
            
            
            entity.entityData.group = BattleDefine.EntityGroup.enemy;
            battleChessProxy.AppendBarrierStrategy(groupIndex, entity);
            // isBlock marks the grid as occupied by this obstacle, and baseId records which
            // obstacle config placed it.
            GridCustomParam customParam = new GridCustomParam() { isBlock = true, baseId = baseId };
            battleLevelProxy.AddPlaceEntity(grid, entity.entityData.id, BattleDefine.GridAddType.strategy, customParam, groupIndex);
            battleEventCtrl.OnPlaceStrategyUnit(baseId, grid);
            MapEffect.Instance.ShowPlacePropEffect(groupIndex, grid);
            return true;
        }

        protected override void OnDestroy()
        {
        }
    }
}
