/*
 * Carries a unique id, a base id and the last and new step for one battle event, and Clear zeroes
 * all four.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventHeroUpStepCallParam : BattleEventCallParam
    {
        private int _uniqueId;

        private int _baseId;

        private int _lastStep;


        private int _newStep;
        /// <summary>
        /// uniqueId is the only int? here and is backed by an int field, so it reads zero after
        /// Clear and assigning null throws InvalidOperationException.
        /// </summary>
        public override int? uniqueId { get => _uniqueId; set => _uniqueId = (int)value; }
        public override int baseId { get => _baseId; set => _baseId = value; }
        public override int lastStep { get => _lastStep; set => _lastStep = value; }
        public override int newStep { get => _newStep; set => _newStep = value; }

        public override void Clear()
        {
            uniqueId = 0;

            baseId = 0;

            lastStep = 0;

            newStep = 0;
        }
    }
}
