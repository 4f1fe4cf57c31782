/*
 * Holds a life change for one battle event: a current and a maximum value, the difference, a group
 * index and a death flag. Clear resets each of them to zero or false.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventBaseLifeChangeCallParam : BattleEventCallParam
    {
        private long _value;

        private long _maxValue;

        private long _diff;

        private int _groupIndex;

        private bool _isDie;

        /// <summary>
        /// value and maxValue are long? overrides over plain long fields, so they never read null
        /// and assigning null throws at the cast. Clear's 0 is wrapped in long? and then unwrapped
        /// by the setter.
        /// </summary>
        public override long? value { get => _value; set => _value = (long)value; }
        public override long? maxValue { get => _maxValue; set => _maxValue = (long)value; }
        public override long diff { get => _diff; set => _diff = value; }
        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }
        public override bool isDie { get => _isDie; set => _isDie = value; }

        public override void Clear()
        {
            value = 0;
            maxValue = 0;

            diff = 0;

            groupIndex = 0;

            isDie = false;
        }

    }
}
