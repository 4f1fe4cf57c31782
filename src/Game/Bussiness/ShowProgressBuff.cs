/*
 * Shows a progress bar on a hero's top view for the buff's interval timer, refreshes it on every
 * update and hides it on destroy.
 */
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class ShowProgressBuff : BuffBase
    {
        public bool isShowProgress;
        public override void OnAwake()
        {
            // 禁用状态下不需要显示
            if (needIntervalTime != 0)
            {
                isShowProgress = true;
                ((HeroEntityTopView)bindEntity.entityTop).ChangeProgressActive(true);
            }
        }

        protected override void OnUpdate(int delta)
        {
            if (isShowProgress)
            {
                // If the interval drops to zero later, the bar is hidden.
                if(needIntervalTime == 0)
                {
                    ((HeroEntityTopView)bindEntity.entityTop).ChangeProgressActive(false);
                    return;
                }
                var ratio = intervalTime / needIntervalTime * 1f;

                ((HeroEntityTopView)bindEntity.entityTop).RefreshProgress(ratio);
            }
        }

        protected override bool OnExecute()
        {
            return true;
        }

        protected override void OnDestroy()
        {
            ((HeroEntityTopView)bindEntity.entityTop).ChangeProgressActive(false);
        }
    }
}
