/*
 * Raises the bound entity's display to the top while the buff runs and restores it on destroy.
 * Both steps need a tpose transform and cast to BattleNpcEntity.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 顶置buff
    /// </summary>
    public class TopLayerShowBuff : BuffBase
    {
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            if (bindEntity.tposeTransform != null)
            {
                ((BattleNpcEntity)bindEntity).SetTopShow();
            }
            return true;
        }

        protected override void OnDestroy()
        {
            if (bindEntity.tposeTransform != null)
            {
                ((BattleNpcEntity)bindEntity).ReSetTopShow();
            }
        }

        /// <summary>
        /// Maps the flip state to a side index: 1 in a normal battle, 2 in a flipped one.
        /// </summary>
        protected int GetEntityGroup()
        {
            if (!battleProxy.IsFlipBattle())
            {
                return 1;//不翻转默认为玩家方
            }
            return 2;
        }
    }
}
