/*
 * Carries a buff id and an entity id for one battle event. buffId is int? over an int field, so
 * assigning null throws, and Clear zeroes both.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventRemoveBuffCallParam : BattleEventCallParam
    {
        private int _buffId;

        private int _entityId;

        public override int? buffId { get => _buffId; set => _buffId = (int)value; }
        public override int entityId { get => _entityId; set => _entityId = value; }


        public override void Clear()
        {
            buffId = 0;

            entityId = 0;
        }
    }
}
