/*
 * Holds only the entity id for the block preparation event; Clear sets it to 0.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 准备格挡事件调用参数
    /// </summary>
    public class BattleEventReadyDoBlockCallParam : BattleEventCallParam
    {

        #region Define

        private int _entityId;

        #endregion

        #region Property

        /// <summary>
        /// A plain int override, so unlike targetId in the other block parameters it has no null
        /// case.
        /// </summary>
        public override int entityId
        {
            get => _entityId;
            set => _entityId = value;
        }

        #endregion

        public override void Clear()
        {
            entityId = 0;
        }

    }
}
