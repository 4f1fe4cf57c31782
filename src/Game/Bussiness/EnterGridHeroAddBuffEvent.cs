/*
 * Buffs every hero on the battlefield whenever a qualifying unit steps onto one of the listed
 * grids. Only the 格子列表 target mode fills the grid set. Any other mode leaves it empty while still
 * registering the enter and exit listeners, which __delete removes.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;


namespace Game.Bussiness
{
    public class EnterGridHeroAddBuffEvent : EventBase
    {
        private HashSet<int> dicListenerGrid = new HashSet<int>();
        private List<int> buffIds;
        private BattleEventParam enterGridEventIter;
        private BattleEventParam exitGridEventIter;

        protected override void __delete()
        {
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
        }

        public override void OnAwake()
        {
            var targetString = GetString("目标");
            if (targetString == "格子列表")
            {
                List<int> listGrid = GetIntList("Grids");
                for (int i = 0; i < listGrid.Count; i++)
                {
                    dicListenerGrid.Add(listGrid[i]);
                }
            }

            buffIds = GetIntList("BUFFID");

            enterGridEventIter = new BattleEventParam() { listenGrids = dicListenerGrid, callParam = OnUnitEnterGrid };
            battleEventCtrl.AddListener(BattleDefine.Event.unit_enter_grid, enterGridEventIter);

            exitGridEventIter = new BattleEventParam() { listenGrids = dicListenerGrid, callParam = OnUnitExitGird };
            battleEventCtrl.AddListener(BattleDefine.Event.unit_exit_grid, exitGridEventIter);
        }


        long OnUnitEnterGrid(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventUnitEnterGridCallParam)_param;
            int entityId = param.id;
            var entity = battleEntityProxy.GetEntity(entityId);
            if (entity == null)
                return 0;

            // Strategy units, role strategies and, under the 非召唤物 filter, summoned monsters
            // trigger nothing.
            if (entity.IsStrategyUnit() || entity.IsRoleStrategy())
                return 0;

            //单位类型判断
            if (GetString("单位类型") == "非召唤物" && FindEntityUtils.IsSummonMonster(entity))
                return 0;

            // The entering unit is only the trigger: the buffs go to each hero in entityList, and
            // those heroes get every buff again on each qualifying entry.
            foreach (var node in battleEntityProxy.entityList.Items())
            {
                var monster = node.Value;
                if (!monster.IsHero())
                    continue;
                foreach (var buffId in buffIds)
                {
                    BuffBase.Create(buffId, monster);
                }
            }

            // Returns 1 once the heroes were processed, even if no hero exists.
            return 1;
        }

        long OnUnitExitGird(BattleEventCallParam _param, int eventType)
        {

            // Leaving a grid removes nothing, so the heroes keep their buffs.
            return 0;
        }

        protected override void OnDestroy()
        {
            // Adds nothing beyond the base cleanup, so heroes keep their buffs after destroy.
            base.OnDestroy();
        }
    }
}
