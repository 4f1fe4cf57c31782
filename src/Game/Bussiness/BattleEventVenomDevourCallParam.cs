/*
 * Carries a change value and a group index for one battle event. changeValue is int? over an int
 * field, so assigning null throws, and Clear zeroes both.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventVenomDevourCallParam : BattleEventCallParam
    {
        private int _changeValue;

        private int _groupIndex;

        public override int? changeValue { get => _changeValue; set => _changeValue = (int)value; }
        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }


        public override void Clear()
        {
            changeValue = 0;

            groupIndex = 0;
        }
    }
}
