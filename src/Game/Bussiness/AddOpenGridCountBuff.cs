/*
 * With a chance given in "概率", rolls to decide whether the buff acts. On success, if
 * battlePvpProxy.IsMe holds for the bound entity's group, it notifies "ShowAddUnlockGridNum" at
 * the entity's render position.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class AddOpenGridCountBuff : BuffBase
    {
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            int prob = GetInt("概率", 0);
            // A chance of 0 or less always passes. With a chance of 30, rolls of 31 to 100 end the
            // buff without effect.
            if (prob > 0 && BattleHelper.Random(1, 100) > prob)
            {
                return true;
            }
            int num = GetInt("数值", 0);
            // Despite its name, grid holds the entity's group index, which is what IsMe is given.
            int grid = bindEntity.entityData.groupIndex;
            if (battlePvpProxy.IsMe(grid))
            {
                battleFacade.NotifyEvent("ShowAddUnlockGridNum", bindEntity.GetRenderPos(), 0);
            }
            
            return true;
        }

        protected override void OnDestroy()
        {
        }
    }
}
