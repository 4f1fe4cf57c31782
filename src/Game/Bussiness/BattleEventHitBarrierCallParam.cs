/*
 * Carries a grid and a group index for one battle event, both plain ints, and Clear resets them to
 * zero.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventHitBarrierCallParam : BattleEventCallParam
    {
        private int _grid;

        private int _groupIndex;

        public override int grid { get => _grid; set => _grid = value; }
        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }

        public override void Clear()
        {
            grid = 0;

            groupIndex = 0;
        }
    }
}
