namespace Game.Bussiness
{
    public partial class BattleDefine
    {
        /// <summary>Keys of DT.BattleData.data_chess_const.</summary>
        // These values are placeholders; they must be matched to the config tables' ids.
        public enum Chess_Const
        {
            ClearBroodWindLvUp,
        }
    }
}
