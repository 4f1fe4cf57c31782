/*
 * Executes once to change how many grids a side can open by "数值". It optionally shows an
 * unlock-count effect when that side is the local player. When the target is the local group, it
 * also adds "银币" to existSp.
 */
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// add/reduce hammer
    /// </summary>
    public class ChangeHammerEvent : EventBase
    {
        protected override OptResult OnExecute()
        {
            int value = GetInt("数值");
            string group = GetString("分组");
            // The side comes from "分组": 己方 maps to the local group and 对方 to the opponent. Any
            // other text, or a 0 result, falls back to this event's own groupIndex, and if that is
            // also 0 the event returns Ignore.
            int groupIndex = 0;

            if (group == "己方")
            {
                groupIndex = battlePvpProxy.groupIndex;
            }
            else if (group == "对方")
            {
                groupIndex = battlePvpProxy.pkGroupIndex;
            }

            if (groupIndex == 0)
            {
                groupIndex = this.groupIndex;
            }

            if (groupIndex == 0)
            {
                return OptResult.Ignore;
            }

            // The effect path passes extra flags to ChangeCanOpenGridNum and notifies
            // "ShowAddUnlockGridNum" with the same value and the "类型" text.
            if (battlePvpProxy.IsMe(groupIndex) && GetString("显示特效") == "是")
            {
                battleLevelProxy.ChangeCanOpenGridNum(groupIndex, value, false, true);
                battleFacade.NotifyEvent(
                    "ShowAddUnlockGridNum", 
                    new Vector3(0, 0, 0), 
                    value, 
                    0.5f,
                    true,
                    GetString("类型")
                );
            }
            else
            {
                battleLevelProxy.ChangeCanOpenGridNum(groupIndex, value);
            }

            int coin = GetInt("银币");
            // The coin check compares against battlePvpProxy.groupIndex directly, so only the
            // local group's existSp changes.
            if (coin != 0 && groupIndex == battlePvpProxy.groupIndex)
            {
                battleProxy.ChangeExistSp(coin);
            }

            return OptResult.True;
        }
    }
}
