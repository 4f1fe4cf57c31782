/*
 * Carries a rel id, a target id and a buff id for one battle event, and Clear sets all three to
 * zero.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventBuffAtkCallParam : BattleEventCallParam
    {
        private int _relId;

        private int _targetId;

        private int _buffId;

        public override int relId { get => _relId; set => _relId = value; }
        /// <summary>
        /// targetId and buffId accept int? but store int, so assigning null throws
        /// InvalidOperationException and reads return zero after Clear, never null.
        /// </summary>
        public override int? targetId { get => _targetId; set => _targetId = (int)value; }
        public override int? buffId { get => _buffId; set => _buffId = (int)value; }

        public override void Clear()
        {
            relId = 0;

            targetId = 0;

            buffId = 0;
        }
    }
}
