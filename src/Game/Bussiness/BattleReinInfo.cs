/*
 * Pairs an untyped data object with a BattleReInStep value.
 */
namespace Game.Bussiness
{
    public class BattleReinInfo
    {
        public object data;

        public BattleReInStep step;
    }
}
