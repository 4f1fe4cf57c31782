/*
 * Carries both sides of a grid exchange for one battle event. For the last side and the selected
 * side it holds an entity id, a grid and a base id, plus a shared group index. Clear zeroes all
 * seven fields.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventExchangeGridCallParam : BattleEventCallParam
    {
        private int _lastEntityId;

        private int _selectEntityId;

        private int _lastGrid;

        private int _selectGrid;

        private int _lastBaseId;

        private int _selectBaseId;

        private int _groupIndex;

        /// <summary>
        /// Five of these overrides are int? over int fields, while selectEntityId and groupIndex
        /// are plain int. Each nullable setter casts its value, so null throws
        /// InvalidOperationException and the getters never return null.
        /// </summary>
        public override int? lastEntityId { get => _lastEntityId; set => _lastEntityId = (int)value; }
        public override int selectEntityId { get => _selectEntityId; set => _selectEntityId = value; }
        public override int? lastGrid { get => _lastGrid; set => _lastGrid = (int)value; }
        public override int? selectGrid { get => _selectGrid; set => _selectGrid = (int)value; }
        public override int? lastBaseId { get => _lastBaseId; set => _lastBaseId = (int)value; }
        public override int? selectBaseId { get => _selectBaseId; set => _selectBaseId = (int)value; }
        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }


        /// <summary>
        /// Clear writes through the properties, so each 0 is wrapped in int? and unwrapped by the
        /// setter's cast. A cleared instance therefore reads zero, not null, in every property.
        /// </summary>
        public override void Clear()
        {
            lastEntityId = 0;

            selectEntityId = 0;

            lastGrid = 0;

            selectGrid = 0;

            lastBaseId = 0;

            selectBaseId = 0;

            groupIndex = 0;
        }

    }
}
