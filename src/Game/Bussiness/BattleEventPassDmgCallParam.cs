/*
 * Carries an attacker id and a target id for one battle event as int? over int fields, so reads
 * never give null. Clear zeroes both.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventPassDmgCallParam : BattleEventCallParam
    {
        private int _atkId;

        private int _targetId;

        public override int? atkId { get => _atkId; set => _atkId = (int)value; }
        public override int? targetId { get => _targetId; set => _targetId = (int)value; }


        public override void Clear()
        {
            atkId = 0;

            targetId = 0;
        }
    }
}
