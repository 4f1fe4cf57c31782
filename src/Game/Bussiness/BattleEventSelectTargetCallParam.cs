/*
 * Carries findEntityId and targetEntityId for one battle event, both int? over int fields. They
 * never read null, and Clear zeroes both.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventSelectTargetCallParam : BattleEventCallParam
    {
        private int _findEntityId;

        private int _targetEntityId;
        public override int? findEntityId { get => _findEntityId; set => _findEntityId = (int)value; }
        public override int? targetEntityId { get => _targetEntityId; set => _targetEntityId = (int)value; }

        public override void Clear()
        {
            findEntityId = 0;
            targetEntityId = 0;
        }

    }
}
