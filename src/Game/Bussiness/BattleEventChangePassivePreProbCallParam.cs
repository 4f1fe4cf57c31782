/*
 * Carries a probability, a passive id and a group index for one battle event, and Clear zeroes all
 * three.
 */
namespace Game.Bussiness
{
    public class BattleEventChangePassivePreProbCallParam : BattleEventCallParam
    {
        private int _prob;

        private int _passiveId;

        private int _groupIndex;

        public override int prob { get => _prob; set => _prob = value; }
        /// <summary>
        /// passiveId stores a plain int behind int?, so reads are never null and assigning null
        /// throws InvalidOperationException.
        /// </summary>
        public override int? passiveId { get => _passiveId; set => _passiveId = (int)value; }
        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }


        public override void Clear()
        {
            prob = 0;

            passiveId = 0;

            groupIndex = 0;
        }
    }
}
