/*
 * Walks an entity straight to param.targetPos, then hands it over to route following. The walk is
 * issued once, issued again whenever need_recover_move is set, and skipped while the entity is
 * transmitting. On arrival it writes the route and node into the monster data, sets the route and
 * next-target states, and queues need_recover_move. It then creates a MoveAutoAi with the same
 * route and node and marks itself for removal.
 */
namespace Game.Bussiness
{
    // 头目召唤减员后自动行走补位
    public class MoveToLinePosAi : AIBase
    {
        /// <summary>
        /// Stops the walk from being issued again on later updates.
        /// </summary>
        private bool moveing;

        public override void UpdateLogic(int delta)
        {
            if (bindEntity.IsState(BattleDefine.EntityState.transmiting))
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

        public override void UpdateRender(float delta, float frameLerp)
        {
        }

        /// <summary>
        /// Needs MonsterEntityData and both the param node and the node after it on the route.
        /// Because need_recover_move holds the node index, the new MoveAutoAi resumes through
        /// RecoverIndexMove from that node.
        /// </summary>
        protected void OnMoveComplete(BattleBaseEntity entity)
        {
            var newNodeIndex = param.nodeIndex;
            var line = battleLevelProxy.GetLine(param.routeIndex);
            var lineNode = GetLineNode(line, newNodeIndex);
            var nextNode = GetLineNode(line, newNodeIndex + 1);
            var entityData = bindEntity.entityData as MonsterEntityData;
            entityData.lineNodeIndex = newNodeIndex;       // 增加了这个字段用于标记自己当前走到哪一个线路点上了
            entityData.routeIndex = param.routeIndex;
            bindEntity.SetState(BattleDefine.EntityState.move_lineing, line);
            // Faces toward the next node's left-offset position; the entity does not move there
            // yet.
            var targetPos = BattleUtils.GetGridPosByOffset(lineNode.grid, nextNode.grid, 0, BattleDefine.GridOffsetDir.left, nextNode.grid, battleProxy.battleType);
            bindEntity.RotateToPos(targetPos, false);
            bindEntity.SetState(BattleDefine.EntityState.target_node_grid, new TargetNodeGridParam { targetGrid = nextNode.grid, moveIndex = newNodeIndex + 1 });
            bindEntity.SetState(BattleDefine.EntityState.need_recover_move, newNodeIndex);
            var _param = new AiCreateParam();
            _param.routeIndex = param.routeIndex;
            _param.nodeIndex = param.nodeIndex;
            AIBase.Create(AIDefine.NameToId.MoveAutoAi, bindEntity, _param);
            this.SetRemove(true);
        }

        /// <summary>
        /// Movement is enabled before the move so MoveToLockY can act, and OnMoveComplete is the
        /// only completion handler.
        /// </summary>
        protected void MoveToPos()
        {
            bindEntity.SetMovable(true);
            bindEntity.MoveToLockY(param.targetPos, OnMoveComplete);
            bindEntity.RotateToPos(param.targetPos, true);
        }
    }
}
