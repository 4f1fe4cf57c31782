namespace Game.Bussiness
{
    public partial class BattleDefine
    {
        /// <summary>Route line kinds handed to MoveAutoAi.ChangeAILine as its int argument.</summary>
        // These values are placeholders; they must be matched to the config tables' ids.
        public static class MoveRouteLineType
        {
            public const int Target = 0;
        }
    }
}
