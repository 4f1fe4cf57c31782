/*
 * Carries two long values, srcValue and curValue, for one battle event. Clear sets both to zero,
 * so a cleared instance shows no difference between them.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventChangeReduceLevelHpCallParam : BattleEventCallParam
    {
        private long _srcValue;

        private long _curValue;

        public override long srcValue { get => _srcValue; set => _srcValue = value; }
        public override long curValue { get => _curValue; set => _curValue = value; }

        public override void Clear()
        {
            srcValue = 0;

            curValue = 0;
        }

    }
}
