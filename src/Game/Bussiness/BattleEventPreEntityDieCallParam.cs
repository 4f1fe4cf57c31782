/*
 * Carries one target id as int? over an int field, and Clear sets it to zero, never null.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventPreEntityDieCallParam : BattleEventCallParam
    {
        private int _targetId;

        public override int? targetId { get => _targetId; set => _targetId = (int)value; }
        public override void Clear()
        {
            targetId = 0;
        }

    }
}
