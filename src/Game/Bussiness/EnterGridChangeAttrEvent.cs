/*
 * Changes the movement of units when they step onto configured grids. OnAwake builds the grid set
 * from the target mode and registers enter and exit listeners, which __delete removes. On entry
 * each configured action is applied to the unit; leaving a grid undoes nothing.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    /// <summary>
    /// 根据遇到格子改变属性
    /// </summary>
    public class EnterGridChangeAttrEvent : EventBase
    {
        private List<int> listenerGrid = new List<int>();
        private HashSet<int> dicListenerGrid = new HashSet<int>();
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

            base.__delete();
        }

        public override void OnAwake()
        {
            // An unrecognised target mode leaves the grid set empty, yet both listeners are still
            // registered.
            var targetString = GetString("目标");
            if (targetString == "单位格子")
            {
                dicListenerGrid.Add(bindEntity.curGrid);
            }
            else if (targetString == "格子列表")
            {
                List<int> listGrid = GetIntList("Grids");
                for (int i = 0; i < listGrid.Count; i++)
                {
                    dicListenerGrid.Add(listGrid[i]);
                }
            }
            else if (targetString == "参数格子")
            {
                dicListenerGrid.Add(ConfigUtils.GetParamInt(param, "grid"));
            }

            enterGridEventIter = new BattleEventParam() { listenGrids = dicListenerGrid, callParam = OnUnitEnterGrid };
            battleEventCtrl.AddListener(BattleDefine.Event.unit_enter_grid, enterGridEventIter);

            exitGridEventIter = new BattleEventParam() { listenGrids = dicListenerGrid, callParam = OnUnitExitGird };
            battleEventCtrl.AddListener(BattleDefine.Event.unit_exit_grid, exitGridEventIter);
        }


        long OnUnitEnterGrid(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventUnitEnterGridCallParam)_param;
            int entityId = param.id;
            var entity = (BattleNpcEntity)battleEntityProxy.GetEntity(entityId);
            if (entity == null)
                return 0;

            // Strategy units and role strategies are left untouched.
            if (entity.IsStrategyUnit() || entity.IsRoleStrategy())
                return 0;

            //单位类型判断
            if (GetString("单位类型") == "非召唤物" && FindEntityUtils.IsSummonMonster(entity))
                return 0;

            // Actions are applied in list order, and only those for the 移速 attribute do anything;
            // other attributes and methods are skipped.
            var actions = GetListDictionary("操作");
            for (int i = 0; i < actions.Count; i++)
            {
                var actionTmp = actions[i];
                string attrCn = ConfigUtils.GetParamString(actionTmp, "属性");
                string methodCn = ConfigUtils.GetParamString(actionTmp, "方式");
                int value = ConfigUtils.GetParamInt(actionTmp, "数值");

                if (attrCn == "移速")
                {
                    // 百分比 applies the value to move speed as a Mult change. 停止 removes the
                    // auto-move AI if present, blocks movement and plays the stand animation.
                    switch (methodCn)
                    {
                        case "百分比":
                            //speed的范围是最大最小值,这里没有处理 防止出现0或者负数
                            entity.ChangeAttr(BattleDefine.Attr.move_speed, value, BattleDefine.AttrType.Mult);
                            break;
                        case "停止":
                            var moveAi = entity.GetAI((int)AIDefine.NameToId.MoveAutoAi);
                            // The ?. lets the stop proceed for a unit that has no auto-move AI.
                            moveAi?.SetRemove(true);
                            entity.SetCanMove(false);
                            entity.PlayAnim(BattleDefine.Anim.stand, 0);

                            break;
                    }
                }
            }

            // Returns 1 after any qualifying entry, whether or not an action matched.
            return 1;
        }

        long OnUnitExitGird(BattleEventCallParam _param, int eventType)
        {
            // Reverts nothing, so a speed change or stop applied on entry stays after the unit
            // leaves.
            return 1;
        }
    }

}
