/*
 * Carries a target id and a list of buff ids for one battle event. The list is kept by reference,
 * and Clear sets it to null without removing its items, while targetId goes to zero.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class BattleEventMonsterTriggerModeCallParam : BattleEventCallParam
    {
        private int _targetId;

        private List<int> _buffIds;
        public override int? targetId { get => _targetId; set => _targetId = (int)value; }
        public override List<int> buffIds { get => _buffIds; set => _buffIds = value; }

        public override void Clear()
        {
            targetId = 0;

            buffIds = null;
        }
    }
}
