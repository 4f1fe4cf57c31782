/*
 * Holds three integer fields, addValue, multValue and perMilValue, each starting at zero.
 */
namespace Game.Bussiness
{
    //技能评级对战斗速度的加成
    public class SkillExtraAtkSpeedElement
    {
        public int addValue = 0;
        public int multValue = 0;
        public int perMilValue = 0;
    }
}
