/*
 * Carries a round, a sending group index and a group index for one battle event. Only
 * sendGroupIndex is int?, backed by an int so null throws, and Clear zeroes all three.
 */
namespace Game.Bussiness
{
    public class BattleEventPvpSendPigCallParam : BattleEventCallParam
    {
        private int _round;

        private int _sendGroupIndex;

        private int _groupIndex;

        public override int round { get => _round; set => _round = value; }
        public override int? sendGroupIndex { get => _sendGroupIndex; set => _sendGroupIndex = (int)value; }
        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }


        public override void Clear()
        {
            round = 0;

            sendGroupIndex = 0;

            groupIndex = 0;
        }
    }
}
