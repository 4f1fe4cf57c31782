/*
 * Moves the bound entity forward along its current route by up to "格子" grids, placing it there in
 * one step.
 */
namespace Game.Bussiness
{
    //格子跳跃
    // 实体可以传送n个格子
    public class TeleportEntityBuff : BuffBase
    {
        public override void OnAwake()
        {

        }

        protected override bool OnExecute()
        {
            //是否能传送的条件
            var routeInfo = bindEntity.GetStateParam<RouteElement>(BattleDefine.EntityState.move_lineing);
            // Only an entity in the move_lineing state has a route to jump along; otherwise false
            // is returned.
            if (routeInfo == null)
            {
                return false;
            }

            int curGrid = bindEntity.curGrid;
            int gridIndex = bindEntity.gridIndex;

            int count = ConfigUtils.GetParamInt(configParam, "格子", 0);
            int grid = 0;
            // Tries the farthest target first and shrinks until the route has a grid there. For
            // example, "格子" 3 at route index 5 tries index 8, then 7; if 7 is valid, the entity
            // moves 2 grids. A count of 0 or less skips the loop and returns false.
            for (int i = count; i >= 1; i--)
            {
                grid = battleLevelProxy.GetLineGridByIndex(routeInfo, gridIndex + i);
                if (grid != 0)
                {
                    count = i;
                    break;
                }
            }

            if (grid == 0)
            {
                return false;
            }

            bindEntity.EnterNewGrid(grid, count);
            var pos = battleLevelProxy.GetGridPos(grid);
            bindEntity.SetEntityPos(pos.x, pos.z);

            int nodeIndex = battleLevelProxy.GetLineNodeIndexByGridIndex(routeInfo, bindEntity.gridIndex);

            bindEntity.SetState(BattleDefine.EntityState.need_recover_move, nodeIndex);
            return true;
        }

        protected override void OnDestroy()
        {

        }
    }
}
