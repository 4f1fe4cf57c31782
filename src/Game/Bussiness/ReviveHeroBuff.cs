/*
 * Revives a hero. Each update feeds the buff's interval progress into the revive bar of the hero's
 * top view. Execution marks the hero as not dead and flags the buff for removal.
 */
using static Game.BussinessData.DT;
using Game.Bussiness;
using static Game.Bussiness.BattleDefine;
using UnityEngine;

namespace Game.Bussiness
{
    public class ReviveHeroBuff : BuffBase
    {
        private bool reviving = false;

        public override void OnAwake()
        {
        }

        protected override void OnUpdate(int delta)
        {
            if (bindEntity.entityTop != null)
            {
                // tempNeedIntervalTime takes the place of needIntervalTime whenever it is
                // non-zero.
                int tempTime = tempNeedIntervalTime != 0 ? tempNeedIntervalTime : needIntervalTime;
                ((HeroEntityTopView)bindEntity.entityTop).RefreshReviveProgress(intervalTime / tempTime * 0.1f);
            }
        }

        protected override bool OnExecute()
        {
            ((BattleHeroEntity)bindEntity).SetNotDead();

            // Set on execution but not read anywhere in this class.
            reviving = true;
            SetRemove(true);
            return true;
        }
    }
}
