/*
 * Holds a skill release transform as integers: a position, an X-Z direction with no Y part, an
 * optional target position and an attack step. Clone returns a new instance with the value fields
 * copied and targetPos passed through CloneUtils.Copytab.
 */
using System;

namespace Game.Bussiness
{
    public class SkillRelTransInfo : ICloneable
    {
        public int posX;
        public int posY;
        public int posZ;
        public int dirX;
        public int dirZ;
        public VInt3 targetPos;
        public int atkStep;

        public Object Clone()
        {
            return new SkillRelTransInfo
            {
                posX = posX,
                posY = posY,
                posZ = posZ,
                dirX = dirX,
                dirZ = dirZ,
                targetPos = CloneUtils.Copytab(targetPos),
                atkStep = atkStep
            };
        }
    }
}
