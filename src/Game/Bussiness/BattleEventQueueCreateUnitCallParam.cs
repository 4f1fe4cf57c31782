/*
 * Carries one BattleBaseEntity reference for one battle event, and Clear drops it by setting the
 * reference to null.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventQueueCreateUnitCallParam : BattleEventCallParam
    {
        private BattleBaseEntity _entity;
        public override BattleBaseEntity entity { get => _entity; set => _entity = value; }

        public override void Clear()
        {
            entity = null;
        }

    }
}
