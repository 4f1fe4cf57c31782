/*
 * Plain data pair tying a skill id to an integer value.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class SkillExtraDmgFactor
    {
        public int skillId;
        public int value;
    }
}
