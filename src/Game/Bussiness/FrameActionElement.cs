/*
 * Pairs a name string with a BattleDefine.BinaryType value in settable properties.
 */
namespace Game.Bussiness
{
    public class FrameActionElement
    {
        public string name { get; set; }
        public BattleDefine.BinaryType type { get; set; }
    }
}
