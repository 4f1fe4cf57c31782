/*
 * Carries a selected hero id and a group index for one battle event. selectHeroId stores an int
 * behind int?, so it reads zero after Clear and assigning null throws.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventHeroCloneCallParam : BattleEventCallParam
    {
        private int _selectHeroId;

        private int _groupIndex;

        public override int? selectHeroId { get => _selectHeroId; set => _selectHeroId = (int)value; }
        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }


        public override void Clear()
        {
            selectHeroId = 0;

            groupIndex = 0;
        }

    }
}
