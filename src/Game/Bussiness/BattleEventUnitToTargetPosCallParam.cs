/*
 * Carries a single plain int id for one battle event, and Clear resets it to zero.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventUnitToTargetPosCallParam : BattleEventCallParam
    {
        private int _id;

        public override int id { get => _id; set => _id = value; }

        public override void Clear()
        {
            id = 0;
        }

    }
}
