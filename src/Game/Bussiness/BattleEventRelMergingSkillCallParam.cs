/*
 * Carries one skill id as a plain int for one battle event, and Clear resets it to zero.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventRelMergingSkillCallParam : BattleEventCallParam
    {
        private int _skillId;

        public override int skillId { get => _skillId; set => _skillId = value; }

        public override void Clear()
        {
            skillId = 0;
        }

    }
}
