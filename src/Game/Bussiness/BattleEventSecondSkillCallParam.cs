/*
 * Carries a skill id and a VInt3 position for one battle event. Clear zeroes the id and assigns a
 * new VInt3 built from three zero components.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleEventSecondSkillCallParam : BattleEventCallParam
    {
        private int _skillId;

        private VInt3 _secondHarmPos;

        public override int skillId { get => _skillId; set => _skillId = value; }
        public override VInt3 secondHarmPos { get => _secondHarmPos; set => _secondHarmPos = value; }


        public override void Clear()
        {
            skillId = 0;

            secondHarmPos = new VInt3(0, 0, 0);
        }

    }
}
