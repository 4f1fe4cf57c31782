namespace Game.Bussiness
{
    public partial class BattleDefine
    {
        /// <summary>
        /// Kind code in the first slot of a defence's skill_attr / enter_attr pair: run an event or
        /// add a passive (any other code is an echo attribute id for DoGlobalAction).
        /// </summary>
        // These values are placeholders; they must be matched to the config tables' ids.
        public enum ConvertOp
        {
            operate,
            passive,
        }
    }
}
