/*
 * Fear effect. It sets the fear state on any entity, and for monsters walks them backward along
 * their current route, each arrival starting the move to the previous node. It can also change
 * move speed. Cancel, reset and destroy clear fear, store the route node the entity stands on in
 * need_recover_move and undo the speed change.
 */
using System.Text;
using static Game.BussinessData.DT;

namespace Game.Bussiness
{
    public class FearStateBuff : BuffBase
    {
        /// <summary>
        /// Route taken from the move_lineing state, and the node index the monster is walking to.
        /// </summary>
        RouteElement line;
        int moveIndex;
        /// <summary>
        /// Speed change and whether it was applied as multiply or add, kept so cancel can apply the
        /// negated value.
        /// </summary>
        int changeSpeed;
        BattleDefine.AttrType attrChangeType;
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            bindEntity.SetState(BattleDefine.EntityState.fear);
            MonsterHandle();
            return true;
        }
        bool MonsterHandle()
        {
            // Non-monsters get only the fear state.
            if (bindEntity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }
            line = bindEntity.GetStateParam<RouteElement>(BattleDefine.EntityState.move_lineing);
            moveIndex = BuffBase.battleLevelProxy.GetLineNodeIndexByGridIndex(line, bindEntity.gridIndex);
            // Starts one node behind the current one, or at node 0 when already on the first node.
            if (moveIndex - 1 >= 0)
            {
                moveIndex -= 1;
            }
            MoveToIndex(true);

            // "方式" picks multiply for "百分比" and add for "固定值"; any other value leaves changeSpeed
            // at 0 and no attribute change.
            if (this.GetString("方式") == "百分比")
            {
                changeSpeed = ConfigUtils.GetParamInt(configParam, "移动速度", 0);
                attrChangeType = BattleDefine.AttrType.Mult;
            }
            else if (this.GetString("方式") == "固定值")
            {
                changeSpeed = ConfigUtils.GetParamInt(configParam, "移动速度", 0);
                attrChangeType = BattleDefine.AttrType.Add;
            }
            if (this.changeSpeed != 0)
            {
                this.bindEntity.ChangeAttr(BattleDefine.Attr.move_speed, changeSpeed, attrChangeType);
            }
            return true;
        }

        private void MoveToIndex(bool isRotate)
        {
            LineElement curLine = line.nodes[moveIndex];
            var pos = BuffBase.battleLevelProxy.GetGridPosByVint3(curLine.grid);
            bindEntity.SetMovable(true);
            bindEntity.MoveToLockY(pos, OnMoveComplete);
            if (isRotate)
            {
                bindEntity.RotateToPos(pos);
            }
        }
        void OnMoveComplete(BattleBaseEntity obj)
        {
            // Stops at node 1; for example, from node 5 the monster moves to 4, 3, 2 and 1, then
            // plays stand.
            if (moveIndex - 1 <= 0)
            {
                bindEntity.PlayAnim("stand");
                return;
            }
            moveIndex--;
            MoveToIndex(false);
        }
        protected override void OnCancel()
        {
            if (bindEntity.entityData == null || !bindEntity.isValid)
            {
                return;
            }
            bindEntity.ClearState(BattleDefine.EntityState.fear);
            // The node index at the current grid is stored with need_recover_move.
            int  needIndex = BuffBase.battleLevelProxy.GetLineNodeIndexByGridIndex(line, bindEntity.gridIndex);
            bindEntity.SetState(BattleDefine.EntityState.need_recover_move, needIndex);

            if (this.changeSpeed != 0)
            {
                this.bindEntity.ChangeAttr(BattleDefine.Attr.move_speed, -changeSpeed, attrChangeType);
            }
        }
        protected override void OnDestroy()
        {
            OnCancel();
        }
        protected override void OnReset()
        {
            OnCancel();
        }

    }
}
