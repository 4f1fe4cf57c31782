/*
 * Waits for the bound entity's pre_die event, registered in OnAwake under the entity's id. When
 * the event fires, the buff removes itself and creates each BUFFID buff on the entity, passing on
 * its own entityId and heroId params.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 死亡触发BUFF
    /// </summary>
    public class DieAddBuffBuff : BuffBase
    {

        public override void OnAwake()
        {
            BattleEventParam eventParam = new BattleEventParam()
            {
                entityId = bindEntity.entityData.id,
                callParam = OnEntityPreDie
            };
            AddEvent(BattleDefine.Event.pre_die, eventParam);
        }

        protected long OnEntityPreDie(BattleEventCallParam _param, int eventType)
        {
            SetRemove(true);

            var attachParams = new Dictionary<string, object>();
            attachParams["entityId"] = ConfigUtils.GetParamInt(param, "entityId");
            attachParams["heroId"] = ConfigUtils.GetParamInt(param, "heroId");
            foreach (int id in GetIntList("BUFFID"))
            {
                Create(id, bindEntity, attachParams, false);
            }
            return 0;
        }

        protected override void OnDestroy()
        {

        }
    }
}
