/*
 * Carries a base id with a source value and a current value for one battle event. srcValue and
 * curValue are long, so they hold 64-bit values, and Clear zeroes all three.
 */
using UnityEngine;
namespace Game.Bussiness
{
    public class BattleEventChangeHeroPlaceSpCallParam : BattleEventCallParam
    {
        private int _baseId;

        private long _srcValue;

        private long _curValue;

        public override int baseId { get => _baseId; set => _baseId = value; }
        public override long srcValue { get => _srcValue; set => _srcValue = value; }
        public override long curValue { get => _curValue; set => _curValue = value; }

        public override void Clear()
        {
            baseId = 0;

            srcValue = 0;

            curValue = 0;
        }

    }
}
