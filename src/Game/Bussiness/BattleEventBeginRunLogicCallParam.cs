/*
 * Declares an event parameter type with no fields or overrides of its own, so it carries only what
 * its base class defines.
 */
namespace Game.Bussiness
{
    public class BattleEventBeginRunLogicCallParam : BattleEventCallParam
    {
    }
}
