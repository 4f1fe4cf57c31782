/*
 * Carries an entity id, a base id and a group index for one battle event. All three are plain ints
 * with no nullable overrides, and Clear sets each to zero.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventHeroEntityChangeAttackStateCallParam : BattleEventCallParam
    {
        private int _entityId;
        private int _baseId;
        private int _groupIndex;

        public override int entityId { get => _entityId; set => _entityId = value; }
        public override int baseId { get => _baseId; set => _baseId = value; }
        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }

        public override void Clear()
        {
            entityId = 0;

            baseId = 0;

            groupIndex = 0;
        }
    }
}
