
/*
 * A behaviour-tree action that turns the related entity toward a point built from its current
 * position plus the node's forward vector, then succeeds in the same update.
 */
namespace Game.Bussiness
{
    public class ActionRotateToPos : BNodeAction
    {
        public override void OnAwake()
        {
            
        }

        protected override void OnStart()
        {
            
        }

        protected override BNodeState OnUpdate(int delta)
        {
            var input = GetInput();
            var entity = battleEntityProxy.GetEntity(input.relEntityId);
            VInt3 pos = entity.GetPos();
            VInt3 forward = GetVInt3("forward");
            VInt3 rotateTargetPos = VInt3.Pop(pos.x + forward.x, pos.z + forward.z, pos.z + forward.z);
            entity.RotateToPos(rotateTargetPos);
            return BNodeState.success;
        }
    }
}
