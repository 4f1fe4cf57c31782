/*
 * Carries a defense id, a group index and a trigger energy for one battle event, all plain int
 * overrides. Clear sets each back to zero, so a cleared instance reports zero energy.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventRampartStrategyRelCallParam : BattleEventCallParam
    {
        private int _defenseId;

        private int _groupIndex;

        private int _triggerEnergy;

        public override int defenseId { get => _defenseId; set => _defenseId = value; }
        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }
        public override int triggerEnergy { get => _triggerEnergy; set => _triggerEnergy = value; }

        public override void Clear()
        {
            defenseId = 0;

            groupIndex = 0;

            triggerEnergy = 0;
        }
    }
}
