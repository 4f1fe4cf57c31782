/*
 * Carries both sides of a hero merge for one battle event: the last and the selected career and
 * base id, the selected entity id and a group index. Clear zeroes all six.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventHeroMergeCallParam : BattleEventCallParam
    {
        private int _lastCareer;

        private int _selectCareer;

        private int _lastBaseId;

        private int _selectBaseId;

        private int _groupIndex;

        private int _selectEntityId;

        /// <summary>
        /// The four last/select career and base id overrides are int? over int fields, so they
        /// never read null and assigning null throws. groupIndex and selectEntityId are plain int.
        /// </summary>
        public override int? lastCareer { get => _lastCareer; set => _lastCareer = (int)value; }
        public override int? selectCareer { get => _selectCareer; set => _selectCareer = (int)value; }
        public override int? lastBaseId { get => _lastBaseId; set => _lastBaseId = (int)value; }
        public override int? selectBaseId { get => _selectBaseId; set => _selectBaseId = (int)value; }
        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }
        public override int selectEntityId { get => _selectEntityId; set => _selectEntityId = value; }


        public override void Clear()
        {
            lastCareer = 0;

            selectCareer = 0;

            lastBaseId = 0;

            selectBaseId = 0;

            groupIndex = 0;

            selectEntityId = 0;

        }

    }
}
