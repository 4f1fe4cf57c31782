/*
 * Completes the condition whenever a buff_overlay_change event for the bound entity and the
 * configured "BUFFID" reports an overlay count of at least "次数".
 */
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 叠加某个buff时
    /// </summary>
    public class ReachBuffOverlayCond : PassiveCondBase
    {
        //单位到达指定的buff叠加层数
        BattleEventParam eventParam;

        public override void OnAwake()
        {
            needNum = GetInt("次数", 0);
            eventParam = new BattleEventParam
            {
                callParam = OnEvent,
                entityId = bindPassive.bindEntity.entityData.id,
                buffId = GetInt("BUFFID", 0)
            };
            battleEventCtrl.AddListener(BattleDefine.Event.buff_overlay_change, eventParam);
        }

        public override void OnDestroy()
        {
            if (eventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.buff_overlay_change, eventParam);
                eventParam = null;
            }
        }

        /// <summary>
        /// This is a threshold, not a crossing. With 次数 3, events reporting 3, 4 or a repeated 3
        /// each complete, while 2 returns 0. A missing overlayNum counts as 0, which passes only
        /// when 次数 is 0 or less.
        /// </summary>
        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            int overlayNum = param.overlayNum ?? 0;
            if (overlayNum < needNum)
            {
                //没有到指定的叠加层数，继续检测
                return 0;
            }

            CondComplete(param);
            return 1;
        }
    }
}
