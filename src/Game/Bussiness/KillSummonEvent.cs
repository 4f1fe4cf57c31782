/*
 * Listens for entity removal and, when the removed entity still resolves and has a summon parent,
 * detaches it from that parent through RemoveSummonEntity.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 杀死召唤者
    /// 如果击杀了召唤怪物的话，就把所有的召唤怪物都消灭掉
    /// </summary>
    public class KillSummonEvent : EventBase
    {
        public override void OnAwake()
        {
            BattleEventParam iter = new BattleEventParam() { callParam = OnEvent };
            AddEvent(BattleDefine.Event.remove_entity, iter);
        }
        public long OnEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventRemoveEntityCallParam param = (BattleEventRemoveEntityCallParam)_param;
            // If the id no longer resolves nothing is done; the handler returns 1 in every case.
            BattleBaseEntity entity = battleEntityProxy.GetEntity(param.id);
            if (entity != null)
            {
                BattleBaseEntity parent = entity.GetSummonParentEntity();
                if (parent != null)
                {
                    parent.RemoveSummonEntity(entity);
                }
            }
            return 1;
        }
    }
}
