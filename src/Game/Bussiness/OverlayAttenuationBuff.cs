/*
 * Creates a set of child buffs, passing each one a "fixValue" that grows with this buff's stack
 * count. ExecutBuff runs on awake, on each new stack and on each stack lost. It computes the
 * multiplier times overlayNum and creates every "BUFFID" buff on the bound entity with that value.
 * The multiplier switches to "翻倍倍率" while the life percentage of this group's wall is below
 * "城墙血量低于". At max stacks the children are created again only if the value changed; otherwise only
 * their timers are reset.
 */
using System.Collections.Generic;
using static Game.Bussiness.BuffDefine;

namespace Game.Bussiness
{
    public class OverlayAttenuationBuff : BuffBase
    {
        private List<int> buffIds;
        private int fixValue;
        private int beiLvOverlay;
        public override void OnAwake()
        {
            buffIds = GetIntList("BUFFID");
            beiLvOverlay = GetInt("层数倍率",0);
            fixValue = 0;
            ExecutBuff();
        }

        protected override void OnOverlay(Dictionary<string, object> newParam)
        {
            ExecutBuff();
        }

        private int GetFixValue()
        {
            // A threshold of 0 or less skips the check, so beiLvOverlay keeps its last value.
            var _hp = GetInt("城墙血量低于", 0);
            if (_hp > 0)
            {
                long curHp = 0, totalHp = 0;
                if (battlePvpProxy.IsMe(groupIndex))
                {
                    totalHp = battlePvpProxy.GetSelfMaxLife();
                    curHp = battlePvpProxy.GetSelfLife();
                }
                else
                {
                    totalHp = battlePvpProxy.GetEnemyMaxLife();
                    curHp = battlePvpProxy.GetEnemyLife();
                }
                // For example, 300 of 1000 life gives 30. With a threshold of 50 the "翻倍倍率"
                // multiplier applies; if it is 4 and overlayNum is 3, the result is 12.
                if (IntMath.Divide(curHp * 100, totalHp) < _hp)
                {
                    beiLvOverlay = GetInt("翻倍倍率", 0);
                }
                else
                {
                    beiLvOverlay = GetInt("层数倍率", 0);
                }
            }
            return beiLvOverlay * overlayNum;
        }

        private void ExecutBuff()
        {
            if (buffIds != null)
            {
                int fixValue = GetFixValue();
                foreach (var item in buffIds)
                {
                    Dictionary<string, object> param = new Dictionary<string, object>
                    {
                        ["fixValue"] = fixValue
                    };
                    // Every child ID gets its own new param dictionary holding the same value.
                    BuffBase.Create(item, bindEntity, param);
                }
            }
        }

        protected override void OverlayResult(Dictionary<string, object> param)
        {
            // The count is raised before OnOverlay so the new stack is included in the value.
            overlayNum++;

            OnOverlay(param);
            SetTime(0);
        }

        protected override void OverlayMaxResult(Dictionary<string, object> param)
        {
            SetTime(0);
            if (buffIds != null)
            {
                var newFixValue = GetFixValue();
                if (fixValue != newFixValue)
                {
                    fixValue = newFixValue;
                    foreach (var item in buffIds)
                    {
                        Dictionary<string, object> fixParam = new Dictionary<string, object>
                        {
                            ["fixValue"] = fixValue
                        };
                        BuffBase.Create(item, bindEntity, fixParam);
                    }
                }
                else
                {
                    //fixValue不变，重置子Buff的last_time
                    foreach (var item in buffIds)
                    {
                        // Child buffs not currently on the entity are skipped, not created.
                        var subBuff = bindEntity.GetBuffById(item);
                        if (subBuff != null)
                            subBuff.SetTime(0);
                    }
                }
            }
        }

        protected override void UpdateOverlayResult(int delta)
        {
            if (overlayType != Overlay.overlay_result)
                return;

            // A last_time of 0 means stacks never expire.
            if (config.last_time == 0)
                return;

            // Each timeout drops one stack, creates the children again with the lower value and
            // restarts the timer. The last stack is not removed here.
            if (IsTimeout() && overlayNum > 1)
            {
                overlayNum--;
                ExecutBuff();
                SetTime(0);
            }
        }

        protected override void OnDestroy()
        {
        }
    }
}
