/*
 * Carries an attacking entity reference, a group index and a long result value for one battle
 * event. Clear drops the entity reference and zeroes both numbers.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventFixChangeLifeCallParam : BattleEventCallParam
    {
        private IEntityAble _atkEntity;

        private int _groupIndex;

        private long _resultValue;

        public override IEntityAble atkEntity { get => _atkEntity; set => _atkEntity = value; }
        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }
        /// <summary>
        /// resultValue is a plain long, so it has no null state and reads zero after Clear.
        /// </summary>
        public override long resultValue { get => _resultValue; set => _resultValue = value; }

        public override void Clear()
        {
            atkEntity = null;

            groupIndex = 0;

            resultValue = 0;
        }
    }
}
