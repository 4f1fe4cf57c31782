/*
 * Holds one EntityData value for the event in which a kill grants sp.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 杀死目标获取sp事件调用参数
    /// </summary>
    public class BattleEventKillUnitGetSpCallParam : BattleEventCallParam
    {
        #region Define

        private EntityData _entityData;

        #endregion

        #region Property

        public override EntityData entityData
        {
            get => _entityData;
            set => _entityData = value;
        }

        #endregion

        public override void Clear()
        {
            // Resets to the type's default, which is null if EntityData is a class.
            entityData = default;
        }
    }
}
