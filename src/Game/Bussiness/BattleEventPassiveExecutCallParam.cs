/*
 * Carries an entity id and a passive id for one battle event. passiveId is int? over an int field,
 * so assigning null throws, and Clear zeroes both.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventPassiveExecutCallParam : BattleEventCallParam
    {
        private int _entityId;

        private int _passiveId;

        public override int entityId { get => _entityId; set => _entityId = value; }
        public override int? passiveId { get => _passiveId; set => _passiveId = (int)value; }


        public override void Clear()
        {
            entityId = 0;

            passiveId = 0;
        }
    }
}
