/*
 * Carries a group index with an origin line id and a new line id for one battle event, and Clear
 * zeroes all three.
 */
namespace Game.Bussiness
{
    public class BattleEventChangeLineCallParam : BattleEventCallParam
    {
        private int _groupIndex;

        private int _originLineId;

        private int _newLineId;

        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }
        /// <summary>
        /// Of the three, only originLineId is exposed as int?, though it stores an int, so
        /// assigning null to it throws at the cast. newLineId is a plain int.
        /// </summary>
        public override int? originLineId { get => _originLineId; set => _originLineId = (int)value; }
        public override int newLineId { get => _newLineId; set => _newLineId = value; }


        public override void Clear()
        {
            groupIndex = 0;

            originLineId = 0;

            newLineId = 0;
        }

    }
}
