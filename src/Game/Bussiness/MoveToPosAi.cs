/*
 * Moves an entity to param.targetPos and removes itself on arrival. OnAwake disables the AI, so it
 * waits until enabled elsewhere. A pending need_recover_move reissues the move, and a transmitting
 * entity waits.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 移动到指定位置 
    /// 比较特殊，不能用路径..
    /// 就是客户端自己算一个坐标移动..
    /// </summary>
    public class MoveToPosAi : AIBase
    {
        /// <summary>
        /// Ensures the move is issued once unless a recovery is requested.
        /// </summary>
        private bool moveing;

        public override void OnAwake()
        {
            this.enabled = false;
        }

        public override void UpdateLogic(int delta)
        {
            if (bindEntity.IsState(BattleDefine.EntityState.transmiting))
            {
                return;
            }
            if (!this.enabled)
            {
                return;
            }
            if (bindEntity.IsState(BattleDefine.EntityState.need_recover_move))
            {
                this.MoveToPos();
                bindEntity.ClearState(BattleDefine.EntityState.need_recover_move);
                return;
            }
            if (moveing)
                return;
            moveing = true;
            this.MoveToPos();
        }
        /// <summary>
        /// Arrival ends the AI; nothing else is done at the position.
        /// </summary>
        private void OnMoveComplete(BattleBaseEntity entity)
        {
            this.SetRemove(true);
        }

        public void MoveToPos()
        {
            bindEntity.SetMovable(true);
            bindEntity.MoveToLockY(param.targetPos, OnMoveComplete);           // hard y
            bindEntity.RotateToPos(param.targetPos, false);
        }
    }
}
