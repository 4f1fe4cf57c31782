/*
 * Carries a rogue id and a group index for one battle event. rogueId is int? over an int field, so
 * it never reads null, and Clear zeroes both.
 */
namespace Game.Bussiness
{
    public class BattleEventUseRogueCallParam : BattleEventCallParam
    {
        private int _rogueId;

        private int _groupIndex;

        public override int? rogueId { get => _rogueId; set => _rogueId = (int)value; }
        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }


        public override void Clear()
        {
            rogueId = 0;

            groupIndex = 0;
        }
    }
}
