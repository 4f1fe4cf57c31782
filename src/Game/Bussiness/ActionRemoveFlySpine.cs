
/*
 * A behaviour-tree action that removes the related entity's fly spine entities with one spine id
 * and succeeds in the same update; a spineId parameter of -1 selects the related entity's own
 * model id.
 */
namespace Game.Bussiness
{
    public class ActionRemoveFlySpine : BNodeAction
    {
        private int spineId;
        public override void OnAwake()
        {
            
        }

        protected override void OnStart()
        {
            var input = GetInput();
            relEntity = battleEntityProxy.GetEntity(input.relEntityId);
            if (GetInt("spineId") == -1)
            {
                spineId = relEntity.modelId;
            }
            else
            {
                spineId = GetInt("spineId");
            }
        }

        protected override BNodeState OnUpdate(int delta)
        {
            relEntity.RemoveFlySpineEntitysBySpineID(spineId);
            return BNodeState.success;
        }
    }
}
