/*
 * Carries only a group index for one battle event, and Clear resets it to zero.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventTriggerAquamanBigSkillCallParam : BattleEventCallParam
    {
        private int _groupIndex;

        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }

        public override void Clear()
        {
            groupIndex = 0;
        }

    }
}
