/*
 * With the configured percent chance, sends an open-grid frame action for the bound entity's grid
 * and then kills the entity; otherwise it does nothing.
 */
namespace Game.Bussiness
{
    public class OpenGridBuff : BuffBase
    {
        public override void OnAwake()
        {
            
        }

        protected override bool OnExecute()
        {
            int rate = ConfigUtils.GetParamInt(configParam, "概率", 0);
            int rand = BattleHelper.Random(1, 100);
            // Example: 概率 30 skips whenever the roll is above 30.
            if (rand > rate)
            {
                return true;
            }

            var frameAction = BattleFrameActionData.GetOpenGridData(bindEntity.curGrid, 0, bindEntity.entityData.groupIndex, true);
            battlePvpProxy.SendMyHeroOp(frameAction);
            // 开宝箱
            bindEntity.Die();
            return true;
        }

        protected override void OnDestroy()
        {
        }
    }
}
