/*
 * Carries a grid and a group index for one battle event, both plain ints that Clear sets back to
 * zero.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventOpenGridCallParam : BattleEventCallParam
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
