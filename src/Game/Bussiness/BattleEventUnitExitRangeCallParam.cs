/*
 * Carries an id and a group index for one battle event, both plain ints, and Clear sets them back
 * to zero.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventUnitExitRangeCallParam : BattleEventCallParam
    {
        private int _id;

        private int _groupIndex;

        public override int id { get => _id; set => _id = value; }

        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }


        public override void Clear()
        {
            id = 0;

            groupIndex = 0;
        }

    }
}
