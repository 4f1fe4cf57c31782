/*
 * Adds up the distance reported by the bound entity's move_dis events and completes the passive
 * each time the total reaches a threshold, carrying the excess over. The threshold is "格子数" times
 * the grid height, or else "距离". When "不存在Buff" is present, moves made while the buff from
 * "BUFFID" is on the entity are not counted.
 */
namespace Game.Bussiness
{
    public class MoveDisCond : PassiveCondBase
    {
        private BattleEventParam eventParam;
        private int maxDis;
        private int dis;
        /// <summary>
        /// 0 means no buff check.
        /// </summary>
        private int existsBuffId;
        public override void OnAwake()
        {
            // Only the presence of the "不存在Buff" key matters; its value is never read.
            if (ExistsParam("不存在Buff"))
            {
                existsBuffId = GetInt("BUFFID");
            }
            if (ExistsParam("格子数"))
            {
                // "格子数" wins over "距离"; with neither key, maxDis stays 0 and every event fires.
                maxDis = GetInt("格子数") * battleLevelProxy.GetGridHeight();
            }
            else if (ExistsParam("距离"))
            {
                maxDis = GetInt("距离");
            }
            eventParam = new BattleEventParam
            {
                callParam = OnEvent,
                entityId = bindPassive.bindEntity.entityData.id,
            };
            battleEventCtrl.AddListener(BattleDefine.Event.move_dis, eventParam);
        }
        public override void OnDestroy()
        {
            if (eventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.move_dis, eventParam);
                eventParam = null;
            }
        }
        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            if (existsBuffId != 0)
            {
                var existsBuff = bindPassive.bindEntity.GetBuffById(existsBuffId);
                //不存在buff才会走以下流程
                if (existsBuff != null)
                {
                    return 0;
                }
            }
            // A null distance counts as 0. Example with maxDis 300: moves of 200 then 250 give 200
            // (no fire), then 450, which fires and leaves 150; only one fire per event even if the
            // total is twice maxDis.
            dis += param.dis ?? 0;
            if (dis < maxDis)
            {
                return 0;
            }
            dis -= maxDis;
            CondComplete(param);
            return 0;
        }
    }
}
