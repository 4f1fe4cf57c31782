/*
 * Carries a unit's id, the grid it leaves and its baseId, laid out like the enter grid parameter.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 单位离开格子事件参数
    /// </summary>
    public class BattleEventUnitExitGridCallParam : BattleEventCallParam
    {

        #region Define

        private int _id;

        private int _grid;

        private int _baseId;
        #endregion

        #region Property

        public override int id
        {
            get => _id;
            set => _id = value;
        }
        /// <summary>
        /// All three are plain ints; Clear sets them to 0, which matches a real id or grid of 0.
        /// </summary>
        public override int grid
        {
            get => _grid;
            set => _grid = value;
        }
        public override int baseId
        {
            get => _baseId;
            set => _baseId = value;
        }
        #endregion

        public override void Clear()
        {
            id = 0;
            grid = 0;
            baseId = 0;
        }
    }
}
